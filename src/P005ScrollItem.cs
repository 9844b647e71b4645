/*
 * Presents one entry of a scrolling list whose icon can be dragged out. Generate instantiates the
 * prefab and attaches the component with a ScrollItemTemplate looked up by key, and the caller
 * then sets CurState. Each state change marks the item dirty, and OnDoRefresh fades the matching
 * overlay sprites and labels in or out. Icon touches arrive through its DragObject: a drag along
 * the configured axis either counts as a click or detaches the icon onto mBoxsRoot, later moves
 * report a collision point, and release asks OnMoveEnd whether it landed. OnIconGoback puts the
 * icon back in the list and restores its look.
 */
using UnityEngine;
using DG.Tweening;

public class P005ScrollItem : DirtyObject
{
    /// <summary>
    /// EventMoving and EventCollision carry the collision point in world space. An EventCollision
    /// handler returns whether the drop landed.
    /// </summary>
    public delegate void EventMoving(P005ScrollItem item, Vector3 collisionPos);
    public delegate bool EventCollision(P005ScrollItem item, Vector3 collisionPos);
    public delegate void EventNormal(P005ScrollItem item);

    public event EventNormal OnTouchBegin;
    public event EventNormal OnTouchEnd;
    public event EventNormal OnDragOut;
    public event EventNormal OnClick;
    public event EventMoving OnMoving;
    public event EventCollision OnMoveEnd;
    public event EventNormal OnReturnBack;
    public event EventNormal OnDragOutAngleChange;
    public event EventNormal OnResetScale;

    /// <summary>
    /// Locked, GetFree, LevelLimit and Costed keep the icon in the list: dragging it in these
    /// states is reported as a click.
    /// </summary>
    public enum State { Normal = 0, Selected = 1, New = 2, LevelLimit = 3, Locked = 4, GetFree = 5, Costed = 6 }

    public ScrollItemTemplate Template;
    protected State mCurState = State.Normal;
    public Transform mBoxsRoot;

    //----UI元素----//
    protected UISprite mNew;
    protected UISprite mLock;
    protected UISprite mGetFree;
    public UISprite mIcon;
    protected UISprite mProp;
    protected UISprite mSelected;
    protected UISprite mLevelBox;
    protected UILabel mLevelLab;
    protected UISprite mCostBox;
    protected UILabel mCostLab;

    //----控件组件----//
    public bool isLockState = false;            //如果为true 则无法设置状态
    /// <summary>
    /// Set by any move and read on release to tell a tap from a drag.
    /// </summary>
    public bool mIsMoved = false;
    /// <summary>
    /// Keeps OnClick from firing more than once per touch when a non-draggable item is swiped.
    /// </summary>
    protected bool mIsClick = false;
    /// <summary>
    /// Holds the screen-pixel position where the touch began. Drag distances are measured from it,
    /// so they cover the whole gesture rather than a single frame.
    /// </summary>
    protected Vector2 mLastTouchPos = Vector2.zero; //上次点击的位置
    private Vector2 mDragValue = Vector2.zero;
    protected int originDepth = 0;   //记录表情图片的初始层级

    //----内部数值----//
    public int index = -1;
    public string key = string.Empty;
    /// <summary>
    /// The largest cross-axis distance, in NGUI units, that a swipe on a non-draggable item may
    /// drift and still count as a click.
    /// </summary>
    public float moveMinDistance = 25f;
    protected Vector2 mIconOriginSize = Vector2.zero;    //记录表情图片的初始大小

