using UnityEngine;

/// <summary>
/// Turns its object as the phone turns: while attached, its rotation follows the gyroscope's
/// attitude, changed from the device's right-handed frame into Unity's, with the phone lying flat
/// facing the sky as the camera looking down.
/// </summary>
public class GyroController : MonoBehaviour
{
    protected bool mAttached;

    public void AttachGyro()
    {
        mAttached = true;
    }

    public void DetachGyro()
    {
        mAttached = false;
    }

    public void ForceUpdate()
    {
        Quaternion att = Input.gyro.attitude;
        transform.rotation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(att.x, att.y, -att.z, -att.w);
    }

    void Update()
    {
        if (mAttached)
            ForceUpdate();
    }
}
