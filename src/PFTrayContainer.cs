/// <summary>
/// Describe: 托盘格子容器，一组组按钮对象，按照模版数据进行控制。
/// </summary>
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A tray slot that wraps one draggable icon found under ControlRoot. Start attaches a DragObject
/// to the icon and routes its touch begin, moving, touch end and go-back callbacks into the
/// handlers below. The handlers turn them into this container's own events: click, drag-out,
/// moving, move-end and return-back. The ScrollItemTemplate loaded from key decides whether the
/// icon can leave the tray, and which sprites and marker offsets apply while it does.
/// </summary>
public class PFTrayContainer : MonoBehaviour
{
    /// <summary>
    /// Reset to false at touch begin and set on every moving callback; touch end treats a touch
    /// that never moved as a click.
    /// </summary>
    public bool mIsMoved = false;

    /// <summary>
    /// Ensures the non-draggable branch of OnIconMoving raises OnClick only once per touch, even
    /// though moving callbacks keep arriving.
    /// </summary>
    protected bool mIsClick = false;

    /// <summary>
    /// UI控制区域父节点
    /// </summary>
    protected GameObject mControlRoot = null;
    /// <summary>
    /// UI背景父节点，主要是声音按钮等特殊处理，不受隐藏Control影响
    /// </summary>
    [HideInInspector]
    public GameObject mBgRoot = null;

    /// <summary>
    /// Screen-pixel touch position captured only at touch begin, so every offset in OnIconMoving is
    /// measured from where the finger first landed, not from the previous frame.
    /// </summary>
    protected Vector2 mLastTouchPos = Vector2.zero;

    public delegate void EventNormal(PFTrayContainer item);
    public delegate bool EventCollision(PFTrayContainer item, Vector3 collisionPos);
    public delegate void EventMoving(PFTrayContainer item, Vector3 collisionPos);
    public event EventNormal OnTouchBegin;
    public event EventNormal OnTouchEnd;
    public event EventNormal OnDragOut;// 对象拖出托盘
    public event EventNormal OnClick;
    public event EventMoving OnMoving;
    public event EventCollision OnMoveEnd;
    public event EventNormal OnReturnBack;
    /// <summary>
    /// A non-zero x selects horizontal drag-out and uses x as the threshold; otherwise the vertical
    /// axis and y are used. With the default (-10, 0) the axis is horizontal and -10 is passed with
    /// the signed x offset to GameUtils.CompareAbs.
    /// </summary>
    private Vector2 mDragValue = new Vector2(-10, 0);
    public Vector2 MDragValue { get { return mDragValue; } set { mDragValue = value; } }

    /// <summary>
    /// Largest sideways drift, in NGUI units, still accepted as a click (non-draggable) or a
    /// drag-out, where the limit is this value plus 5.
    /// </summary>
    public float moveMinDistance = 25;

    public bool mIsFinish = false;
    public int index = -1;
    /// <summary>
    /// Read once at the end of Start to load the template, so it must be assigned before Start
    /// runs.
    /// </summary>
    public string key = string.Empty;

    // 模板对象
    protected ScrollItemTemplate Template = new ScrollItemTemplate();
    // 手指对象
    public GameObject mTargetFingerPosObj = null;
    [HideInInspector]
    public GameObject mFingerTip = null;
    /// <summary>
    /// World position the hint finger is snapped back to after each pass; captured in Start and
    /// again whenever the hint is enabled.
    /// </summary>
    private Vector3 mFingerOriginPos = Vector3.zero;
    private KeepSideWidget mSideWidget = null;

    /// <summary>
    /// 正在拖动的主题，由整个UI图标同步过来。
    /// </summary>
    [HideInInspector]
    public UISprite mIcon = null;
    /// <summary>
    /// Icon size at Start, restored on go-back because MakePixelPerfect on the drag sprite resizes
    /// the icon; a zero size skips the restore.
    /// </summary>
    protected Vector2 iconSize = Vector2.zero;
    [HideInInspector]
    /// <summary>
    /// 图标阴影
    /// </summary>
    public GameObject mShadow = null;

    protected int originDepth = 0;

    [HideInInspector]
    public UISprite iconBack = null;
    [HideInInspector]
    public UISprite shadow = null;

