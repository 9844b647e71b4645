/*
 * Puts a lock over an item and decides through DirtyObject refreshes whether it stays locked. When
 * the item is already bought or unlocked, OnDoRefresh destroys the lock, with a sound and
 * particles unless it is the first refresh. When a reward video is ready and NeedGetFree is set,
 * it shows the GetFree object, and otherwise the lock object. Touches arrive through an added
 * DragObject and call Trigger on press, release or a long enough drag, depending on TMode and
 * TDirection. Trigger runs a custom handler, plays a video or opens a store. A finished video
 * stores an unlock flag in PlayerPrefs and marks the object dirty again.
 */
using UnityEngine;

public class LockMaleRoleObject : DirtyObject
{
    public enum State { Unlocked, WaitUnlock, WaitGetFree }
    public enum TriggerMode { Touch, TouchUp }
    public enum TriggerDirection { None, Left, Right, Up }

    public ED_Void OnTrigger;
    public Store.StoreType LockType;
    /// <summary>
    /// Minimum drag distance, in NGUI units after WJUtils.Pixel2Ngui, that must be passed in
    /// TDirection to trigger.
    /// </summary>
    public float TForce = 100;
    public TriggerMode TMode;
    public TriggerDirection TDirection;
    public bool NeedGetFree = true;
    public string GetFreeKey = string.Empty;
    
    public GameObject GetFreeObj;
    public GameObject LockObj;
    public bool AutoDestroy;
    public bool ConstrainLock;
    protected State mCurState;
    /// <summary>
    /// While true, OnDoRefresh returns early, so the lock and GetFree objects keep their state
    /// during playback.
    /// </summary>
    protected bool mIsPlayingGetFree;
    protected DragObject mDragObject;
    protected bool mIsMoved;
    protected Vector2 mTouchPos = Vector2.zero;
    /// <summary>
    /// Set false after the first refresh, so an item already unlocked when first refreshed
    /// disappears without the unlock sound and particles.
    /// </summary>
    protected bool mIsFirstDo = true;

    void Awake()
    {
        // Dragging is disabled and pressing only scales the object by 0.03, so DragObject serves
        // here as a touch source.
        mDragObject = this.gameObject.AddComponent<DragObject>();
        mDragObject.CanDragMove = false;
        mDragObject.TouchEffectPositionBy = Vector3.zero;
        mDragObject.TouchEffectRotationBy = Vector3.zero;
        mDragObject.TouchEffectScaleBy = Vector3.one * .03f;
        mDragObject.OnTouchBegin += OnTouchObjBegin;
        mDragObject.OnTouchEnd += OnTouchObjEnd;
        mDragObject.OnMoving += OnObjMoving;
        // With a lock object, the object is marked dirty every 2 s, starting 2 s after Awake, so
        // store purchases and video readiness show up without an explicit notice.
        if (LockObj != null)
            InvokeRepeating("Dirty", 2f, 2f);
        else
            mIsDirty = false;
    }

	void OnDestroy()
	{
	}

    /// <summary>
    /// 商店界面购买成功后会被回调此函数，请不要手工调用此函数
    /// </summary>
    public void OnNotifyPurchased()
    {
        if (LockObj != null)
            Dirty();
        if (AutoDestroy && !this.gameObject.activeInHierarchy
            && Common.IsInAppPurchased())
            Destroy(this.gameObject);
    }

