/*
 * Drives a Spine finger hint in two independent ways. Update, while Enable is true, shows the
 * "aniMove" animation for durationTime seconds after every intervalTime seconds of being hidden.
 * SetFingerEnable instead runs a looping DOTween sequence that moves the finger's local position
 * to a fixed offset three times per loop. Start must run first, since it caches the skeleton and
 * the two offset targets.
 */
using UnityEngine;
using Spine.Unity;
using System;
using DG.Tweening;

public class FingerToolsWork : MonoBehaviour
{
    private float currentTime;
    public float intervalTime = 1f;
    public float durationTime = 3f;
    private bool tipRun;

    public bool Enable
    {
        get
        {
            return tipRun;
        }

        // Every change restarts the timer at zero; turning off also clears the animation and makes
        // the skeleton fully transparent.
        set
        {
            currentTime = 0;
            tipRun = value;
            if (value == false)
            {
                skeletonAnimation.AnimationName = String.Empty;
                skeletonAnimation.skeleton.a = 0;
            }
        }
    }

    protected SkeletonAnimation skeletonAnimation;
    protected Vector3 mFingerOriginPos = Vector3.zero;
    protected Vector3 upPos = Vector3.zero;
    protected Vector3 outPos = Vector3.zero;

    void Start()
    {
        mFingerOriginPos = this.transform.position;
        skeletonAnimation = this.gameObject.GetComponent<SkeletonAnimation>();
        skeletonAnimation.AnimationName = String.Empty;
        skeletonAnimation.skeleton.a = 0;
        // Targets are fixed at start in local space: 80 units up or 150 units right of the
        // starting local position.
        upPos = this.transform.localPosition + new Vector3(0, 80, 0);
        outPos = this.transform.localPosition + new Vector3(150, 0, 0);

    }

    public void SetFingerEnable(bool isEnable, GameObject mTargetFingerPosObj)
    {
        if (isEnable)
        {
            skeletonAnimation.skeleton.a = 1;
            mFingerOriginPos = this.gameObject.transform.position;
            Vector3 fingerTargetPos;
            // A target named "towel" gets the upward move; any other target gets the sideways one.
            if (mTargetFingerPosObj.name == "towel")
            {
                fingerTargetPos = upPos;
            }
            else
            {
                fingerTargetPos = outPos;
            }
            Debug.Log("fingerTargetPos:" + fingerTargetPos);
            // Killing by this object's id stops an earlier hint loop before the new one starts.
            // One loop takes 5 + 3 × 2.5 + 3 × 0.3 = 13.4 s and repeats with no end.
            DOTween.Kill(this.gameObject, false);
            var tween = DOTween.Sequence();
            tween.AppendInterval(5f);
            tween.AppendCallback(() => { this.gameObject.SetActive(true); skeletonAnimation.skeleton.a = 1; });
            tween.Append(this.gameObject.transform.DOLocalMove(fingerTargetPos, 2.5f)).SetEase(Ease.InOutSine);
            tween.AppendCallback(() => { this.gameObject.SetActive(false); this.gameObject.transform.localPosition = mFingerOriginPos; });
            tween.AppendInterval(0.3f);
            tween.AppendCallback(() => { this.gameObject.SetActive(true); });
            tween.Append(this.gameObject.transform.DOLocalMove(fingerTargetPos, 2.5f)).SetEase(Ease.InOutSine);
            tween.AppendCallback(() => { this.gameObject.SetActive(false); this.gameObject.transform.localPosition = mFingerOriginPos; });
            tween.AppendInterval(0.3f);
            tween.AppendCallback(() => { this.gameObject.SetActive(true); });
            tween.Append(this.gameObject.transform.DOLocalMove(fingerTargetPos, 2.5f)).SetEase(Ease.InOutSine);
            tween.AppendCallback(() => { this.gameObject.SetActive(false); this.gameObject.transform.localPosition = mFingerOriginPos; });
            tween.AppendInterval(0.3f);
            tween.SetLoops(-1);
            tween.SetId(this.gameObject);
        }
        else
        {
            skeletonAnimation.skeleton.a = 0;
            DOTween.Kill(this.gameObject, false);
            this.gameObject.transform.position = mFingerOriginPos;
        }
    }

    /// <summary>
    /// With intervalTime 1 and durationTime 3, the finger is hidden for the first second, animates
    /// from 1 s to 4 s, then the timer resets to 0 and the cycle starts again.
    /// </summary>
    void Update()
    {
        if (tipRun)
        {
            if (currentTime >= intervalTime)
            {
                if (currentTime >= intervalTime + durationTime)
                {
                    currentTime = 0;
                    skeletonAnimation.AnimationName = String.Empty;
                    skeletonAnimation.skeleton.a = 0;
                }
                else
                {
                    skeletonAnimation.AnimationName = "aniMove";
                    skeletonAnimation.skeleton.a = 1;
                }
            }
            currentTime += Time.deltaTime;
        }
    }
}