    /// <summary>
    /// Local position recorded when MoveIn finishes; SetFloat bobs around its y and returns to it.
    /// It stays zero until the first MoveIn completes.
    /// </summary>
    private Vector3 oldPosition = Vector3.zero;
    /// <summary>
    /// Base local position for BrushJump, taken from the icon at Start and replaced by fixed values
    /// for container names ending in "6" or "7".
    /// </summary>
    private Vector3 brushPos = Vector3.zero;

    void Start()
    {
        // ControlRoot and BgRoot must be found first, since iconBack, shadow, Icon and finger are
        // all looked up beneath them.
        mControlRoot = WJUtils.FindGameObjectByName(gameObject, "ControlRoot");
        mBgRoot = WJUtils.FindGameObjectByName(gameObject, "BgRoot");
        mIsFinish = false;
        iconBack = WJUtils.FindComponent<UISprite>(mControlRoot, "iconBack");
        shadow = WJUtils.FindComponent<UISprite>(mControlRoot, "shadow");
        mSideWidget = gameObject.AddComponent<KeepSideWidget>();
        mSideWidget.PlaceToSide(UIAnchor.Side.BottomRight, false);

        mIcon = WJUtils.FindComponent<UISprite>(mControlRoot, "Icon");
        brushPos = mIcon.transform.localPosition;
        iconSize = mIcon.localSize;
        // A new DragObject is added on every Start, and its callbacks are the only path into the
        // touch handlers below.
        DragObject dragObj = mIcon.gameObject.AddComponent<DragObject>();
        dragObj.IsSmoothMove = true;
        dragObj.OnTouchBegin += OnIconTouchBegin;
        dragObj.OnMoving += OnIconMoving;
        dragObj.OnTouchEnd += OnIconTouchEnd;
        dragObj.OnGoBack += OnIconGoback;
        dragObj.TouchIncreaseZorder = 0;

        originDepth = mIcon.depth;

        mFingerTip = WJUtils.FindGameObjectByName(mBgRoot, "finger");
        mFingerTip.SetActive(false);
        mFingerOriginPos = mFingerTip.transform.position;

        // Replaces the default empty template, so until Start runs every template check sees
        // default values.
        Template = ScrollItemTemplate.Tem(key);
    }

    /// <summary>
    /// 按钮状态
    /// </summary>
    /// <returns></returns>
    protected bool OnIconTouchBegin(DragObject sender)
    {
        mIsMoved = false;
        mIsClick = false;
        mLastTouchPos = UICamera.currentTouch.pos;
        sender.CanDragMove = false;
        if (null != OnTouchBegin)
        {
            OnTouchBegin(this);
        }
        return false;
    }

    /// <summary>
    /// 移动中，需要转换为拖离对象
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    protected bool OnIconMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;

