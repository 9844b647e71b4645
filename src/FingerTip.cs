/*
 * Runs a Spine click animation in a timed loop while EnableTip is true. It stays hidden for
 * intervalTime seconds, then plays "aniclick" with Skeleton.a at 1 for durationTime seconds, then
 * repeats. Start caches and clears the SkeletonAnimation on this object. Setting EnableTip
 * restarts the timer and, when false, clears the animation at once.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class FingerTip : MonoBehaviour
{
    bool tipRun;
    SkeletonAnimation mTipFinger;
    public bool EnableTip
    {
        get
        {
            return tipRun;
        }
        set
        {
            currentTime = 0;
            tipRun = value;
            if (value == false)
            {               
                Debug.Log("mTipFinger.name    " + mTipFinger.name);
                mTipFinger.AnimationName = string.Empty;
                mTipFinger.Skeleton.a = 0;
            }
        }
    }
    public float intervalTime = 6;

    public float durationTime = 6;

    private float currentTime = 0;
    void Start()
    {
        mTipFinger = gameObject.GetComponent<SkeletonAnimation>();

        mTipFinger.AnimationName = string.Empty;
        mTipFinger.Skeleton.a = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (tipRun)
        {
            if (currentTime >= intervalTime)
            {
                // With the defaults of 6 and 6, the tip is hidden until 6 s and shown from 6 to 12
                // s; at 12 s the timer resets to 0 and the tip hides again.
                if(currentTime >= intervalTime+ durationTime)
                {
                    currentTime = 0;
                    mTipFinger.AnimationName = string.Empty;
                    mTipFinger.Skeleton.a = 0;
                }
                else
                {
                    mTipFinger.AnimationName = "aniclick";
                    mTipFinger.Skeleton.a = 1;
                }
                
            }
            currentTime += Time.deltaTime;

        }
    }
}
