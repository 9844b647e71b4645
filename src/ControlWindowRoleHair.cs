/*
 * Once the hair object under "location_hair" is found, halves the radius of every collider on the
 * spring skeleton of its "Skin" child when the component starts.
 */
using UnityEngine;
using TORVILOR;

/// <summary>
/// 高阶头身的头发
/// </summary>
public class ControlWindowRoleHair : MonoBehaviour
{
    public SpringSkeleton mSpring;
    protected GameObject hairRoot;

    private void Start()
    {
        hairRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
        mSpring = WJUtils.FindGameObjectByNameInAllChildren(hairRoot, "Skin").GetComponent<SpringSkeleton>();
        for (int i = 0; i < mSpring.SpringColliders.Length; i++)
        {
            mSpring.SpringColliders[i].Radius *= 0.5f;
        }
    }
}