        float offsetPos = 0;
        float offsetMinValue = 0;
        float sideOffset = 0;
        // 横向
        if (MDragValue.x != 0)
        {
            // Along-axis offset is signed, sideways offset is absolute; both are converted from
            // pixels with Pixel2Ngui before they are compared.
            offsetPos = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);
            offsetMinValue = MDragValue.x;
            sideOffset = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
        }
        // 纵向
        else
        {
            offsetPos = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);
            offsetMinValue = MDragValue.y;
            sideOffset = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
        }

        // 计算模版拖动范围
        if (Template.CanDrag == false)
        {
            // For a template that cannot be dragged, a gesture past the threshold with little
            // drift drops event focus, snaps the icon back to its start scale and counts as a
            // click; the method returns false either way.
            if (sideOffset < moveMinDistance && GameUtils.CompareAbs(offsetPos, offsetMinValue))
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;
                if (false == mIsClick)
                {
                    if (null != OnClick)
                    {
                        OnClick(this);
                    }
                }
                mIsClick = true;
            }
            return false;
        }
        // CanDragMove is false only before drag-out in the current touch, so this block runs at
        // most once per touch.
        if (sender.CanDragMove == false && sideOffset < (moveMinDistance + 5) && GameUtils.CompareAbs(offsetPos, offsetMinValue))
        {
            // The offset is read before reparenting, while the icon still sits where it was in the
            // tray.
            Vector3 offsetPosObj = GetOffsetPos();
            sender.transform.parent = gameObject.transform;
            sender.CanDragMove = true;
            // 计算绘画对象初始拖离托盘的世界坐标
            Vector3 floorPos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
            floorPos += offsetPosObj;
            floorPos.z = 0;
            floorPos = gameObject.transform.worldToLocalMatrix.MultiplyPoint(floorPos);
            sender.SetRealPos(floorPos);
            // MakePixelPerfect resizes the icon to the drag sprite, which is why OnIconGoback
            // restores iconSize.
            if (Template.IconDrag != string.Empty && Template.IconDrag != mIcon.spriteName)
            {
                mIcon.spriteName = Template.IconDrag;
                mIcon.MakePixelPerfect();
            }
            if (Template.CollisionIcon != string.Empty)
            {
                // CollisionIcon is "sprite|vector": part 0 is the sprite name and part 1 the local
                // position. The overlay is created on the first drag-out and only reactivated
                // later; its atlas comes from iconBack.
                GameObject icon = WJUtils.FindGameObjectByName(mIcon.gameObject, "collisionIcon");
                if (icon == null)
                {
                    UISprite shadow = NGUITools.AddChild<UISprite>(mIcon.gameObject);
                    shadow.depth = -1;
                    shadow.name = "collisionIcon";
                    string[] arrStr = Template.CollisionIcon.Split('|');
                    shadow.atlas = WJUtils.FindComponent<UISprite>(gameObject, "iconBack").atlas;
                    shadow.spriteName = arrStr[0];
                    shadow.transform.localPosition = WJUtils.ParseVector3String(arrStr[1]);
                    shadow.MakePixelPerfect();
                }
                else
                {
                    icon.SetActive(true);
                }
            }
            // 需要拖出的是否添加文字
            if (Template.DesignIcon != string.Empty)
            {
                // DesignIcon uses the same "sprite|vector" format, but the overlay takes mIcon's
                // atlas and depth 3.
                GameObject icon = WJUtils.FindGameObjectByName(mIcon.gameObject, "designIcon");
                if (icon == null)
                {
                    UISprite shadow = NGUITools.AddChild<UISprite>(mIcon.gameObject);
                    shadow.depth = 3;
                    shadow.name = "designIcon";
                    string[] arrStr = Template.DesignIcon.Split('|');
                    shadow.atlas = mIcon.atlas;
                    shadow.spriteName = arrStr[0];
                    shadow.transform.localPosition = WJUtils.ParseVector3String(arrStr[1]);
                    shadow.MakePixelPerfect();
                }
                else
                {
                    icon.SetActive(true);
                }
            }
            if (null != OnDragOut)
            {
                OnDragOut(this);
            }
            return true;
        }
        // After drag-out, each further move reports the collision marker's world position to
        // listeners.
        if (sender.CanDragMove && Template.CanDrag && null != OnMoving)
        {
            Vector3 collisionPosObj = GetCollisionPos();
            OnMoving(this, collisionPosObj);
        }
        return false;
    }

    /// <summary>
    /// 手指松开
    /// </summary>
    /// <param name="sender"></param>
    protected bool OnIconTouchEnd(DragObject sender)
    {
        if (null != OnTouchEnd)
        {
            OnTouchEnd(this);
        }
        if (false == mIsMoved)
        {
            if (null != OnClick)
            {
                OnClick(this);
            }
            return false;
        }
        if (sender.CanDragMove)
        {
            // The collider stays disabled on both result branches in this method; OnIconGoback is
            // where it is enabled again.
            sender.GetComponent<Collider>().enabled = false;
            sender.CanDragMove = false;
            // 抬起两件衣服碰撞
            if (null != OnMoveEnd)
            {
                // The listener decides whether the drop succeeded. On failure the icon is parented
                // back under this container; without any OnMoveEnd listener the method returns
                // false.
                bool collisionOk = OnMoveEnd(this, GetCollisionPos());
                if (false == collisionOk)// 碰撞失败 
                {
                    sender.transform.parent = transform;
                }
                else
                {
                    // On success, pending HOTween tweens on the transform are completed (only when
                    // not smooth-moving) and then killed. After that, DOTween eases scale to 1 and
                    // rotation to zero over 0.3 s.
                    if (!sender.IsSmoothMove)
                    {
                        Holoville.HOTween.HOTween.Complete(sender.gameObject.transform);
                    }
                    Holoville.HOTween.HOTween.Kill(sender.gameObject.transform);
                    sender.GetComponent<Collider>().enabled = false;
                    sender.transform.DOScale(1, 0.3f);
                    sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);
                    if (null != OnReturnBack)
                    {
                        OnReturnBack(this);
                    }
                }
                return collisionOk;
            }
        }
        return false;
    }

    /// <summary>
    /// 松开手回退按钮状态
    /// </summary>
    protected bool OnIconGoback(DragObject sender)
    {
        sender.GetComponent<Collider>().enabled = true;
        // 通过解锁还原对象
        if (Template.CanDrag && Template.Icon != mIcon.spriteName && Template.Icon != string.Empty)
        {
            mIcon.spriteName = Template.Icon;
            if (iconSize != Vector2.zero)
            {
                mIcon.SetDimensions((int)iconSize.x, (int)iconSize.y);
            }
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
        if (null != OnReturnBack)
        {
            OnReturnBack(this);
        }
        return false;
    }

    /// <summary>
    /// 获取绘制区域根据右下角计算的偏移值，以此算出真正绘制点击的原点坐标。
    /// </summary>
    /// <returns></returns>
    protected Vector3 GetOffsetPos()
    {
        Vector3 offsetPosObj = Vector3.zero;
        GameObject collision = WJUtils.FindGameObjectByName(mIcon.gameObject, "Offset");
        if (collision != null && Template.Offset != string.Empty)
        {
            collision.transform.localPosition = WJUtils.ParseVector3String(Template.Offset);
            offsetPosObj = mIcon.gameObject.transform.position - collision.transform.position;
        }
        return offsetPosObj;
    }

    /// <summary>
    /// 获取绘制区域选定的位置坐标
    /// </summary>
    /// <returns></returns>
    protected Vector3 GetCollisionPos()
    {
        Vector3 collisionPosObj = mIcon.gameObject.transform.position;
        GameObject collision = WJUtils.FindGameObjectByName(mIcon.gameObject, "Collision");
        if (collision != null && Template.Collision != string.Empty)
        {
            collision.transform.localPosition = WJUtils.ParseVector3String(Template.Collision);
            collisionPosObj = collision.transform.position;
        }
        return collisionPosObj;
    }

    /// <summary>
    /// 设置子对象的碰撞功能
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetColliderEnable(bool isEnable)
    {
        Transform child = mControlRoot.transform;
        foreach (Transform childItem in child)
        {
            DragObject dragObj = childItem.gameObject.GetComponent<DragObject>();
            if (dragObj != null)
            {
                dragObj.GetComponent<Collider>().enabled = isEnable;
            }
        }
    }

    /// <summary>
    /// 播放Move I动画
    /// </summary>
    /// <param name="delay"></param>
    public void MoveIn(ED_Void callback = null, float delay = 0)
    {
        mIsFinish = false;
        Schedule.scheduleOnce(gameObject, (float dt) => {
            Common.PlaySoundEffect("Common:013");
        }, 1.5f);
        mSideWidget.MoveIn(0.8f, Ease.InOutBack, (KeepSideWidget sender) =>
        {
            SetFingerTipEnable(true);
            SetColliderEnable(true);
            // Captured after the slide so that floating bobs around the final on-screen position
            // rather than the off-screen start.
            oldPosition = transform.localPosition;
            if (!transform.name.EndsWith("6") && !transform.name.EndsWith("7"))
            {
                SetFloat(true);
            }
            if (callback != null)
            {
                callback();
            }
        }, delay);
    }

    /// <summary>
    /// 播放Move O动画
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="delay"></param>
    public void MoveOut(ED_Void callback = null, float delay = 0)
    {
        SetColliderEnable(false);
        SetFingerTipEnable(false);
        SetFloat(false);
        mSideWidget.MoveOut(0.8f, Ease.InOutBack, (KeepSideWidget sender) =>
        {
            if (callback != null)
            {
                callback();
            }
        }, delay);
    }

    /// <summary>
    /// 控制手指的提示播放
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetFingerTipEnable(bool isEnable)
    {
        if (isEnable)
        {
            mFingerTip.SetActive(false);
            mFingerOriginPos = mFingerTip.transform.position;
            // The target's world point is projected to screen by Camera.main and brought back
            // through the UI camera, moving it into the UI's world space; z keeps the finger's own
            // depth.
            Vector3 targetPos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            targetPos = UICamera.mainCamera.ScreenToWorldPoint(targetPos);
            targetPos.z = mFingerOriginPos.z;
            // 手指提示动作
            DOTween.Kill(mFingerTip);
            Sequence mMoveSequence = DOTween.Sequence();
            mMoveSequence.AppendInterval(5.0f);
            mMoveSequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });
            mMoveSequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            mMoveSequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            mMoveSequence.AppendInterval(0.3f);
            mMoveSequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });
            mMoveSequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            mMoveSequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            mMoveSequence.AppendInterval(0.3f);
            mMoveSequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });
            mMoveSequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            mMoveSequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            mMoveSequence.AppendInterval(0.3f);
            mMoveSequence.SetLoops(-1);
            mMoveSequence.SetId(mFingerTip);
        }
        else
        {
            mFingerTip.SetActive(false);
            DOTween.Kill(mFingerTip);
            mFingerTip.transform.position = mFingerOriginPos;
        }
    }

    /// <summary>
    /// 工具Icon浮动
    /// </summary>
    /// <param name="isFloat"></param>
    public void SetFloat(bool isFloat)
    {
        if (isFloat)
        {
            // 工具Icon浮动
            DOTween.Kill(transform);
            transform.DOLocalMoveY(oldPosition.y + 35, 1.2f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            transform.DOLocalMoveY(oldPosition.y, 0.3f).OnComplete(() =>
            {
                DOTween.Kill(transform);
            });
        }
    }

    /// <summary>
    /// Animates the icon, not the container. true first calls itself with false to stop and re-home
    /// the icon, then loops a sequence of hops above brushPos.y: +50 jumps with small +20 bounces,
    /// 4.1 s per cycle. false kills tweens keyed by the icon, zeroes rotation and eases back to
    /// brushPos over 0.3 s.
    /// </summary>
    public void BrushJump(bool jump = true)
    {
        GameObject go = mIcon.gameObject;
        DOTween.Kill(go.transform);
        Sequence mJumpSequence = DOTween.Sequence();
        if (jump)
        {
            Debug.Log("BrushJump True");
            BrushJump(false);
            if (gameObject.name.EndsWith("6"))
            {
                brushPos = new Vector3(-60, -429, 0);
            }
            else if (gameObject.name.EndsWith("7"))
            {
                brushPos = new Vector3(-81.2f, -424.1f, 0);
            }
            mJumpSequence.AppendInterval(0.5f);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 50, 0.3f).SetEase(Ease.OutQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y, 0.3f).SetEase(Ease.InQuad));
            mJumpSequence.AppendInterval(0.5f);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 50, 0.3f).SetEase(Ease.OutQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 20, 0.2f).SetEase(Ease.InQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 50, 0.2f).SetEase(Ease.OutQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y, 0.3f).SetEase(Ease.InQuad));
            mJumpSequence.AppendInterval(0.5f);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 50, 0.3f).SetEase(Ease.OutQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 20, 0.2f).SetEase(Ease.InQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y + 50, 0.2f).SetEase(Ease.OutQuad));
            mJumpSequence.AppendInterval(0);
            mJumpSequence.AppendCallback(() =>
            {
                
            });
            mJumpSequence.Append(go.transform.DOLocalMoveY(brushPos.y, 0.3f).SetEase(Ease.InQuad));
            mJumpSequence.SetLoops(-1);
            mJumpSequence.SetId(go);
        }
        else
        {
            Debug.Log("BrushJump False");
            DOTween.Kill(go);
            if (gameObject.name.EndsWith("6"))
            {
                brushPos = new Vector3(-60, -429, 0);
            }
            else if (gameObject.name.EndsWith("7"))
            {
                brushPos = new Vector3(-81.2f, -424.1f, 0);
            }
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.DOLocalMove(brushPos, 0.3f);
        }
    }
}
