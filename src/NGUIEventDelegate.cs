using UnityEngine;

/// <summary>
/// XMNGUIEventDelegate's touch tracking with events in the one-argument form the scenes use: a
/// move reports only its sender, and a release on the object that was no drag is OnSingleClick.
/// </summary>
public class NGUIEventDelegate : XMNGUIEventDelegate
{
	public new delegate void EventParams (NGUIEventDelegate sender);

	public new event NGUIEventDelegate.EventParams OnTouchBegin;

	public new event NGUIEventDelegate.EventParams OnTouchEnd;

	public new event NGUIEventDelegate.EventParams OnMoving;

	public new event NGUIEventDelegate.EventParams OnDoubleTouch;

	public event NGUIEventDelegate.EventParams OnSingleClick;

	private void Awake ()
	{
		// Unity runs only this Awake, so the base's "no touch tracked" mark is set here too.
		this.mTouchID = int.MinValue;
		base.OnTouchBegin += (sender) => Raise (OnTouchBegin);
		base.OnTouchEnd += (sender) => Raise (OnTouchEnd);
		base.OnMoving += (sender, delta) => Raise (OnMoving);
		base.OnDoubleTouch += (sender) => Raise (OnDoubleTouch);
		base.OnClick += (sender) => Raise (OnSingleClick);
	}

	private void Raise (NGUIEventDelegate.EventParams handler)
	{
		if (handler != null) {
			handler (this);
		}
	}
}
