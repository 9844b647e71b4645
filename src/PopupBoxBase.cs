/*
 * A base popup component that animates a "content" child and a translucent "mask" sprite in and
 * out with DOTween, and blocks input with a screen-sized collider while a transition runs. Awake
 * counts the instance, finds the two children, deactivates the object and adds the blocking
 * widget. Show stores the chosen mode, runs OnBeginShow (sound, activation, input block), then
 * plays the matching Show_* animation, whose completion runs OnShowedOver and then the caller's
 * callback. Hide plays the Hide_* animation for the stored mode in the same way, optionally
 * destroying the object at the end. Subclasses extend setup through SuperAwake, SuperStart and
 * SuperDestroy and the virtual On* hooks.
 */
using UnityEngine;
using DG.Tweening;

public class PopupBoxBase : MonoBehaviour
{

    /// <summary>
    /// Incremented in Awake and decremented in OnDestroy, so it counts popup instances alive across
    /// all subclasses, hidden ones included.
    /// </summary>
    public static int PopupCount = 0;
    [HideInInspector]
    public bool canClick = true;
    /// <summary>
    /// Target alpha for FadeinMask, which tweens the mask from 0 up to this value.
    /// </summary>
    protected float mMaskAlpha = 0.45f;
    protected UISprite mMask;
    protected GameObject mContent;
    /// <summary>
    /// The input-blocking widget created in SuperAwake; it is active from the start of a show or
    /// hide until the animation finishes.
    /// </summary>
    protected UIWidget mEventMask;
    protected UIWidget mContentWidget;
    protected bool mIsShowed;
    public bool haveSound= true;
    public enum PopupMode { ScaleOutback, ScaleOutbackWithAlpha, RotateMoveWithAlpha };
    /// <summary>
    /// Recorded by Show and read by Hide, so a hide plays the counterpart of the animation the
    /// popup was shown with.
    /// </summary>
    protected PopupMode mPopupMode;

    /// <summary>
    /// Matches every Show_* and Hide_* method, so Show and Hide can pick one by mode and pass it
    /// their completion chain.
    /// </summary>
    protected delegate void EventPopupModeCallback(ED_Void callback);

    /*---------------------------------------------------------------------------*/
    void Awake()
    {
        PopupCount++;
        // Awake is private, so subclasses hook into setup by overriding SuperAwake instead.
        this.SuperAwake();
    }

    void Start()
    {
        

        this.SuperStart();
    }

    void OnDestroy()
    {
        PopupCount--;
        this.SuperDestroy();
    }

    protected virtual void SuperAwake()
    {
        this.mContent = WJUtils.FindGameObjectByName(this.gameObject, "content");
        if (this.mContent == null)
        {
            Debug.LogError("Need a content in the gameobject!");
        }
        // The content widget is needed only by the alpha-fading modes; it feeds their alpha
        // tweens.
        this.mContentWidget = this.mContent.GetComponent<UIWidget>();

        GameObject mask = WJUtils.FindGameObjectByName(this.gameObject, "mask");
        this.mMask = mask.GetComponent<UISprite>();
        if (this.mMask == null)
        {
            Debug.LogError("Need a mask in the gameobject!");
        }

        // The popup stays hidden after setup until OnBeginShow reactivates it.
        this.gameObject.SetActive(false);

        // A child widget with a 9999 by 9999 box collider at depth 999 catches taps across the
        // whole screen, ahead of the popup's lower-depth widgets, whenever it is active.
        this.mEventMask = NGUITools.AddChild<UIWidget>(this.gameObject);
        this.mEventMask.gameObject.AddComponent<BoxCollider>().size = new Vector3(9999, 9999);
        this.mEventMask.depth = 999;
        this.mEventMask.name = "PopupMenu Event Mask";
        this.mEventMask.gameObject.SetActive(true);
    }

    protected virtual void SuperStart()
    {
    }

    protected virtual void SuperDestroy()
    {
    }

    protected virtual void OnShowedOver()
    {
        // The show animation has finished, so taps are let through to the popup again.
        this.mEventMask.gameObject.SetActive(false);
        mIsShowed = true;
    }

    protected virtual void OnHidedOver()
    {
        // The popup ends inactive, not destroyed; Hide destroys it only when autoDestroy is set.
        this.gameObject.SetActive(false);
        this.mEventMask.gameObject.SetActive(false);
        mIsShowed = false;
    }

