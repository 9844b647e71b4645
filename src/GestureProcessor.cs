using UnityEngine;

/// <summary>
/// Turns the touches of each frame into one-finger and two-finger gestures; the owner calls
/// Update once a frame. The position passed on is the first finger's; the float is the distance
/// between the two fingers as a share of the screen width, so a pinch that opens by a tenth of
/// the screen raises it by 0.1. With no touch screen the mouse stands for the one finger.
/// </summary>
public class GestureProcessor
{
    public delegate void EventSingle(Vector2 mousePosition);
    public delegate void EventDouble(Vector2 mousePosition, float simulateDis);

    public event EventSingle onSingleTouchBegin;
    public event EventSingle onSingleMoving;
    public event EventDouble onDoubleTouchBegin;
    public event EventDouble onDoubleMoving;
    public event EventDouble onDoubleTouchEnd;

    protected int mLastCount;
    protected Vector2 mLastPos;
    protected float mLastDis;

    public void Update()
    {
        int count = Input.touchCount;
        Vector2 pos;
        float dis = 0f;
        if (count >= 2)
        {
            count = 2;
            pos = Input.GetTouch(0).position;
            dis = Vector2.Distance(pos, Input.GetTouch(1).position) / Screen.width;
        }
        else if (count == 1)
        {
            pos = Input.GetTouch(0).position;
        }
        else
        {
            count = Input.GetMouseButton(0) ? 1 : 0;
            pos = Input.mousePosition;
        }

        // A pinch ends when the second finger lifts; the finger left behind starts a new drag.
        if (mLastCount == 2 && count != 2 && onDoubleTouchEnd != null)
            onDoubleTouchEnd(mLastPos, mLastDis);

        if (count == 1)
        {
            if (mLastCount != 1)
            {
                if (onSingleTouchBegin != null)
                    onSingleTouchBegin(pos);
            }
            else if (pos != mLastPos && onSingleMoving != null)
            {
                onSingleMoving(pos);
            }
        }
        else if (count == 2)
        {
            if (mLastCount != 2)
            {
                if (onDoubleTouchBegin != null)
                    onDoubleTouchBegin(pos, dis);
            }
            else if (dis != mLastDis && onDoubleMoving != null)
            {
                onDoubleMoving(pos, dis);
            }
        }

        mLastCount = count;
        mLastPos = pos;
        mLastDis = dis;
    }
}