    /// <summary>
    /// 玩家完整的观看解锁视频后会回调这次函数，通知解锁的内容价格，及奖励数量
    /// </summary>
    /// <param name="getFreeLockKey">GetFreeKey</param>
    public void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
    {
        // The flag is cleared before Dirty so the next refresh is not skipped, and GetUnlock
        // writes the PlayerPrefs unlock flag before it runs.
        mIsPlayingGetFree = false;
        GetUnlock();
        //解锁时  所有解锁按钮的碰撞器勾选
        if ((this.transform.parent.gameObject.GetComponent<BoxCollider>() != null)) {
            this.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        if (LockObj != null)
            Dirty();
        if (AutoDestroy && !this.gameObject.activeInHierarchy
            && Common.IsInAppPurchased())
            Destroy(this.gameObject);
    }

    protected bool OnTouchObjBegin(DragObject sender)
    {
        mTouchPos = UICamera.currentTouch.pos;
        mIsMoved = false;
        // In Touch mode, a press triggers immediately.
        if (TMode == TriggerMode.Touch)
        {
            Trigger();
            sender.RemoveEventFocus();
            return true;
        }
        return false;
    }

    protected bool OnObjMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;
        if (TDirection != TriggerDirection.None)
        {
            // Measured from the press position. Example: with TForce 100 and TDirection Right, a
            // drag of 120 NGUI units to the right gives 120 > 100 and triggers.
            var deltaDistance = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos - mTouchPos);
            if (TDirection == TriggerDirection.Left)
            {
                if (deltaDistance.x < -TForce)
                {
                    Trigger();
                    // After a drag trigger, the parent scroll view press is released and the
                    // object is sent back to its place.
                    ReleaseScrollViewPress();
                    sender.GoBack(true);
                    return true;
                }
            }
            else if (TDirection == TriggerDirection.Right)
            {
                if (deltaDistance.x > TForce)
                {
                    Trigger();
                    ReleaseScrollViewPress();
                    sender.GoBack(true);
                    return true;
                }
            }
            else if (TDirection == TriggerDirection.Up)
            {
                if (deltaDistance.y > TForce)
                {
                    Trigger();
                    ReleaseScrollViewPress();
                    sender.GoBack(true);
                    return true;
                }
            }
        }
        return false;
    }

    protected bool OnTouchObjEnd(DragObject sender)
    {
        // A release with no movement counts as a tap and triggers.
        if (!mIsMoved) Trigger();
        return false;
    }

    protected void ReleaseScrollViewPress()
    {
        var sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.Press(false);
    }

    /// <summary>
    /// A set OnTrigger takes priority over the state. In the Unlocked state without a handler,
    /// nothing happens.
    /// </summary>
    public void Trigger()
    {
        if (OnTrigger != null) OnTrigger();
        else if (mCurState == State.WaitGetFree)
        {
            mIsPlayingGetFree = true;
            WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
        }
        else if (mCurState == State.WaitUnlock)
            if (LockType == Store.StoreType.GetAll) Store.ShowMainStore();
            else Store.ShowMiniStore(LockType);

    }

    protected override void OnDoRefresh()
    {
        base.OnDoRefresh();
        // Computed before the playback check, but only acted on when no video is playing.
        bool isPurchased = Common.IsCostumesPurchased() || GetFreePanel.IsMaleUnlock(this.GetFreeKey) || Common.IsInAppPurchased();
        if (mIsPlayingGetFree) return;
        if (GetFreeObj) GetFreeObj.SetActive(false);
        if (LockObj) LockObj.SetActive(false);
        if (isPurchased)
        {
            if (!mIsFirstDo)
            {
                if (!Common.IsPlaySoundEffect("Common:007"))
                    Common.PlaySoundEffect("Common:007");
                Common.ShowParticles("Particles/general/general_Unlock", this.gameObject, 2f).transform.parent = this.gameObject.transform.parent;
            }
            // Unity's Destroy takes effect after the current update, so the collider and state
            // changes below still run on this object.
            Destroy(this.gameObject);
            //解锁时  所有解锁按钮的碰撞器勾选
            if ((this.transform.parent.gameObject.GetComponent<BoxCollider>() != null)) {
                this.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            mCurState = State.Unlocked;
        }
        else if (NeedGetFree && WJUtils.IsGetFreeRewardVideoReady(false))
        {
            mCurState = State.WaitGetFree;
            GetFreeObj.SetActive(true);
        }
        else
        {
            mCurState = State.WaitUnlock;
            LockObj.SetActive(true);
        }
        mIsFirstDo = false;
    }

    private void GetUnlock()
    {            
        // Stores 1 under "VIDEO_" + GetFreeKey + "_GetFree" and saves at once, so the unlock
        // survives a restart.
        PlayerPrefs.SetInt("VIDEO_" + this.GetFreeKey + "_GetFree", 1);
        PlayerPrefs.Save();
    }
}
