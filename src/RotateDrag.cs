/*
 * Turns touch drags on this object into rotation of the container's RotateList wheel. Touch begin
 * records the world point and the time. Each move rotates the wheel by the vertical change since
 * the previous event, after RotateContainer.DealSide damps it past the bounds. Touch end passes
 * the total vertical change to JudgeIsOut and marks gestures under 0.3 s as flicks. While canDrag
 * is false, every touch callback clears NGUI's touch focus instead.
 */
using UnityEngine;

public class RotateDrag : MonoBehaviour
{
    public delegate void EventScrollCheckBox(ScrollCheckBox sender);
    public event EventScrollCheckBox click;
    protected RotateContainer mRotateContainer;
    protected GameObject target;
    void Start()
    {
        // Expects the RotateContainer three levels up; RotateList is looked up under that
        // container.
        mRotateContainer = transform.parent.parent.parent.GetComponent<RotateContainer>();
        target = WJUtils.FindGameObjectByNameInAllChildren(mRotateContainer.gameObject, "RotateList");
        drag = GetComponent<NGUIEventDelegate>();
        drag.OnTouchBegin += OnTouchBeginDrag;
        drag.OnTouchEnd += OnTouchEndDrag;
        drag.OnMoving += OnMovingDrag;
    }
    protected void OnClickDrag(NGUIEventDelegate sender)
    {
        // Only objects whose name starts with btn_ raise click, passing their ScrollCheckBox.
        if (gameObject.name.StartsWith("btn_"))
        {
            Debug.Log("finish");
            if (click != null)
            {
                click(GetComponent<ScrollCheckBox>());
            }
        }
    }
    NGUIEventDelegate drag;
    Vector3 beginTouch = Vector3.zero;
    Vector3 startTouch = Vector3.zero;
    float currentTime = 0;
    protected void OnTouchBeginDrag(NGUIEventDelegate sender)
    {
        if (mRotateContainer.canDrag)
        {
            // beginTouch anchors the whole gesture, while startTouch is moved forward on every
            // move.
            beginTouch = startTouch = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
            currentTime = Time.realtimeSinceStartup;
        }
        else
        {
            RemoveEventFocus();
        }
    }
    protected void OnTouchEndDrag(NGUIEventDelegate sender)
    {
        if (mRotateContainer.canDrag)
        {
            Vector3 endTouch = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
            Vector3 tempEndPos = endTouch - beginTouch;
            float endTime = Time.realtimeSinceStartup;
            float tempSet = tempEndPos.y;
            // Example: a 0.2 s gesture counts as a flick, so JudgeIsOut may add its vertical delta
            // as extra rotation.
            mRotateContainer.JudgeIsOut(tempSet, endTime - currentTime < 0.3f);
        }
        else
        {
            RemoveEventFocus();
        }
    }
    protected void OnMovingDrag(NGUIEventDelegate sender)
    {
        if (mRotateContainer.canDrag)
        {
            Vector3 worldOffset = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos) - startTouch;
            float tempOffset = 0;
            tempOffset = worldOffset.y;
            tempOffset = mRotateContainer.DealSide(tempOffset);
            // Example: an offset of 0.01 at 60 fps turns the wheel 0.01 / 60 * 18000 = 3 degrees
            // about z.
            if (tempOffset > 0)
            {
                target.transform.Rotate(Vector3.forward * Time.deltaTime * tempOffset * 18000);
            }
            else
            {
                target.transform.Rotate(Vector3.forward * Time.deltaTime * tempOffset * 18000);
            }

            // Resetting the reference means the next move rotates only by new motion.
            startTouch = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        }
        else
        {
            RemoveEventFocus();
        }
    }
    public void RemoveEventFocus()
    {
        // Clearing the current touch's press, drag and current targets stops NGUI sending the rest
        // of this gesture.
        UICamera.MouseOrTouch tempMot = UICamera.currentTouch;
        if (tempMot != null)
        {
            tempMot.dragStarted = false;  // 我们要取消事件焦点  
            tempMot.pressed = null;
            tempMot.dragged = null;
            tempMot.current = null;
        }
    }
}
