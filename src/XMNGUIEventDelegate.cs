/*
 * Turns the press, drag and double-click messages that NGUI sends this object into events,
 * following one touch at a time. Positions are stored in pixels, and the Ngui properties convert
 * them to NGUI units. A release fires OnTouchEnd and then OnClick, but the click fires only if the
 * touch never moved farther than dragMinDistance from where it started and still hits the object.
 * RemoveEventFocus detaches the touch from NGUI and clears the tracked id.
 */
using UnityEngine;

public class XMNGUIEventDelegate : MonoBehaviour
{
	private void Awake ()
	{
		// int.MinValue marks that no touch is being tracked.
		this.mTouchID = int.MinValue;
	}
	
	[HideInInspector]
	public Vector2 PixelTouchBeginPos = Vector2.zero;
	
	[HideInInspector]
	public Vector2 PixelLastTouchPos = Vector2.zero;
	
	[HideInInspector]
	public Vector2 PixelOffsetPos = Vector2.zero;
	
	[HideInInspector]
	public Vector2 PixelTotalOffsetPos = Vector2.zero;

	public event XMNGUIEventDelegate.EventParams OnTouchBegin;

	public event XMNGUIEventDelegate.EventParams OnTouchEnd;
	
	public event XMNGUIEventDelegate.EventMoving OnMoving;
	
	public event XMNGUIEventDelegate.EventParams OnDoubleTouch;
	
	private void OnDoubleClick ()
	{
		if (this.OnDoubleTouch != null)
		{
			this.OnDoubleTouch (this);
		}
	}
	
	protected int mTouchID;
	
	public event XMNGUIEventDelegate.EventParams OnClick;

	public Vector2 NguiTouchBeginPos {
		get {
			return WJUtils.Pixel2Ngui(PixelTouchBeginPos);
		}
	}

	public Vector2 NguiLastTouchPos {
		get {
			return WJUtils.Pixel2Ngui(PixelLastTouchPos);
		}
	}
	
	public Vector2 NguiOffsetPos {
		get {
			return WJUtils.Pixel2Ngui(PixelOffsetPos);
		}
	}
	
	public Vector2 NguiTotalOffsetPos {
		get {
			return WJUtils.Pixel2Ngui(PixelTotalOffsetPos);
		}
	}

	private void OnPress (bool isPressed)
	{
		// Only a press while idle starts tracking; other touches are ignored until the tracked one
		// is released.
		if (this.mTouchID == int.MinValue && isPressed) {
			this.mTouchID = UICamera.currentTouchID;
			this.PixelTouchBeginPos = UICamera.currentTouch.pos;
			this.PixelLastTouchPos = this.PixelTouchBeginPos;
			
			if (this.OnTouchBegin != null) {
				this.OnTouchBegin (this);
			}
			this.mIsDragOut = false;
		} else if (this.mTouchID == UICamera.currentTouchID && !isPressed) {
			this.PixelLastTouchPos = UICamera.currentTouch.pos;
			this.PixelTotalOffsetPos = this.PixelLastTouchPos - this.PixelTouchBeginPos;
			this.PixelOffsetPos = UICamera.currentTouch.delta;

			if (this.OnTouchEnd != null) {
				this.OnTouchEnd (this);
			}
			
			// A touch that once passed the drag threshold never produces a click, even if it
			// returns to its start.
			if (!this.mIsDragOut) {
				OnNotifyClick ();
			}
			
			this.mTouchID = int.MinValue;
			this.mIsDragOut = false;
		}
	}

	private void OnDrag (Vector2 delta)
	{
		this.PixelLastTouchPos = UICamera.currentTouch.pos;
		this.PixelTotalOffsetPos = this.PixelLastTouchPos - this.PixelTouchBeginPos;
		this.PixelOffsetPos = UICamera.currentTouch.delta;
		if (this.OnMoving != null) {
			this.OnMoving (this, delta);
		}
		// With a start of (100,100), a touch at (112,116) is exactly 20 away, which is not over
		// the threshold; at (113,116) the distance is about 20.6, so it counts as a drag.
		if (this.PixelTotalOffsetPos.magnitude > this.dragMinDistance) {
			this.mIsDragOut = true;
		}
	}

	protected virtual void OnNotifyClick() {
		// Under a UIRoot, the release point is tested against the UI camera; otherwise it is
		// tested against the main camera. A release off the object fires no click.
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
		if (uiRoot != null) {
			if (!WJUtils.IsScreenPointHitGameObject ((Vector3)UICamera.currentTouch.pos, gameObject, UICamera.mainCamera, true)) {	
				return;
			} 
		} else if (!WJUtils.IsScreenPointHitGameObject ((Vector3)UICamera.currentTouch.pos, gameObject, Camera.main, true)) {
			return;	
		}

		if (OnClick != null) {
			OnClick(this);
		}
	}
	
	public int RemoveEventFocus ()
	{
		// When there is no current touch, the tracked touch is looked up by id. Clearing its press
		// and drag targets stops NGUI from sending this object further messages for that touch.
		// Returns the old id, or int.MinValue if none was tracked.
		UICamera.MouseOrTouch mouseOrTouch = UICamera.currentTouch;
		if (mouseOrTouch == null && this.mTouchID != int.MinValue) {
			mouseOrTouch = UICamera.GetTouch.Invoke (this.mTouchID, false);
		}
		if (mouseOrTouch != null) {
			mouseOrTouch.dragStarted = false;
			mouseOrTouch.pressed = null;
			mouseOrTouch.dragged = null;
			mouseOrTouch.current = null;
		}
		int result = this.mTouchID;
		this.mTouchID = int.MinValue;
		return result;
	}
	
	protected bool mIsDragOut;
	
	public float dragMinDistance = 20f;
	
	public delegate void EventParams (XMNGUIEventDelegate sender);
	
	public delegate void EventMoving (XMNGUIEventDelegate sender, Vector2 delta);
}