    /// <summary>
    /// 根据模板创建
    /// 必须设置CurState的初值
    /// </summary>
    public static P005ScrollItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos, Vector2 dragValue)
    {
        // AddComponent runs Awake before Template, the drag axis and the key are assigned here.
        // Awake does not read Template; Start does, and Start runs later.
        GameObject newSender = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        newSender.transform.localPosition = localPos;

        P005ScrollItem item = newSender.AddComponent<P005ScrollItem>();
        item.Template = ScrollItemTemplate.Tem(dressKey);
        item.MDragValue = dragValue;
        item.key = dressKey;
        return item;
    }
    /// <summary>
    /// Setting the same state, or any state while isLockState is true, changes nothing. Otherwise
    /// the value is stored and the item is marked dirty so OnDoRefresh can redraw it.
    /// </summary>
    public State CurState
    {
        set
        {
            if (mCurState != value)
            {
                if (!isLockState)
                {
                    mCurState = value;
                    Dirty();
                }
            }
        }
        get
        {
            return mCurState;
        }
    }
    /// <summary>
    /// For a template keyed hat1 this gives ScrollItem_GetFree_hat1.
    /// </summary>
    public string GetFreeKey
    {
        get { return "ScrollItem_GetFree_" + Template.key; }
    }

    //ScrollItem只可横或纵滑动 因此应该给出对应方向的Value 
    public Vector2 MDragValue
    {
        // OnIconMoving uses the x axis whenever x is non-zero and the y axis otherwise. So (40, 0)
        // selects horizontal drags, and 40 is the value passed to GameUtils.CompareAbs.
        get { return mDragValue; }
        set { mDragValue = value; }
    }
    //---------------------------------------------
    #region MonoCtrl
    //---------------------------------------------
    void Awake()
    {
        // Dragged-out icons are reparented to this root, which is the item's grandparent by
        // default. ResetBoxsRoot switches it to the direct parent.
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

        // The prop sprite is optional. When it is absent, mProp stays null and Start skips it.
        if (WJUtils.FindGameObjectByName(mIcon.gameObject, "prop") != null)
            mProp = WJUtils.FindGameObjectByName(mIcon.gameObject, "prop").GetComponent<UISprite>();

        GameObject splitObj = WJUtils.FindGameObjectByName(gameObject, "Split");
        if (splitObj != null)
            splitObj.transform.parent = gameObject.transform.parent;

        // The Icon child must carry a DragObject. Its events are routed to the handlers below, and
        // the icon's starting depth is kept for clones.
        DragObject drag = mIcon.GetComponent<DragObject>();
        drag.IsSmoothMove = true;
        drag.OnTouchBegin += OnIconTouchBegin;
        drag.OnMoving += OnIconMoving;
        drag.OnTouchEnd += OnIconTouchEnd;
        drag.OnGoBack += OnIconGoback;
        drag.TouchIncreaseZorder = 0;
        originDepth = mIcon.depth;
    }

    void Start()
    {
        mIcon.spriteName = Template.Icon;
        // The size recorded here is what OnIconGoback restores after a drag sprite has changed it.
        mIconOriginSize = mIcon.localSize;
        if (mProp != null)
        {
            Debug.Log("Template.PropIcon   ====== " + Template.PropIcon);
            mProp.spriteName = Template.PropIcon;
        }

        // Every overlay starts transparent and IsDirty is set, so the refresh for the initial
        // state fades its overlay in from zero.
        mNew.alpha = 0;
        mLock.alpha = 0;
        mGetFree.alpha = 0;
        mSelected.alpha = 0;
        mLevelBox.alpha = 0;
        mCostBox.alpha = 0;

        mLevelLab.alpha = 0;
        mCostLab.alpha = 0;

        // Paintbrush templates never show the Selected frame. The object is deactivated, though
        // fades still target it.
        if (Template.IsPaintbrush) mSelected.gameObject.SetActive(false);

        IsDirty = true;

        if (OnResetScale != null) OnResetScale(this);
    }

    /// <summary>
    /// Each fade is tagged with its element as the tween id. Killing by that id stops any show or
    /// hide still running before a new one starts, and an element already at the target alpha gets
    /// no tween. HideElement and FadeLabel follow the same pattern.
    /// </summary>
    protected void ShowElement(UISprite element)
    {
        DOTween.Kill(element);

        if (element.alpha != 1f)
        {
            DOTween.To(() => element.alpha, alpha => element.alpha = alpha, 1, 0.3f).SetId(element);
        }
    }
    protected void HideElement(UISprite element)
    {
        DOTween.Kill(element);
        if (element.alpha != 0)
        {
            DOTween.To(() => element.alpha, alpha => element.alpha = alpha, 0, 0.3f).SetId(element);
        }
    }

    private void FadeLabel(UILabel label, float to)
    {
        DOTween.Kill(label);
        if (label.alpha != to)
        {
            DOTween.To(() => label.alpha, alpha => label.alpha = alpha, to, 0.3f).SetId(label);
        }
    }

    /// <summary>
    /// Each label fades in only in its own state. Each case hides the other overlays and shows at
    /// most one, and Normal shows none. LevelLimit writes the level, so a LevelCondition of 5
    /// displays Lv.5, and Costed writes the cost.
    /// </summary>
    protected override void OnDoRefresh()
    {
        FadeLabel(mLevelLab, CurState == State.LevelLimit ? 1f : 0f);
        FadeLabel(mCostLab, CurState == State.Costed ? 1f : 0f);
        switch (CurState)
        {
            case State.GetFree:
                HideElement(mNew);
                HideElement(mLock);
                HideElement(mSelected);
                HideElement(mLevelBox);
                HideElement(mCostBox);
                ShowElement(mGetFree);
                break;
            case State.LevelLimit:
                HideElement(mNew);
                HideElement(mLock);
                HideElement(mGetFree);
                HideElement(mSelected);
                HideElement(mCostBox);
                ShowElement(mLevelBox);
                mLevelLab.text = "Lv." + Template.LevelCondition;
                break;
            case State.Locked:
                HideElement(mNew);
                HideElement(mGetFree);
                HideElement(mSelected);
                HideElement(mLevelBox);
                HideElement(mCostBox);
                ShowElement(mLock);
                break;
            case State.New:
                HideElement(mLock);
                HideElement(mGetFree);
                HideElement(mSelected);
                HideElement(mLevelBox);
                HideElement(mCostBox);
                ShowElement(mNew);
                Common.PlaySoundEffect("");
                break;
            case State.Normal:
                HideElement(mNew);
                HideElement(mLock);
                HideElement(mGetFree);
                HideElement(mSelected);
                HideElement(mLevelBox);
                HideElement(mCostBox);
                break;
            case State.Selected:
                HideElement(mLevelBox);
                HideElement(mNew);
                HideElement(mLock);
                HideElement(mGetFree);
                HideElement(mCostBox);
                ShowElement(mSelected);
                break;
            case State.Costed:
                HideElement(mLevelBox);
                HideElement(mNew);
                HideElement(mLock);
                HideElement(mGetFree);
                HideElement(mSelected);
                ShowElement(mCostBox);
                mCostLab.text = Template.Costed.ToString();
                break;
        }
    }
    /// <summary>
    /// Moves the Offset child to the template's local position, then returns the world vector from
    /// that child to the icon. It returns zero when there is no Offset child or the template offset
    /// is empty. OnIconMoving adds this vector to the touch point, so the finger holds the icon at
    /// that point.
    /// </summary>
    protected Vector3 GetOffsetPos()
    {
        Vector3 offsetPos = Vector3.zero;
        GameObject offsetObj = WJUtils.FindGameObjectByName(mIcon.gameObject, "Offset");
        if (offsetObj != null && Template.Offset != string.Empty)
        {
            offsetObj.transform.localPosition = WJUtils.ParseVector3String(Template.Offset);
            offsetPos = mIcon.gameObject.transform.position - offsetObj.transform.position;
        }
        return offsetPos;
    }

    /// <summary>
    /// Starts from the icon's own world position and switches to the Collision child's position,
    /// placed at the template's local offset, when both exist.
    /// </summary>
    protected Vector3 GetCollisionPos()
    {
        Vector3 collisionPos = mIcon.gameObject.transform.position;
        GameObject collisionObj = WJUtils.FindGameObjectByName(mIcon.gameObject, "Collision");
        if (collisionObj != null && Template.Collision != string.Empty)
        {
            collisionObj.transform.localPosition = WJUtils.ParseVector3String(Template.Collision);
            collisionPos = collisionObj.transform.position;
        }
        return collisionPos;
    }

    /// <summary>
    /// CanDragMove is cleared so the icon does not follow the finger until OnIconMoving decides the
    /// gesture is a drag out.
    /// </summary>
    protected bool OnIconTouchBegin(DragObject sender)
    {
        mIsMoved = false;
        mIsClick = false;
        mLastTouchPos = UICamera.currentTouch.pos;
        sender.CanDragMove = false;
        if (OnTouchBegin != null) OnTouchBegin(this);
        return false;
    }

    protected bool OnIconMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;

        //----计算移动的方向----//
        float dragDistance = 0;
        float dragValue = 0;
        float otherDistance = 0;

        // The axis chosen by MDragValue gives the drag distance, and the other axis gives the
        // sideways drift. With MDragValue (40, 0) and a touch 50 pixels right and 10 down,
        // dragDistance is Pixel2Ngui(50) and otherDistance is Pixel2Ngui(10).
        if (mDragValue.x != 0)
        {
            dragDistance = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);
            dragValue = MDragValue.x;
            otherDistance = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
        }
        else
        {
            dragDistance = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);
            dragValue = MDragValue.y;
            otherDistance = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
        }
        // When the template cannot be dragged, a mostly straight swipe becomes a single click. The
        // drag focus is dropped and the icon's start scale is restored.
        if (!Template.CanDrag)
        {
            if (otherDistance < moveMinDistance && GameUtils.CompareAbs(dragDistance, dragValue))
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
        else if (!sender.CanDragMove && GameUtils.CompareAbs(dragDistance, dragValue))
        {
            // This runs only before the icon has been detached. Once CanDragMove is set, later
            // moves go to the OnMoving branch instead.
            if (mCurState == State.Locked || mCurState == State.GetFree || mCurState == State.LevelLimit || mCurState == State.Costed)
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;
                if (OnClick != null) OnClick(this);
            }
            else
            {
                if (OnDragOutAngleChange != null)
                    OnDragOutAngleChange(this);

                Vector3 offsetPos = GetOffsetPos();

                // Reparenting to mBoxsRoot and enabling CanDragMove detaches the icon. Turning off
                // its UIDragScrollView and releasing the scroll view's press stops the list from
                // scrolling with the same finger.
                sender.gameObject.transform.parent = mBoxsRoot;
                sender.CanDragMove = true;

                if (sender.GetComponent<UIDragScrollView>())
                {
                    sender.GetComponent<UIDragScrollView>().enabled = false;
                    sender.GetComponent<UIDragScrollView>().scrollView.Press(false);
                }

                // The touch is turned into a world point by the UI camera, shifted by the offset,
                // and flattened to z 0. It is then expressed in mBoxsRoot's local space for
                // SetRealPos.
                Vector3 center = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                center  += offsetPos;
                center.z = 0;
                center = mBoxsRoot.worldToLocalMatrix.MultiplyPoint(center);

                //定位表情的居中位置
                sender.SetRealPos(center);

                // A template may swap in a drag sprite at its native size. OnIconGoback restores
                // the list sprite and the recorded size.
                if (Template.IconDrag != string.Empty)
                {
                    mIcon.spriteName = Template.IconDrag;
                    mIcon.MakePixelPerfect();
                }

                GameObject collisionIconObj = WJUtils.FindGameObjectByName(mIcon.gameObject, "CollisionIcon");
                if (Template.CollisionIcon != string.Empty && collisionIconObj != null)
                {
                    if (Template.CollisionIcon != null)
                        collisionIconObj.GetComponent<UISprite>().spriteName = Template.CollisionIcon;
                    collisionIconObj.SetActive(true);
                }

                GameObject designIconObj = WJUtils.FindGameObjectByName(mIcon.gameObject, "DesignIcon");
                if (Template.DesignIcon != string.Empty && designIconObj != null)
                {
                    if (Template.DesignIcon != string.Empty)
                        designIconObj.GetComponent<UISprite>().spriteName = Template.DesignIcon;
                    designIconObj.SetActive(true);
                }

                // The widget moves from the list's panel to the UIPanel on mBoxsRoot, which must
                // exist, so that panel draws it while it is dragged.
                mIcon.panel.RemoveWidget(mIcon);
                mIcon.panel = mBoxsRoot.GetComponent<UIPanel>();
                mIcon.panel.AddWidget(mIcon);

                if (OnDragOut != null) OnDragOut(this);
            }
            return true;
        }
        else if (sender.CanDragMove && Template.CanDrag)
        {
            if (OnMoving != null)
            {
                Vector3 collisionPos = GetCollisionPos();
                OnMoving(this, collisionPos);
            }
        }
        return false;
    }
    /// <summary>
    /// OnTouchEnd is raised first on every release. An unmoved touch then counts as a click, and a
    /// moved one matters only if the icon was detached.
    /// </summary>
    protected bool OnIconTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null) OnTouchEnd(this);
        if (!mIsMoved)
        {
            if (OnClick != null) OnClick(this);
        }
        else if (sender.CanDragMove)
        {
            // The collider stays off from here until OnIconGoback turns it back on. Scrolling is
            // handed back to the list.
            sender.GetComponent<Collider>().enabled = false;
            sender.CanDragMove = false;
            if (sender.GetComponent<UIDragScrollView>())
                sender.GetComponent<UIDragScrollView>().enabled = true;

            // Without an OnMoveEnd listener nothing more happens and false is returned. A reported
            // miss puts the icon back under this item. A reported landing ends the icon's HOTween
            // tweens, eases it to scale 1 and zero rotation over 0.3, and then raises
            // OnReturnBack.
            if (OnMoveEnd != null)
            {
                bool collided = OnMoveEnd(this, GetCollisionPos());

                if (!collided)
                {
                    sender.gameObject.transform.parent = transform;
                }
                else
                {
                    // Without smooth movement, running tweens are completed first so their end
                    // values apply before they are killed.
                    if (!sender.IsSmoothMove)
                    {
                        Holoville.HOTween.HOTween.Complete(sender.gameObject.transform);
                    }
                    Holoville.HOTween.HOTween.Kill(sender.gameObject.transform);
                    sender.GetComponent<Collider>().enabled = false;
                    sender.transform.DOScale(1, 0.3f);
                    sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);
                    if (OnReturnBack != null)
                        OnReturnBack(this);
                }

                return collided;
            }
        }
        return false;
    }

    /// <summary>
    /// Undoes a drag out. It turns the collider back on and moves the widget back to the panel on
    /// the item's parent. For draggable templates it restores the list sprite and size. Then it
    /// hides the helper icons and raises OnReturnBack.
    /// </summary>
    protected bool OnIconGoback(DragObject sender)
    {
        sender.GetComponent<Collider>().enabled = true;

        if (mIcon.panel != null)
        {
            mIcon.panel.RemoveWidget(mIcon);
        }

        mIcon.panel = transform.parent.GetComponent<UIPanel>();
        mIcon.panel.AddWidget(mIcon);

        if (Template.CanDrag)
        {
            mIcon.spriteName = Template.Icon;
            mIcon.width = (int)mIconOriginSize.x;
            mIcon.height = (int)mIconOriginSize.y;
        }

        GameObject collisionIconObj = WJUtils.FindGameObjectByName(mIcon.gameObject, "CollisionIcon");
        if (collisionIconObj != null)
            collisionIconObj.SetActive(false);

        GameObject designIconObj = WJUtils.FindGameObjectByName(mIcon.gameObject, "DesignIcon");
        if (designIconObj != null)
            designIconObj.SetActive(false);

        if (OnReturnBack != null) OnReturnBack(this);

        return false;
    }

    /// <summary>
    /// Copies the icon under this item at its original depth. With createEvnt the copy takes over.
    /// It gets a UIDragScrollView on the same scroll view, and the original's is destroyed. It also
    /// gets a DragObject wired to the same handlers with no touch position or rotation effect,
    /// joins the parent's panel, grows from zero to full scale over 0.3, and replaces mIcon, so
    /// later handlers act on it.
    /// </summary>
    protected UISprite CloneIcon(bool createEvnt = false)
    {
        UISprite newIcon = GameUtils.CloneSprite(mIcon, gameObject, true, true);
        newIcon.depth = originDepth;
        if (createEvnt)
        {
            if (mIcon.GetComponent<UIDragScrollView>())
            {
                UIDragScrollView uiScrollView = newIcon.gameObject.AddComponent<UIDragScrollView>();
                uiScrollView.scrollView = mIcon.GetComponent<UIDragScrollView>().scrollView;
                if ((uiScrollView = mIcon.GetComponent<UIDragScrollView>()))
                    Destroy(uiScrollView);
            }

            DragObject drag = newIcon.gameObject.AddComponent<DragObject>();
            drag.IsSmoothMove = true;
            drag.TouchEffectRotationBy = Vector3.zero;
            drag.TouchEffectPositionBy = Vector3.zero;

            drag.OnTouchBegin += OnIconTouchBegin;
            drag.OnMoving += OnIconMoving;
            drag.OnTouchEnd += OnIconTouchEnd;
            drag.OnGoBack += OnIconGoback;
            drag.TouchIncreaseZorder = 0;
            drag.CanDragMove = false;

            newIcon.panel = transform.parent.GetComponent<UIPanel>();
            newIcon.panel.AddWidget(newIcon);
            newIcon.transform.localScale = new Vector3(0, 0, 1);
            var Tween = newIcon.transform.DOScale(1, 0.3f);

            //盖住原来的ICON
            mIcon = newIcon;
        }
        return newIcon;
    }
    /// <summary>
    /// Makes the item's direct parent, rather than its grandparent, the root that dragged-out icons
    /// move to.
    /// </summary>
    public void ResetBoxsRoot()
    {
        mBoxsRoot = transform.parent;
    }
    #endregion
}
