using UnityEngine;

/// <summary>
/// Drives an Animator through integer parameters: PlayAnimation sets a parameter (e.g. "dance")
/// to an order number (AnimationOrder) and calls back once the state that the order leads to has
/// played out, i.e. reached its end or been left. A newer call replaces a pending callback.
/// </summary>
[RequireComponent(typeof(Animator))]
public class CustomAnimator : MonoBehaviour
{
    public delegate void EventAnimationCompleted(CustomAnimator sender);

    /// <summary>
    /// The Animator layer whose states are watched for completion.
    /// </summary>
    public int currentLayer = 0;

    protected Animator mAnimator;
    protected EventAnimationCompleted mCallback;
    protected int mStartStateHash;
    protected int mPlayingStateHash;
    protected bool mIsEntered;
    protected int mOrderFrame;

    public Animator animator
    {
        get
        {
            if (mAnimator == null)
                mAnimator = GetComponent<Animator>();
            return mAnimator;
        }
    }

    public void PlayAnimation(string name, int order = (int)AnimationOrder.Stoping, EventAnimationCompleted callback = null)
    {
        animator.SetInteger(name, order);
        WaitForCompletion(callback);
    }

    /// <summary>
    /// Starts the named state on the watched layer from its beginning.
    /// </summary>
    public void Play(string stateName, EventAnimationCompleted callback = null)
    {
        animator.Play(stateName, currentLayer, 0f);
        WaitForCompletion(callback);
    }

    /// <summary>
    /// During a transition both its source and its destination count as playing.
    /// </summary>
    public bool IsPlaying(string stateName, int layerIndex = 0)
    {
        if (animator.IsInTransition(layerIndex) && animator.GetNextAnimatorStateInfo(layerIndex).IsName(stateName))
            return true;
        return animator.GetCurrentAnimatorStateInfo(layerIndex).IsName(stateName);
    }

    public void PauseAnimation()
    {
        animator.speed = 0f;
    }

    public void ResumeAnimation()
    {
        animator.speed = 1f;
    }

    protected void WaitForCompletion(EventAnimationCompleted callback)
    {
        mCallback = callback;
        mStartStateHash = animator.GetCurrentAnimatorStateInfo(currentLayer).fullPathHash;
        mPlayingStateHash = 0;
        mIsEntered = false;
        mOrderFrame = Time.frameCount;
    }

    private void Update()
    {
        // The Animator takes the order in its own update after this frame's scripts, so the
        // states are read from the next frame on.
        if (mCallback == null || Time.frameCount <= mOrderFrame)
            return;

        AnimatorStateInfo current = animator.GetCurrentAnimatorStateInfo(currentLayer);
        // An animator that plays no state at all (no controller) has nothing to wait for.
        if (current.fullPathHash == 0 && !animator.IsInTransition(currentLayer))
        {
            Complete();
            return;
        }
        if (animator.IsInTransition(currentLayer))
        {
            if (!mIsEntered)
            {
                mPlayingStateHash = animator.GetNextAnimatorStateInfo(currentLayer).fullPathHash;
                mIsEntered = true;
            }
            else if (current.fullPathHash == mPlayingStateHash)
            {
                Complete();
            }
            return;
        }

        if (!mIsEntered)
        {
            if (current.fullPathHash == mStartStateHash && current.normalizedTime < 1f)
                return;
            mPlayingStateHash = current.fullPathHash;
            mIsEntered = true;
        }

        if (current.fullPathHash != mPlayingStateHash || current.normalizedTime >= 1f)
            Complete();
    }

    protected void Complete()
    {
        // Cleared first: the callback often plays the next animation with a callback of its own.
        EventAnimationCompleted callback = mCallback;
        mCallback = null;
        callback(this);
    }
}
