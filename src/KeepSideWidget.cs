using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps a widget on one side of the screen: MoveIn slides it to where it was placed, MoveOut
/// slides it a screen's length off past its side. The offset shifts both ends of the slide.
/// </summary>
public class KeepSideWidget : MonoBehaviour
{
    public delegate void EventKeepSideWidget(KeepSideWidget sender);

    public UIAnchor.Side side = UIAnchor.Side.Bottom;
    public Vector2 offset = Vector2.zero;

    protected Vector3 mPlacedPos;
    protected Tween mTween;

    void Awake()
    {
        mPlacedPos = transform.localPosition;
    }

    /// <summary>
    /// Sets the side and puts the widget at once at its place on screen, or off screen.
    /// </summary>
    public void PlaceToSide(UIAnchor.Side side, bool isIn = true)
    {
        this.side = side;
        if (mTween != null)
            mTween.Kill();
        transform.localPosition = isIn ? InPosition() : OutPosition();
    }

    public void MoveIn(float duration, Ease ease, EventKeepSideWidget callback = null, float delay = 0f)
    {
        MoveTo(InPosition(), duration, ease, callback, delay);
    }

    public void MoveOut(float duration, Ease ease, EventKeepSideWidget callback = null, float delay = 0f)
    {
        MoveTo(OutPosition(), duration, ease, callback, delay);
    }

    protected void MoveTo(Vector3 target, float duration, Ease ease, EventKeepSideWidget callback, float delay)
    {
        // A new slide replaces one still running, whose callback is then never called. The slide's
        // target is this widget, so the kills by transform that stop a tray's float leave it running.
        if (mTween != null)
            mTween.Kill();
        mTween = DOTween.To(() => transform.localPosition, p => transform.localPosition = p, target, duration).SetTarget(this).SetEase(ease).SetDelay(delay).OnComplete(() =>
        {
            mTween = null;
            if (callback != null)
                callback(this);
        });
    }

    protected Vector3 InPosition()
    {
        return mPlacedPos + (Vector3)offset;
    }

    protected Vector3 OutPosition()
    {
        Vector3 direction = Vector3.zero;
        switch (side)
        {
            case UIAnchor.Side.Left: case UIAnchor.Side.TopLeft: case UIAnchor.Side.BottomLeft:
                direction = new Vector3(-WJUtils.Pixel2Ngui(Screen.width), 0f, 0f);
                break;
            case UIAnchor.Side.Right: case UIAnchor.Side.TopRight: case UIAnchor.Side.BottomRight:
                direction = new Vector3(WJUtils.Pixel2Ngui(Screen.width), 0f, 0f);
                break;
            case UIAnchor.Side.Top:
                direction = new Vector3(0f, WJUtils.Pixel2Ngui(Screen.height), 0f);
                break;
            case UIAnchor.Side.Bottom:
                direction = new Vector3(0f, -WJUtils.Pixel2Ngui(Screen.height), 0f);
                break;
        }
        return InPosition() + direction;
    }
}
