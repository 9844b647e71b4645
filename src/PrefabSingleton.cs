using UnityEngine;

/// <summary>
/// A behaviour that a scene holds once: the one in the scene, or one made on first use. It goes
/// with its scene.
/// </summary>
public class PrefabSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<T>();
                if (sInstance == null)
                    sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return sInstance;
        }
    }
}
