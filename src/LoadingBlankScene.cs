/*
 * Frees unused assets and forces a garbage collection when this empty intermediate scene loads.
 */
using UnityEngine;

public class LoadingBlankScene : MonoBehaviour 
{
    private void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
