using UnityEngine;

/// <summary>
/// A partner in the photo studio: he answers each pose of the queen with his own pose, played by
/// the AnimatorEntity on his object.
/// </summary>
public class P008MaleRole : MonoBehaviour
{
    public void PlayAnimation()
    {
        GetComponent<AnimatorEntity>().PlayAnimation("Beloved_m01", 0.1f, 1, 1, true);
    }
}
