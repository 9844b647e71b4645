/*
 * A tray panel anchored to the bottom-right slides in and out through KeepSideWidget. Each child
 * of ControlRoot is made a DragObject. The children's touch events are relayed through the tray's
 * own events, so callers subscribe once on the tray. The item colliders are disabled until MoveIn
 * finishes and again as soon as MoveOut starts. The tray can also loop a finger hint that moves
 * from the finger's rest position to a target object. SetFloat bobs the tray around the local
 * position recorded by the last completed MoveIn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;


public class TrayContainer : MonoBehaviour {

	/// <summary>
	/// Looked up by name in Awake, which replaces any value assigned in the Inspector.
	/// </summary>
	public GameObject mControlRoot;
	public GameObject mBgRoot;
	public bool mIsFinish;

	[HideInInspector]
	public GameObject mFingerTip;

	/// <summary>
	/// Scene object whose screen position, as seen by the main camera, is where the finger hint
	/// moves to.
	/// </summary>
	public GameObject mTargetFingerPosObj;

	public bool isPlaySound = true;
	
	private KeepSideWidget mSideWidget;
	private List<GameObject> mControlItems;

	/// <summary>
	/// The finger's rest position, restored after every hint pass and when the hint is turned off.
	/// </summary>
	private Vector3 mFingerOriginPos = Vector3.zero;

	/// <summary>
	/// The on touch begin.
	/// </summary>
	public event DragObject.EventTouchBegin OnTouchBegin;
	/// <summary>
	/// The on touch end.
	/// </summary>
	public event DragObject.EventTouchEnd OnTouchEnd;
	/// <summary>
	/// The on moving.
	/// </summary>
	public event DragObject.EventMoving OnMoving;
	/// <summary>
	/// The on go back.
	/// </summary>
	public event DragObject.EventGoBack OnGoBack;


	/// <summary>
	/// Local position recorded when MoveIn completes. SetFloat bobs relative to it, and it stays at
	/// zero until the first MoveIn completes.
	/// </summary>
	private Vector3 oldPosition = Vector3.zero;

	void Awake () 
	{
		mControlRoot = WJUtils.FindGameObjectByName(gameObject, "ControlRoot");
		mBgRoot = WJUtils.FindGameObjectByName(gameObject, "BgRoot");
		mIsFinish = false;

		mSideWidget = gameObject.AddComponent<KeepSideWidget>();
		mSideWidget.PlaceToSide (UIAnchor.Side.BottomRight, false);

		mControlItems = new List<GameObject>();

		Transform controlRoot = mControlRoot.transform;

		foreach (Transform item in controlRoot)
		{
			mControlItems.Add (item.gameObject);

			DragObject drag = item.gameObject.GetComponent<DragObject> ();
			if (drag == null)
			{
				// Only items without a DragObject get a new one with smooth move and no touch
				// effect; existing components keep their settings.
				drag = item.gameObject.AddComponent <DragObject>();
				drag.IsSmoothMove = true;
				drag.NoTouchEffect = true;
			}

			// Dragging stays off until MoveIn completes, because SetColliderEnable(true) runs only
			// in its callback.
			drag.GetComponent<Collider> ().enabled = false;

			// Every item's drag events go through the handlers below, which forward them to the
			// tray's events.
			drag.OnTouchBegin += OnTrayContainerTouchBegin;
			drag.OnTouchEnd += OnTrayContainerTouchEnd;
			drag.OnMoving += OnTrayContainerMoving;
			drag.OnGoBack += OnTrayContainerGoback;
		}

		mFingerTip = WJUtils.FindGameObjectByName (mBgRoot, "finger");
		mFingerTip.SetActive (false);

		mFingerOriginPos = mFingerTip.transform.position;

	}

	/// <summary>
	/// The forwarders return the subscriber's result, or false when no one subscribed. With several
	/// subscribers the last one's return value is used.
	/// </summary>
	protected bool OnTrayContainerTouchBegin (DragObject sender)
	{
		if (OnTouchBegin != null)
			return OnTouchBegin (sender);

		return false;
	}

	protected bool OnTrayContainerTouchEnd (DragObject sender)
	{
		if (OnTouchEnd != null)
			return OnTouchEnd (sender);

		return false;
	}

	protected bool OnTrayContainerMoving (DragObject sender, Vector2 delta)
	{
		if (OnMoving != null)
			return OnMoving (sender, delta);
        return false;
	}

	protected bool OnTrayContainerGoback (DragObject sender)
	{
		if (OnGoBack != null)
			return OnGoBack (sender);
        return false;
	}

	/// <summary>
	/// Children without a DragObject are skipped; each remaining item's Collider is switched.
	/// </summary>
	public void SetColliderEnable (bool isEnable)
	{
		Transform controlRoot = mControlRoot.transform;

		foreach (Transform item in controlRoot)
		{
			DragObject drag = item.gameObject.GetComponent<DragObject> ();
			if (drag != null)
			{
                drag.GetComponent<Collider> ().enabled = isEnable;
            }
		}
	}

	public void MoveIn (ED_Void callback = null, float delay = 0.0f)
	{
		mIsFinish = false;

		if (isPlaySound)
			Common.PlaySoundEffect ("Common:013");

		// The slide takes 0.5 s with InOutBack easing after the given delay; the completion
		// enables dragging, records the float base, and then calls the callback.
		mSideWidget.MoveIn (0.5f, Ease.InOutBack, (sender) =>
		                         {
			SetColliderEnable (true);
            oldPosition = this.transform.localPosition;
            if (callback != null)
				callback ();
		}, delay);

	}
    public void MoveOut(ED_Void callback = null, float delay = 0.0f)
    {
        // Colliders turn off before the slide starts, so items cannot be grabbed while the tray
        // leaves.
        SetColliderEnable(false);
        mSideWidget.MoveOut(0.5f, Ease.InOutBack, (sender) =>
                                {
                                    if (callback != null)
                                        callback();
                                }, delay);

    }
    public void SetFingerTipEnable (bool isEnable)
	{
		if (isEnable)
		{
			mFingerTip.SetActive (false);
			mFingerOriginPos = mFingerTip.transform.position;

            // The target's world position is mapped through the main camera to screen space, then
            // through the UI camera back to world. The finger's own z is kept so it stays in the
            // UI plane.
            Vector3 t_fingle_world_pos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            t_fingle_world_pos =  UICamera.mainCamera.ScreenToWorldPoint(t_fingle_world_pos);
            t_fingle_world_pos.z = mFingerOriginPos.z;

            // Any earlier hint sequence, whose id is the finger object, is killed so repeated
            // calls do not stack.
            DOTween.Kill (mFingerTip);

			Sequence tweenSeq = DOTween.Sequence ();
			// Each loop waits 5 s, then runs three passes of show, a 2.5 s move, hide with reset
			// to the rest position, and a 0.3 s pause. That makes 13.4 s per cycle, repeated
			// forever.
			tweenSeq.AppendInterval (5.0f);
			tweenSeq.AppendCallback (() => {mFingerTip.SetActive (true);});
			tweenSeq.Append (mFingerTip.transform.DOMove (t_fingle_world_pos, 2.5f)).SetEase (Ease.InOutSine);
			tweenSeq.AppendCallback (() => {
				mFingerTip.SetActive (false);
				mFingerTip.transform.position = mFingerOriginPos;
			});
			tweenSeq.AppendInterval (0.3f);
			tweenSeq.AppendCallback (() => {mFingerTip.SetActive (true);});
			tweenSeq.Append (mFingerTip.transform.DOMove (t_fingle_world_pos, 2.5f)).SetEase (Ease.InOutSine);
			tweenSeq.AppendCallback (() => {
				mFingerTip.SetActive (false);
				mFingerTip.transform.position = mFingerOriginPos;
			});
			tweenSeq.AppendInterval (0.3f);
			tweenSeq.AppendCallback (() => {mFingerTip.SetActive (true);});
			tweenSeq.Append (mFingerTip.transform.DOMove (t_fingle_world_pos, 2.5f)).SetEase (Ease.InOutSine);
			tweenSeq.AppendCallback (() => {
				mFingerTip.SetActive (false);
				mFingerTip.transform.position = mFingerOriginPos;
			});
			tweenSeq.AppendInterval (0.3f);
			tweenSeq.SetLoops (-1);
			// The id lets DOTween.Kill(mFingerTip) stop the endless sequence.
			tweenSeq.SetId (mFingerTip);
		}
		else
		{
			mFingerTip.SetActive (false);
			DOTween.Kill (mFingerTip);
			mFingerTip.transform.position = mFingerOriginPos;
		}
	}

	public void SetFloat (bool isFloat) {
		if (isFloat)
		{
			// Tweens on the transform are killed first. The tray then yo-yos between its current y
			// and oldPosition.y + 30, taking 1.2 s per half, without end.
			DOTween.Kill (transform);
			transform.DOLocalMoveY (oldPosition.y + 30, 1.2f).SetEase (Ease.InOutQuad).SetLoops (-1, LoopType.Yoyo);
		}
		else
		{
			// The tray returns to the base y over 0.3 s. The kill on completion then stops every
			// tween on the transform, including the endless yo-yo.
			transform.DOLocalMoveY (oldPosition.y, 0.3f).OnComplete (delegate() {
				DOTween.Kill (transform);
			});
		}
	}



}
