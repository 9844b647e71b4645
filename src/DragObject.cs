using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Lets a thing be picked up, dragged and dropped, from NGUI's press and drag messages (the first
/// touch only). Each handler returns true when it has dealt with the step itself; otherwise the
/// default runs: a press lifts the thing (touch effect, depth), a move makes it follow the finger
/// while CanDragMove, a release sends it back to where it was picked up and then raises OnGoBack.
/// </summary>
public class DragObject : MonoBehaviour
{
    public delegate bool EventTouchBegin(DragObject sender);
    public delegate bool EventTouchEnd(DragObject sender);
    public delegate bool EventMoving(DragObject sender, Vector2 delta);
    public delegate bool EventGoBack(DragObject sender);

    public event EventTouchBegin OnTouchBegin;
    public event EventTouchEnd OnTouchEnd;
    public event EventMoving OnMoving;
    /// <summary>Raised at the release of a touch that moved, after OnTouchEnd.</summary>
    public event EventTouchEnd OnMoveEnd;
    /// <summary>Raised at the release of a touch that never moved, after OnTouchEnd.</summary>
    public event EventTouchEnd OnClick;
    public event EventGoBack OnGoBack;

    public bool CanDragMove = true;
    /// <summary>Follows the finger with short tweens instead of jumping to each point.</summary>
    public bool IsSmoothMove = false;
    public bool NoTouchEffect = false;
    public Vector3 TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
    public Vector3 TouchEffectRotationBy = new Vector3(0f, 0f, 10f);
    public Vector3 TouchEffectScaleBy = Vector3.one * 0.1f;
    /// <summary>Depth added to the thing's widgets while it is held.</summary>
    public int TouchIncreaseZorder = 10;
    /// <summary>Free for the owner's use.</summary>
    public int Tag;

    /// <summary>The scale the thing had when it was picked up.</summary>
    public Vector3 StartScale { get; protected set; }
    protected Vector3 mStartPos;
    protected Quaternion mStartRotation;

    protected const float MoveTime = 0.1f;
    protected const float GoBackTime = 0.3f;

    protected int mTouchID = int.MinValue;
    protected bool mIsMoved;
    protected bool mIsEffectApplied;
    protected bool mIsZorderIncreased;
    protected bool mIsGoingBack;
    protected Vector3 mRealPos;

    protected void RecordStart()
    {
        mStartPos = transform.localPosition;
        StartScale = transform.localScale;
        mStartRotation = transform.localRotation;
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (mTouchID == int.MinValue && enabled)
            {
                mTouchID = UICamera.currentTouchID;
                DoTouchBegin();
            }
        }
        else if (mTouchID == UICamera.currentTouchID)
        {
            mTouchID = int.MinValue;
            DoTouchEnd();
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (mTouchID != UICamera.currentTouchID || !enabled)
            return;
        mIsMoved = true;
        bool handled = OnMoving != null && OnMoving(this, delta);
        // A handler may have ended the touch (SetPressFalse, GoBack) or started the move itself.
        if (!handled && CanDragMove && mTouchID != int.MinValue)
            SetRealPos(mRealPos + ScreenToLocalDelta(delta));
    }

    protected void DoTouchBegin()
    {
        // A thing caught on its way back is picked up from there, still owing its old place.
        if (mIsGoingBack)
        {
            HOTween.Kill(transform);
            CancelInvoke("NotifyGoBack");
            mIsGoingBack = false;
        }
        else
        {
            RecordStart();
        }
        mRealPos = transform.localPosition;
        mIsMoved = false;

        bool handled = OnTouchBegin != null && OnTouchBegin(this);
        if (handled)
            return;

        if (TouchIncreaseZorder != 0)
        {
            GameUtils.IncreaseZOrder(gameObject, TouchIncreaseZorder, true);
            mIsZorderIncreased = true;
        }
        if (!NoTouchEffect)
        {
            mIsEffectApplied = true;
            HOTween.To(transform, MoveTime, new TweenParms()
                .Prop("localScale", StartScale + TouchEffectScaleBy)
                .Prop("localRotation", mStartRotation * Quaternion.Euler(TouchEffectRotationBy)));
            mRealPos = mStartPos + TouchEffectPositionBy;
            HOTween.To(transform, MoveTime, "localPosition", mRealPos);
        }
    }

    protected void DoTouchEnd()
    {
        bool handled = OnTouchEnd != null && OnTouchEnd(this);
        if (mIsMoved)
        {
            if (OnMoveEnd != null && OnMoveEnd(this))
                handled = true;
        }
        else if (OnClick != null && OnClick(this))
        {
            handled = true;
        }

        if (!handled)
            GoBack();
    }

    /// <summary>
    /// Sends the thing back to where it was picked up and undoes the lift, then raises OnGoBack.
    /// With removeFocus the touch also ends here, and its release no longer reaches this object.
    /// </summary>
    public void GoBack(bool removeFocus = false)
    {
        if (removeFocus)
            RemoveEventFocus();
        if (mIsZorderIncreased)
        {
            GameUtils.IncreaseZOrder(gameObject, TouchIncreaseZorder, false);
            mIsZorderIncreased = false;
        }

        TweenParms parms = new TweenParms().Prop("localPosition", mStartPos);
        if (mIsEffectApplied)
        {
            parms.Prop("localScale", StartScale).Prop("localRotation", mStartRotation);
            mIsEffectApplied = false;
        }
        mIsGoingBack = true;
        mRealPos = mStartPos;
        HOTween.Kill(transform);
        HOTween.To(transform, GoBackTime, parms);
        Invoke("NotifyGoBack", GoBackTime);
    }

    protected void NotifyGoBack()
    {
        mIsGoingBack = false;
        if (OnGoBack != null)
            OnGoBack(this);
    }

    /// <summary>
    /// Moves the thing to a local position, smoothly when IsSmoothMove; later drags go on from there.
    /// </summary>
    public void SetRealPos(Vector3 localPos)
    {
        mRealPos = localPos;
        if (IsSmoothMove)
        {
            // The step before is finished at once (with the lift), so only one move runs.
            HOTween.Complete(transform);
            HOTween.To(transform, MoveTime, "localPosition", mRealPos);
        }
        else
        {
            transform.localPosition = mRealPos;
        }
    }

    /// <summary>
    /// Ends the current touch as if the finger were lifted now.
    /// </summary>
    public void SetPressFalse()
    {
        if (mTouchID == int.MinValue)
            return;
        RemoveEventFocus();
        DoTouchEnd();
    }

    /// <summary>
    /// Detaches the touch from NGUI so no later drag or release reaches this object.
    /// </summary>
    public void RemoveEventFocus()
    {
        UICamera.MouseOrTouch touch = UICamera.currentTouch;
        if (touch == null && mTouchID != int.MinValue)
            touch = UICamera.GetTouch(mTouchID, false);
        if (touch != null)
        {
            touch.dragStarted = false;
            touch.pressed = null;
            touch.dragged = null;
            touch.current = null;
        }
        mTouchID = int.MinValue;
    }

    protected Vector3 ScreenToLocalDelta(Vector2 delta)
    {
        Camera cam = UICamera.mainCamera;
        Vector3 screenPos = cam.WorldToScreenPoint(transform.position);
        Vector3 worldDelta = cam.ScreenToWorldPoint(screenPos + (Vector3)delta) - cam.ScreenToWorldPoint(screenPos);
        return transform.parent != null ? transform.parent.InverseTransformVector(worldDelta) : worldDelta;
    }
}
