using UnityEngine;

/// <summary>
/// Flies a thing along an arc to a target object at a speed in units a second: Shoot sets the
/// flight, which starts on the next frame (startCall) and ends on the target (overCall, and the
/// gather sound while playSound).
/// </summary>
public class ParabolaMove : MonoBehaviour
{
    public GameObject targetPosition;
    public bool playSound = true;
    public ED_Void startCall;
    public ED_Void overCall;

    protected const float Height = 1f;

    protected Vector3 mStartPosition;
    protected float mSpeed;
    protected float mDuration;
    protected float mTime = -1f;

    public void Shoot(GameObject target, float speed)
    {
        targetPosition = target;
        mSpeed = speed;
        mTime = 0f;
    }

    void Update()
    {
        if (mTime < 0f)
            return;
        if (mTime == 0f)
        {
            // Taken here, so whatever the caller does after Shoot (moving it, adding callbacks)
            // still counts.
            mStartPosition = transform.position;
            mDuration = mSpeed > 0f ? Vector3.Distance(mStartPosition, targetPosition.transform.position) / mSpeed : 0f;
            if (startCall != null)
                startCall();
        }

        mTime += Time.deltaTime;
        float t = mDuration > 0f ? Mathf.Clamp01(mTime / mDuration) : 1f;
        // The arc rises to Height above the straight line at the middle of the flight.
        transform.position = Vector3.Lerp(mStartPosition, targetPosition.transform.position, t) + Vector3.up * Height * 4f * t * (1f - t);
        if (t >= 1f)
        {
            mTime = -1f;
            if (playSound)
                Common.PlaySoundEffect("P007:004");
            if (overCall != null)
                overCall();
        }
    }
}
