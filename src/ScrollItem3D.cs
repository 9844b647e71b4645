using UnityEngine;

/// <summary>
/// One entry of the ScrollView3D carousel. Its collider takes the touches: a drag moves the whole
/// carousel along the ground plane (damped by ScrollView3D.DealSide), the release lets it glide on
/// with the last step and spring back inside its edges, and a tap without a drag reports this
/// entry's index through clickEvent. Nothing moves while canScroll is off. PlayClick plays the
/// entry's Spine "click" animation once (its length is the home scene's spineTime for the slot).
/// </summary>
public class ScrollItem3D : MonoBehaviour
{
    [HideInInspector]
    public int index;
    [HideInInspector]
    public ScrollView3D scrollView;

    protected Vector3 mLastHitPos;
    protected Vector3 mLastStep;
    protected bool mIsMoved;
    protected bool mIsPressed;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            mIsMoved = false;
            mIsPressed = scrollView.canScroll;
            if (!mIsPressed)
                return;
            scrollView.DisableSpring();
            mLastHitPos = scrollView.CalcHitPosByScreenRayToGround();
            mLastStep = Vector3.zero;
            if (scrollView.touchEvent != null)
                scrollView.touchEvent();
        }
        else if (mIsPressed)
        {
            mIsPressed = false;
            scrollView.RunSpring(mLastStep, mIsMoved);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!mIsPressed || !scrollView.canScroll)
            return;
        Vector3 hitPos = scrollView.CalcHitPosByScreenRayToGround();
        Vector3 step = hitPos - mLastHitPos;
        mLastHitPos = hitPos;
        scrollView.DealSide(ref step);
        scrollView.transform.position += step;
        mLastStep = step;
        mIsMoved = true;
    }

    void OnClick()
    {
        if (!mIsMoved && scrollView.canScroll && scrollView.clickEvent != null)
            scrollView.clickEvent(index);
    }

    public void PlayClick()
    {
        Spine.Unity.SkeletonAnimation ske = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        if (ske != null)
            ske.AnimationState.SetAnimation(0, "click", false);
    }
}