    protected virtual void OnBeginShow()
    {
        if(haveSound)
            Common.PlaySoundEffect("Common:011");
        // Input is blocked for the whole show animation; OnShowedOver releases it.
        this.mEventMask.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
    }

    protected virtual void OnBeginHide()
    {
        if (haveSound)
            Common.PlaySoundEffect("Common:002");
        // Blocks input during the hide; OnHidedOver turns it off again.
        this.mEventMask.gameObject.SetActive(true);
    }

    protected void FadeinMask(float duration)
    {
        // Killing by the mask id cancels a running fade-out, and its completion that would set
        // canClick true, before restarting from alpha 0.
        DOTween.Kill(this.mMask);
        this.mMask.alpha = 0f;
        // The tween id is the mask itself, so later DOTween.Kill(mMask) calls find and stop it.
        DOTween.To(() => { return this.mMask.alpha; }, (float a) => { this.mMask.alpha = a; }, mMaskAlpha, duration).SetEase(Ease.InOutSine).SetId(this.mMask);
        canClick = false;
    }

    protected void FadeoutMask(float duration)
    {
        DOTween.Kill(this.mMask);
        // Starts from the current alpha instead of resetting it, so a fade-out that interrupts a
        // fade-in continues smoothly down to 0.
        DOTween.To(() => { return this.mMask.alpha; }, (float a) => { this.mMask.alpha = a; }, 0f, duration).SetEase(Ease.Linear).SetId(this.mMask).OnComplete(() => { canClick = true; });
    }
    protected void Show_ScaleOutback(ED_Void callback)
    {
        // Content starts at 30% scale and grows to full size in 0.6 s with an overshooting OutBack
        // ease. The callback fires when the scale ends, while the 1 s mask fade keeps running for
        // about 0.4 s more.
        this.mContent.transform.localScale = Vector3.one * 0.3f;
        DOTween.Kill(this.mContent.transform);
        this.mContent.transform.DOScale(1f, 0.6f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
                callback();
        });

