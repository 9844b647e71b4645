/*
 * Drives one entry of a scrollable item list. It builds the entry from a template keyed by
 * dressKey and shows one status overlay per State with fades. It also turns touches on its Icon
 * sprite into either a click or a drag out of the list. Awake wires a DragObject on the icon to
 * OnIconTouchBegin, OnIconMoving, OnIconTouchEnd and OnIconGoback, and those handlers re-raise the
 * item's own events for an owner to handle. A drag moves the icon under mBoxsRoot and that root's
 * panel and swaps in drag sprites; OnIconGoback undoes this when the icon returns. Changing
 * CurState marks the object dirty, and OnDoRefresh redraws the overlays from the current state.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class ScrollItem : DirtyObject
{
    /// <summary>
    /// Which overlay the item shows. OnDoRefresh maps each value to one visible element, and Normal
    /// hides them all. OnIconMoving treats Locked, GetFree, LevelLimit and Costed as click-only.
    /// </summary>
    public enum State
    {
        Normal,         //普通状态
        Selected,       //选中状态
        New,            //新解锁    
        LevelLimit,     //等级限制
        Locked,         //未解锁 
        GetFree,        //购买和获取免费状态
        Costed,         //消耗显示
    }

    #region Members and Properties
    /// <summary>
    /// Filled by Generate right after the component is added, before Start runs. Start, OnDoRefresh
    /// and the touch handlers read it without null checks.
    /// </summary>
    public ScrollItemTemplate Template;

    //Current State
    protected State mCurState = State.Normal;

    //Grids
    protected Transform mBoxsRoot;

    //Elements
    protected UISprite mNew;
    protected UISprite mLock;
    protected UISprite mGetFree;
    public UISprite mIcon;
    protected UISprite mSelected;
    protected UISprite mLevelBox;
    protected UILabel mLevelLab;
    protected UISprite mCostBox;
    protected UILabel mCostLab;

    #region Touch Params
    protected Vector2 mLastTouchPos = Vector2.zero;
    /// <summary>
    /// While true, the CurState setter ignores writes, so the item keeps its current overlay until
    /// something clears the flag.
    /// </summary>
    public bool isLockState = false;
    /// <summary>
    /// Cleared on touch begin and set by OnIconMoving; OnIconTouchEnd treats a touch that never
    /// moved as a click.
    /// </summary>
    public bool mIsMoved = false;
    /// <summary>
    /// Keeps a non-draggable item from raising OnClick more than once per touch while the finger
    /// keeps moving.
    /// </summary>
    protected bool mIsClick;
    #endregion
    #region Icon拖拽到盒子后,盖在光源上方,需要记录原来的Z轴

    /// <summary>
    /// Icon depth captured in Awake before any drag. CloneIcon gives each copy this depth.
    /// </summary>
    protected int originDepth;

    #endregion
 

    public State CurState
    {
        get
        {
            return mCurState;
        } 
        set
        {
            // Equal values and a locked item leave the state alone, so Dirty() is called only on a
            // real change.
            if (mCurState != value && !isLockState)
            {
                mCurState = value;
                Dirty();
            }
        }
    }

    /// <summary>
    /// 免费获取时会有一个标记状态,当下次进入列表时检测KEY与当前key相吻合，则播放解锁动画
    /// </summary>
    public string GetFreeKey
    {
        get
        {
            // Built from the template key; for example, key Hat1 gives ScrollItem_GetFree_Hat1.
            // ScrollLayer compares it with the key reported after a free unlock.
            return "ScrollItem_GetFree_" + Template.key;
        }
    }

    private Vector2 mDragValue = Vector2.zero;
    /// <summary>
    /// Per-axis drag threshold copied from the layer's ItemDragValue. A nonzero x makes
    /// OnIconMoving measure along x, otherwise along y.
    /// </summary>
    public Vector2 MDragValue
    {
        get
        {
            return mDragValue;
        }
        set
        {
            mDragValue = value;
        }
    }

	#endregion

	#region General
	/// <summary>
	/// Instantiates the prefab under parent and attaches a fresh ScrollItem. Awake runs inside
	/// AddComponent on an active object and reads transform.parent.parent, so parent must itself
	/// have a parent. Template is assigned here, before Start reads it.
	/// </summary>
	public static ScrollItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos, Vector2 dragValue)
    {
        GameObject go = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        go.transform.localPosition = localPos;

        ScrollItem si = go.AddComponent<ScrollItem>();
        si.Template = ScrollItemTemplate.Tem(dressKey);
        si.MDragValue = dragValue;

        si.key = dressKey;

        return si;
    }

    /// <summary>
    /// Largest cross-axis travel, in NGUI units, that still lets a non-draggable item count as a
    /// click. ScrollLayer overwrites it for every item it builds.
    /// </summary>
    public float moveMinDistance = 25;
    public int index = -1;
    public string key = string.Empty;

    public delegate void EventNormal(ScrollItem item);
    public event EventNormal OnTouchBegin;
    public event EventNormal OnTouchEnd;
    public event EventNormal OnDragOut;
    public event EventNormal OnClick;

    public delegate void EventMoving(ScrollItem item, Vector3 collisionPos);
    public event EventMoving OnMoving;

    /// <summary>
    /// The bool result decides the icon's fate in OnIconTouchEnd: true tweens it back to scale 1
    /// and zero rotation, while false reparents it under the item.
    /// </summary>
    public delegate bool EventCollision(ScrollItem item, Vector3 collisionPos);
    public event EventCollision OnMoveEnd;

    public event EventNormal OnReturnBack;
    public event EventNormal OnDragOutAngleChange;
    public event EventNormal OnResetScale;

    private void Awake()
    {
        // The grandparent becomes the layer that dragged icons are moved into; ResetBoxsRoot can
        // replace it with the direct parent.
        mBoxsRoot = transform.parent.parent;

        mNew = WJUtils.FindComponent<UISprite>(gameObject, "New");
        mLock = WJUtils.FindComponent<UISprite>(gameObject, "Lock");
        mGetFree = WJUtils.FindComponent<UISprite>(gameObject, "GetFree");
        mIcon = WJUtils.FindComponent<UISprite>(gameObject, "Icon");
        mSelected = WJUtils.FindComponent<UISprite>(gameObject, "Selected");
        mLevelBox = WJUtils.FindComponent<UISprite>(gameObject, "Level");
        mLevelLab = WJUtils.FindComponent<UILabel>(gameObject, "LevelLab");
        mCostBox = WJUtils.FindComponent<UISprite>(gameObject, "Cost");
        mCostLab = WJUtils.FindComponent<UILabel>(gameObject, "CostLab");

        // A child named Split is moved up to the item's parent, so it no longer belongs to this
        // item's hierarchy.
        GameObject split = WJUtils.FindGameObjectByName(gameObject, "Split");
        if(split != null)
        {
            split.transform.parent = gameObject.transform.parent; 
        }
        // The Icon child must carry a DragObject; its callbacks feed the touch handlers below.
        var dragObj = mIcon.GetComponent<DragObject>();
        dragObj.IsSmoothMove = true;
        dragObj.OnTouchBegin += OnIconTouchBegin;
        dragObj.OnMoving += OnIconMoving;
        dragObj.OnTouchEnd += OnIconTouchEnd;
        dragObj.OnGoBack += OnIconGoback;
        dragObj.TouchIncreaseZorder = 0;
        originDepth = mIcon.depth;
    }

    private void Start()
    {
        // The icon sprite comes from the template, so Template has to be set before Start.
        mIcon.spriteName = Template.Icon;
        mIcon.MakePixelPerfect();

        // All overlays and labels start fully transparent, and later refreshes fade in only what
        // the state needs.
        mNew.alpha = 0; mLock.alpha = 0; mGetFree.alpha = 0; mSelected.alpha = 0; mLevelBox.alpha = 0; mLevelLab.alpha = 0; mCostBox.alpha = 0; mCostLab.alpha = 0;

        if(Template.IsPaintbrush)
        {
            mSelected.gameObject.SetActive(false);
        }
        // Forces one refresh even while CurState is still Normal, since the setter marks dirty
        // only on a change.
        IsDirty = true;
        // Raised once from Start, for listeners attached by then.
        if(OnResetScale != null)
        {
            OnResetScale(this);
        }
    }

    #endregion

    #region Icon Touch

    /// <summary>
    /// Kills any running fade on the element first, so a show right after a hide doesn't fight it.
    /// It then fades alpha to 1 over 0.3 s; an element already at 1 gets no tween. Tagging the
    /// tween with the element as its id lets DOKill find it.
    /// </summary>
    protected void ShowElement(UISprite element)
    {
        element.DOKill();
        if (element.alpha != 1)
        {
            DOTween.To(() =>
            {
                return element.alpha;
            }, alpha =>
            {
                element.alpha = alpha;
            }, 1, 0.3f).SetId(element);
        }
    }

    /// <summary>
    /// Mirror of ShowElement that fades alpha to 0 instead.
    /// </summary>
    protected void HideElement(UISprite element)
    {
        element.DOKill();
        if (element.alpha != 0)
        {
            DOTween.To(() =>
            {
                return element.alpha;
            }, alpha =>
            {
                element.alpha = alpha;
            }, 0, 0.3f).SetId(element);
        }
    }

    /// <summary>
    /// 动画刷新
    /// </summary>
    protected override void OnDoRefresh()
    {
        // Each case hides the overlays that don't belong to the state and fades in the one that
        // does. Labels aren't faded: LevelLimit and Costed set their label text and snap its alpha
        // to 1.
        switch (CurState)
        {
            case State.GetFree:
                HideElement(mNew); HideElement(mLock); HideElement(mSelected); HideElement(mLevelBox); HideElement(mCostBox);
                ShowElement(mGetFree);
                break;
            case State.LevelLimit:
                HideElement(mNew); HideElement(mLock); HideElement(mGetFree); HideElement(mSelected); HideElement(mCostBox);
                ShowElement(mLevelBox);
                // For example, a LevelCondition of 5 shows Lv.5.
                mLevelLab.text = "Lv." + Template.LevelCondition;
                mLevelLab.alpha = 1;
                break;
            case State.Locked:
                HideElement(mNew); HideElement(mGetFree); HideElement(mSelected); HideElement(mLevelBox); HideElement(mCostBox);
                ShowElement(mLock);
                break;
            case State.New:
                HideElement(mLock); HideElement(mGetFree); HideElement(mSelected); HideElement(mLevelBox); HideElement(mCostBox);
                ShowElement(mNew);
                Common.PlaySoundEffect(string.Empty);
                break;
            case State.Normal:
                HideElement(mNew); HideElement(mLock); HideElement(mGetFree); HideElement(mSelected); HideElement(mLevelBox); HideElement(mCostBox);
                break;
            case State.Selected:
                HideElement(mLevelBox); HideElement(mNew); HideElement(mLock); HideElement(mGetFree); HideElement(mCostBox);
                ShowElement(mSelected);
                break;
            case State.Costed:
                HideElement(mLevelBox); HideElement(mNew); HideElement(mLock); HideElement(mGetFree); HideElement(mSelected);
                ShowElement(mCostBox);
                mCostLab.text = Template.Costed.ToString();
                mCostLab.alpha = 1;
                break;
        }
    }

    #endregion

    #region Utils
    /// <summary>
    /// Moves the icon's Offset marker to the template's Offset vector and returns the world-space
    /// gap from that marker to the icon. With no marker or an empty Offset, the gap is zero.
    /// OnIconMoving adds this gap to the touch point, so the marker rather than the icon's centre
    /// ends up under the finger.
    /// </summary>
    protected Vector3 GetOffsetPos()
    {
        Vector3 offset = Vector3.zero;
        var offsetFlag = WJUtils.FindGameObjectByName(mIcon.gameObject, "Offset");
        if (offsetFlag != null && Template.Offset != string.Empty)
        {
            offsetFlag.transform.localPosition = WJUtils.ParseVector3String(Template.Offset);
            offset = mIcon.gameObject.transform.position - offsetFlag.transform.position;
        }
        return offset;
    }

    /// <summary>
    /// World point used for drop and move checks: the Collision marker after it is moved to the
    /// template's Collision vector. When the marker or the setting is missing, the icon's own
    /// position is used.
    /// </summary>
    protected Vector3 GetCollisionPos()
    {
        Vector3 pos = mIcon.gameObject.transform.position;
        var collisionFlag = WJUtils.FindGameObjectByName(mIcon.gameObject, "Collision");
        if (collisionFlag != null && Template.Collision != string.Empty)
        {
            collisionFlag.transform.localPosition = WJUtils.ParseVector3String(Template.Collision);
            pos = collisionFlag.transform.position;
        }
        return pos;
    }

    #endregion

    /// <summary>
    /// Resets the per-touch flags and records the start point that OnIconMoving measures from.
    /// CanDragMove starts false, so later moves decide between click and drag.
    /// </summary>
    protected bool OnIconTouchBegin(DragObject sender)
    {
        mIsMoved = false;
        mIsClick = false;
        mLastTouchPos = UICamera.currentTouch.pos;

        sender.CanDragMove = false;

        if(OnTouchBegin != null)
        {
            OnTouchBegin(this);
        }

        return false;
    }

    /// <summary>
    /// Measures total travel since touch begin along the main axis and across it, converting both
    /// from pixels to NGUI units.
    /// </summary>
    protected bool OnIconMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;
        float ngui2pixelValue = 0;
        float suportValue = 0f;
        float verticalValue = 0f;

        if (MDragValue.x != 0)
        {
            ngui2pixelValue = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);
            suportValue = MDragValue.x;
            verticalValue = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
        }
        else
        {
            ngui2pixelValue = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);
            suportValue = MDragValue.y;
            verticalValue = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
        }


        // Non-draggable items can only click. When cross travel stays under moveMinDistance and
        // GameUtils.CompareAbs(main travel, threshold) holds, the icon drops focus, resets its
        // scale and raises OnClick once.
        if (!Template.CanDrag)
        {
            if (verticalValue < moveMinDistance && GameUtils.CompareAbs(ngui2pixelValue, suportValue))
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;
                if (!mIsClick && OnClick != null)
                {
                    OnClick(this);
                }
                mIsClick = true;
            }
        }
        else if (!sender.CanDragMove && GameUtils.CompareAbs(ngui2pixelValue, suportValue))
        {
            //注意策划需求，普通状态下也可以执行拖拽样式和动画
            if (mCurState == State.Locked || mCurState == State.GetFree || mCurState == State.LevelLimit || mCurState == State.Costed)
            {
                // Items in these four states cannot leave the list; crossing the threshold raises
                // OnClick instead.
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;
                if (OnClick != null)
                {
                    OnClick(this);
                }
            }
            else
            {
                // Normal, New and Selected items leave the list from here.
                if (OnDragOutAngleChange != null)
                {
                    OnDragOutAngleChange(this);
                }

                Vector3 offset = GetOffsetPos();

                // Reparenting to the boxes root lifts the icon out of the scrolling list. Setting
                // CanDragMove to true makes later moves skip this branch and report positions
                // instead.
                sender.transform.parent = mBoxsRoot;
                sender.CanDragMove = true;

                // The list's UIDragScrollView is disabled and the scroll view released, so the
                // list doesn't scroll along with the drag; OnIconTouchEnd re-enables it.
                if (sender.GetComponent<UIDragScrollView>())
                {
                    sender.GetComponent<UIDragScrollView>().enabled = false;
                    sender.GetComponent<UIDragScrollView>().scrollView.Press(false);
                }
                // The touch point is taken into world space, shifted by the Offset gap, flattened
                // to z 0 and converted into the boxes root's local space.
                Vector3 p2 = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                p2 = p2 + offset;
                p2.z = 0;
                Vector3 pos = mBoxsRoot.worldToLocalMatrix.MultiplyPoint(p2);
                sender.SetRealPos(pos);

                if (Template.IconDrag != string.Empty && Template.IconDrag != mIcon.spriteName)
                {
                    mIcon.spriteName = Template.IconDrag;
                    mIcon.MakePixelPerfect();
                }

                // CollisionIcon is split on '|' into a sprite name and a local-position vector
                // string, so both parts must be present. The child is created once at depth 9.
                // Later, if its sprite name differs from the template Icon plus _1, it is
                // reconfigured; otherwise it is only reactivated.
                if (Template.CollisionIcon != string.Empty)
                {
                    GameObject collisionIcon = WJUtils.FindGameObjectByName(mIcon.gameObject, "collisionIcon");
                    if (collisionIcon == null)
                    {
                        UISprite sp = NGUITools.AddChild<UISprite>(mIcon.gameObject);
                        sp.depth = 9;
                        sp.name = "collisionIcon";

                        string[] bgIcon = Template.CollisionIcon.Split('|');
                        sp.atlas = mIcon.atlas;
                        sp.spriteName = bgIcon[0];
                        sp.transform.localPosition = WJUtils.ParseVector3String(bgIcon[1]);
                        sp.MakePixelPerfect();
                    }
                    else if (collisionIcon.GetComponent<UISprite>().spriteName != Template.Icon + "_1")
                    {
                        UISprite sp = collisionIcon.GetComponent<UISprite>();
                        sp.depth = 9;
                        sp.name = "collisionIcon";
                        string[] bgIcon = Template.CollisionIcon.Split('|');
                        sp.atlas = mIcon.atlas;
                        Debug.Log("<color=green>拖拽图标的替换的背景图   ================   </color>" + bgIcon[0]);
                        sp.spriteName = bgIcon[0];
                        sp.transform.localPosition = WJUtils.ParseVector3String(bgIcon[1]);
                        sp.MakePixelPerfect();
                        collisionIcon.SetActive(true);
                    }
                    else
                    {
                        collisionIcon.SetActive(true);
                    }
                }

                // Same pattern for designIcon at depth 3: created on the first drag, reactivated
                // afterwards, and hidden by OnIconGoback.
                if (Template.DesignIcon != string.Empty)
                {
                    GameObject designIcon = WJUtils.FindGameObjectByName(mIcon.gameObject, "designIcon");
                    if (designIcon == null)
                    {
                        UISprite sp = NGUITools.AddChild<UISprite>(mIcon.gameObject);
                        sp.depth = 3;
                        sp.name = "designIcon";

                        string[] dIcon = Template.DesignIcon.Split('|');
                        sp.atlas = mIcon.atlas;
                        sp.spriteName = dIcon[0];
                        sp.transform.localPosition = WJUtils.ParseVector3String(dIcon[1]);
                        sp.MakePixelPerfect();
                    }
                    else
                    {
                        designIcon.SetActive(true);
                    }
                }

                // The icon's widget moves from its list panel to the boxes root's UIPanel, which
                // must exist; OnIconGoback moves it back.
                mIcon.panel.RemoveWidget(mIcon);
                mIcon.panel = mBoxsRoot.GetComponent<UIPanel>();
                mIcon.panel.AddWidget(mIcon);

                if (OnDragOut != null)
                {
                    OnDragOut(this);
                }
            }
            // True is returned only on the move that starts a drag-out or a blocked-state click.
            return true;
        }

        // Once dragging, every move reports the collision point to OnMoving listeners.
        if (sender.CanDragMove && Template.CanDrag && OnMoving != null)
        {
            Vector3 pos = GetCollisionPos();
            OnMoving(this, pos);
        }
        return false;
    }

    /// <summary>
    /// Raises OnTouchEnd and then settles the gesture. An unmoved touch counts as a click. A moved
    /// touch that began a drag restores the list's scrolling and lets OnMoveEnd judge the drop. The
    /// return value is OnMoveEnd's verdict, or false when nothing judged it.
    /// </summary>
    protected bool OnIconTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null)
        {
            OnTouchEnd(this);
        }

        if (!mIsMoved)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
        else if (sender.CanDragMove)
        {
            // The collider stays off until OnIconGoback re-enables it.
            sender.GetComponent<Collider>().enabled = false;
            sender.CanDragMove = false;
            if (sender.GetComponent<UIDragScrollView>())
            {
                sender.GetComponent<UIDragScrollView>().enabled = true;
            }

            if (OnMoveEnd != null)
            {
                bool ret = OnMoveEnd(this, GetCollisionPos());
                if (!ret)
                {
                    sender.transform.parent = transform;
                }
                else
                {
                    // Running HOTween tweens on the transform are completed first when smooth
                    // moving is off, and killed in every case before the DOTween scale and
                    // rotation start.
                    if (!sender.IsSmoothMove)
                    {
                        HOTween.Complete(sender.gameObject.transform);
                    }

                    HOTween.Kill(sender.gameObject.transform);
                    sender.GetComponent<Collider>().enabled = false;

                    sender.transform.DOScale(1, 0.3f);
                    sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);

                    if (OnReturnBack != null)
                    {
                        OnReturnBack(this);
                    }
                }
                return ret;
            }
        }
        return false;
    }

    /// <summary>
    /// Undoes a drag-out. It re-enables the collider and moves the icon's widget back to the item
    /// parent's UIPanel. It then restores the normal sprite for draggable items, hides the extra
    /// children and raises OnReturnBack.
    /// </summary>
    protected bool OnIconGoback(DragObject sender)
    {
        sender.GetComponent<Collider>().enabled = true;
        // The panel can be unset here, so the widget is removed only when one is attached.
        if (mIcon.panel != null)
        {
            mIcon.panel.RemoveWidget(mIcon);
        }
        mIcon.panel = transform.parent.GetComponent<UIPanel>();
        mIcon.panel.AddWidget(mIcon);

        if (Template.CanDrag && Template.Icon != mIcon.spriteName)
        {
            mIcon.spriteName = Template.Icon;
            mIcon.MakePixelPerfect();
        }

        if (Template.CollisionIcon != string.Empty)
        {
            GameObject icon = WJUtils.FindGameObjectByName(mIcon.gameObject, "collisionIcon");
            if (icon != null)
            {
                icon.SetActive(false);
            }
        }

        if (Template.DesignIcon != string.Empty)
        {
            GameObject icon = WJUtils.FindGameObjectByName(mIcon.gameObject, "designIcon");
            if (icon != null)
            {
                icon.SetActive(false);
            }
        }

        if (OnReturnBack != null)
        {
            OnReturnBack(this);
        }
        return false;
    }

    /// <summary>
    /// Copies the icon under this item at its original depth. With createEvent, the copy takes
    /// over: it gets the drag-scroll link, a new DragObject wired to the same handlers with touch
    /// effects zeroed, and a place on the list panel. It then pops in from scale 0 to 1 over 0.3 s,
    /// and mIcon points at it, so later touches act on the copy.
    /// </summary>
    public UISprite CloneIcon(bool createEvent = false)
    {
        UISprite newIcon = GameUtils.CloneSprite(mIcon, gameObject, true, true);
        newIcon.depth = originDepth;
        if (createEvent)
        {
            if (mIcon.GetComponent<UIDragScrollView>())
            {
                UIDragScrollView drag =  newIcon.gameObject.AddComponent<UIDragScrollView>();
                drag.scrollView =  mIcon.GetComponent<UIDragScrollView>().scrollView;
                // The old icon loses its UIDragScrollView only after the copy receives one bound
                // to the same scroll view.
                if ((drag = mIcon.GetComponent<UIDragScrollView>()))
                {
					Destroy(drag);
				}
            }

            var dragObj = newIcon.gameObject.AddComponent<DragObject>();
            dragObj.IsSmoothMove = true;
            dragObj.TouchEffectRotationBy = Vector3.zero;
            dragObj.TouchEffectPositionBy = Vector3.zero;
            dragObj.OnTouchBegin += OnIconTouchBegin;
            dragObj.OnMoving += OnIconMoving;
            dragObj.OnTouchEnd += OnIconTouchEnd;
            dragObj.OnGoBack += OnIconGoback;
            dragObj.TouchIncreaseZorder = 0;
            dragObj.CanDragMove = false;

            newIcon.panel = transform.parent.GetComponent<UIPanel>();
            newIcon.panel.AddWidget(newIcon);


            newIcon.transform.localScale = new Vector3(0, 0, 1);

            Tween ie = newIcon.transform.DOScale(1, 0.3f);
            mIcon = newIcon;
        }
        return newIcon;
    }

    /// <summary>
    /// Makes the item's direct parent the drag layer in place of the grandparent chosen in Awake.
    /// </summary>
    public void ResetBoxsRoot()
    {
        mBoxsRoot = transform.parent;
    }

    /// <summary>
    /// Returns the given 2D value as a Vector3 with z 0, changing nothing else.
    /// </summary>
    public Vector3 ResetIconScale(Vector2 scale)
    {
        Vector3 pos = scale;
        return pos;
    }
}