        this.FadeinMask(1f);
    }

    protected void Hide_ScaleOutback(ED_Void callback)
    {
        DOTween.Kill(this.mContent.transform);
        // Shrinks back to 30% in 0.6 s, while the mask fades out in 0.3 s, so canClick turns true
        // about halfway through. Scale is not restored here; the next Show sets it to 0.3 before
        // growing.
        this.mContent.transform.DOScale(0.3f, 0.6f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if (callback != null)
                callback();
        });

        this.FadeoutMask(0.3f);
    }


    protected void Show_ScaleOutbackWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        // Content alpha rises from 0 to 1 in 0.5 s, finishing just before the 0.6 s scale tween
        // that triggers the callback.
        mContentWidget.alpha = 0;
        this.mContent.transform.localScale = Vector3.one * 0.3f;
        DOTween.Kill(this.mContent.transform);
        this.mContent.transform.DOScale(1f, 0.6f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
                callback();
        });

        DOTween.Kill(this.mContentWidget);
        DOTween.To(() => { return this.mContentWidget.alpha; }, (float a) => { this.mContentWidget.alpha = a; }, 1f, 0.5f).SetEase(Ease.Linear).SetId(this.mContentWidget);
        this.FadeinMask(1f);
    }

    protected void Hide_ScaleOutbackWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        DOTween.Kill(this.mContent.transform);
        this.mContent.transform.DOScale(0.3f, 0.6f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if (callback != null)
                callback();
        });

        DOTween.Kill(this.mContentWidget);
        // Content fades to 0 in 0.5 s, slightly ahead of the 0.6 s shrink that ends the hide.
        DOTween.To(() => { return this.mContentWidget.alpha; }, (float a) => { this.mContentWidget.alpha = a; }, 0f, 0.5f).SetEase(Ease.Linear).SetId(this.mContentWidget);
        this.FadeoutMask(0.3f);
    }

    protected void Show_RotateMoveWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        mContentWidget.alpha = 0f;
        // Content starts tilted -5 degrees and 220 units below its resting point, then moves up
        // 220 units relative to that in 0.6 s, ending where it was before the call.
        this.mContent.transform.localRotation = Quaternion.Euler(0, 0, -5f);
        this.mContent.transform.localPosition -= Vector3.up * 220f;

        DOTween.Kill(this.mContent.transform);
        this.mContent.transform.DOLocalMove((Vector3.up * 220f), 0.6f).SetEase(Ease.InOutSine).SetRelative();
        // The rotation waits 0.3 s and runs 0.3 s, so it ends together with the move; the callback
        // is attached to it.
        this.mContent.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InOutSine).SetDelay(0.3f).OnComplete(() =>
        {
            if (callback != null)
                callback();
        });

        DOTween.Kill(this.mContentWidget);
        DOTween.To(() => { return this.mContentWidget.alpha; }, (float a) => { this.mContentWidget.alpha = a; }, 1f, 0.5f).SetEase(Ease.Linear).SetId(this.mContentWidget);
        this.FadeinMask(1f);
    }

    protected void Hide_RotateMoveWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        DOTween.Kill(this.mContent.transform);
        // Moves down 220 units relative to the current position while tilting back to -5 degrees
        // in the second half of the 0.6 s.
        this.mContent.transform.DOLocalMove((-Vector3.up * 220f), 0.6f).SetEase(Ease.InOutSine).SetRelative();
        this.mContent.transform.DOLocalRotate(new Vector3(0, 0, -5f), 0.3f).SetEase(Ease.InOutSine).SetDelay(0.3f).OnComplete(() =>
        {
            // Puts the content back up by 220 so the next Show, which subtracts 220 again, starts
            // from the same base. For a base y of 0: hide ends at -220, this returns it to 0, Show
            // sets -220 and animates to 0.
            this.mContent.transform.localPosition += Vector3.up * 220f;
            if (callback != null)
                callback();
        });

        DOTween.Kill(this.mContentWidget);
        DOTween.To(() => { return this.mContentWidget.alpha; }, (float a) => { this.mContentWidget.alpha = a; }, 0f, 0.5f).SetEase(Ease.Linear).SetId(this.mContentWidget);
        this.FadeoutMask(0.3f);
    }

    /*-----------------------------------Interface---------------------------------------*/
    public void Show(float delay,ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
    {
        // A throwaway float tween of length delay serves as a timer; on completion it calls the
        // immediate overload with the same callback and mode.
        DOTween.To(() => { return 0; }, v =>  { }, 0, delay).OnComplete(()=> {
            Show(onshowed, mode);
        });
    }
    
    public void Show(ED_Void onshowed = null, PopupMode mode = PopupMode.ScaleOutback)
    {
        EventPopupModeCallback evt = null;
        this.mPopupMode = mode;
        switch (this.mPopupMode)
        {
            case PopupMode.ScaleOutback:
                evt = this.Show_ScaleOutback;
                break;
            case PopupMode.ScaleOutbackWithAlpha:
                evt = this.Show_ScaleOutbackWithAlpha;
                break;
            case PopupMode.RotateMoveWithAlpha:
                evt = this.Show_RotateMoveWithAlpha;
                break;
        }

        // The object and the input block are activated before the animation starts, so the tweens
        // run on a visible popup.
        OnBeginShow();

        // Completion order: the animation ends, OnShowedOver releases input and sets mIsShowed,
        // then the caller's callback runs.
        evt(() =>
        {
            OnShowedOver();
            if (onshowed != null)
                onshowed();
        });
    }

    public void Hide(ED_Void onhide = null, bool autoDestroy = false)
    {
        EventPopupModeCallback evt = null;
        // Uses the mode saved by the most recent Show.
        switch (this.mPopupMode)
        {
            case PopupMode.ScaleOutback:
                evt = this.Hide_ScaleOutback;
                break;
            case PopupMode.ScaleOutbackWithAlpha:
                evt = this.Hide_ScaleOutbackWithAlpha;
                break;
            case PopupMode.RotateMoveWithAlpha:
                evt = this.Hide_RotateMoveWithAlpha;
                break;
          }
        OnBeginHide();
        evt(() =>
        {
            OnHidedOver();
            if (onhide != null)
                onhide();
            // Destruction comes after OnHidedOver and onhide, so both run on the live object;
            // OnDestroy then decrements PopupCount.
            if (autoDestroy)
                Destroy(gameObject);
        });
    }
}
