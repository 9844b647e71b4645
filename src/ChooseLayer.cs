/*
 * Manages a pool of selectable items for a selection scroll list. Init takes the first nine
 * children of "ItemsList" and randomly orders eight of them into slots along the scroll axis. It
 * wires each item's touch, click, drag and move events to the layer's public callbacks.
 * ResetItemState sets each item's display state from the current selection, the level reached,
 * lock and purchase flags, reward-video availability and a per-key "new" flag kept in PlayerPrefs.
 * The list is refreshed once a second and again after clicks, drag-outs, purchases and
 * reward-video callbacks, and each refresh recomputes every state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class ChooseLayer : MonoBehaviour
{
	/// <summary>
	/// Spacing between consecutive slots; Init multiplies it by the slot index along the scroll
	/// axis.
	/// </summary>
	public float ItemSpace;

    /// <summary>
    /// Layer-level handlers that each item's own events are forwarded to in Init; a handler left
    /// null is skipped.
    /// </summary>
    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;
    public ScrollItem.EventMoving OnItemDraMove;
    public ScrollItem.EventCollision OnItemMoveEnd;
    public ScrollItem.EventNormal OnItemBack;
    /// <summary>
    /// OnQueryItem returns the key of the item currently in use for a given ScrollItemType, and
    /// ResetItemState marks that item Selected; OnQueryLevel returns the player's finished level
    /// count, which is compared with each item's LevelCondition.
    /// </summary>
    public delegate string QueryScrollItemKeyByType(string typeKey);
    public delegate int QueryCurLevel();
    public event QueryScrollItemKeyByType OnQueryItem;
    public event QueryCurLevel OnQueryLevel;
    public delegate void EventNormal(ScrollItem item);
    public event EventNormal ResolveDifferentType;

	//	配置信息:
	public string ScrollItemPrefabPath = String.Empty;					//	Item的预制路径
    public string ScrollItemType = String.Empty;					        //	Item的索引类型
	public Vector3 ItemOffset = Vector3.zero;							//	第一个Item的初始化偏移位置
    /// <summary>
    /// Copied into every item's MDragValue in Init.
    /// </summary>
    public Vector2 ItemDragValue = Vector2.zero;                       //  Item的可拖拽范围
    [ Tooltip( "Min move distance" ) ]
    public float moveMinDistance = 10f;

    protected bool enable = true;
    /// <summary>
    /// Setting this toggles each item icon's BoxCollider and the "ItemsList" scroll view together;
    /// the scroll view is only touched inside the item loop, so with no items it keeps its old
    /// state.
    /// </summary>
    public bool Enabled
    {
        get
        {
            return enable;
        }
        set
        {
            enable = value;
            foreach ( ScrollItem item in mScrollItems )
            {
                ( item.mIcon.GetComponent<BoxCollider>() ).enabled = enable;			//	防止误触导致缩放变小的情况发生
                UIScrollView view = WJUtils.FindComponent<UIScrollView>( this.gameObject, "ItemsList" );
                if ( view )
                {
                    view.enabled = enable;
                }
                else
                {
                    Debug.LogError("No Drag Component");
                }
            }
        }
    }

    /// <summary>
    /// scrollFirstDic maps slot index (0 to 8) to the item placed there; Add throws on a repeated
    /// key, so Init can fill it only once per instance.
    /// </summary>
    protected Dictionary<int, ScrollItemTemplate> scrollItemDic = new Dictionary<int, ScrollItemTemplate>();            //  配置表数据
    [ HideInInspector ]
    public Dictionary<int, ScrollItem> scrollFirstDic = new Dictionary<int, ScrollItem>();          //  纪录替换顺序

	//	内部运用数据
    protected List<ScrollItem> mScrollItems;					//  存放Item的链表，做一些逻辑处理用的
    /// <summary>
    /// Ends as 1 if at least one item is in the New state after Init, otherwise 0, because the
    /// counting loop stops at the first match.
    /// </summary>
    protected int mNewItemIndex;								//  当前有多少个new Item

    /// <summary>
    /// Holds the getFree key from the last reward-video callback until ResetItemState finds the
    /// matching item and plays its unlock effect; it is then cleared so the effect plays once.
    /// </summary>
    public string mPlayGetFreeKey = String.Empty;                //  每次完成一个广告奖励给一个item解锁时纪录对应的item getFreeKey，0代表待定状态，用来纪录当前刷新是否要播放解锁动画
    public bool isSingleRow = true;             //  由游戏决定是单行还是双行

    /// <summary>
    /// Builds a single item outside the Init pool: instantiates the prefab under parent, adds a
    /// ScrollItem and sets its template, key and drag range. Items made here are not added to
    /// mScrollItems and not wired to the layer's events.
    /// </summary>
    public static ScrollItem Generate(string prefabPath,string dressKey,Transform parent,Vector3 localPos,Vector2 dragValue)
    {
        //  可以在选择中版加入一个使用别的预制显示，动态加载比如显示在小脚印之类的和人物之类的东西
        //  返回正常的Item
        //  位置在哪还得自己调节
        //  先创建一个节点
        //  load对应的资源
        //  设置对应坐标
        GameObject temp = WJUtils.InstantiatePrefab( prefabPath , parent.gameObject );
        temp.transform.localPosition = localPos;
        ScrollItem temp2 = temp.AddComponent<ScrollItem>();
        temp2.Template = ScrollItemTemplate.Tem(dressKey);
        temp2.MDragValue = dragValue;
        temp2.key = dressKey;
        return temp2;
    }

    void Awake()
    {
        Init();
        // Refreshes item states every second, starting one second after Awake, so states follow
        // purchases or unlocks made elsewhere; the three subscriptions below are removed again in
        // OnDestroy.
        InvokeRepeating("RefreshCurScrollList", 1f, 1f);

        //  注册看广告观看结果
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        //  注册观看IAP产品购买的回调
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        Store.OnHide += OnNotityStoreClose;
    }

    public List<ScrollItem> GetScrollItems
    {
        get { return mScrollItems; }
    }

    void Start()
    {
        // The "finger" child must exist; it is hidden here and its world position is saved as the
        // point each hint pass returns to.
        mFingerTip = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "finger");
        mFingerTip.SetActive(false);
        mFingerOriginPos = mFingerTip.transform.position;

        // Turns each icon collider off and back on once at start.
        for( int i = 0; i < mScrollItems.Count; i++ )
        {
            mScrollItems[i].mIcon.GetComponent<BoxCollider>().enabled = false;
            mScrollItems[i].mIcon.GetComponent<BoxCollider>().enabled = true;
        }
    }

    protected Vector3 mFingerOriginPos = Vector3.zero;
    protected GameObject mFingerTip;
    /// <summary>
    /// When enabling, mTargetFingerPosObj must be non-null. Its world position is turned into a
    /// screen point with the main camera, then back into world space with the UI camera, and keeps
    /// the finger's own z.
    /// </summary>
    public void SetFingerTipEnable(bool isEnable, GameObject mTargetFingerPosObj = null)
    {
        if (isEnable)
        {
            mFingerTip.SetActive(false);
            mFingerOriginPos = mFingerTip.transform.position;
            Vector3 fingerTargetPos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            fingerTargetPos = UICamera.mainCamera.ScreenToWorldPoint(fingerTargetPos);
            fingerTargetPos.z = mFingerOriginPos.z;
            // Killing by id (the finger object) first stops any hint sequence already running, so
            // repeated calls don't stack.
            DOTween.Kill(mFingerTip, false);
            // One loop is a 1.5 s wait, then three passes of show, 2.5 s move, hide and snap back,
            // each followed by 0.3 s: 1.5 + 3 × 2.5 + 3 × 0.3 = 9.9 s, repeated with no end.
            var tween = DOTween.Sequence();

            tween.AppendInterval(1.5f);
            tween.AppendCallback(() => { mFingerTip.SetActive(true); });
            tween.Append(mFingerTip.transform.DOMove(fingerTargetPos, 2.5f)).SetEase(Ease.InOutSine);
            tween.AppendCallback(() => { mFingerTip.SetActive(false); mFingerTip.transform.position = mFingerOriginPos; });
            tween.AppendInterval(0.3f);
            tween.AppendCallback(() => { mFingerTip.SetActive(true); });
            tween.Append(mFingerTip.transform.DOMove(fingerTargetPos, 2.5f)).SetEase(Ease.InOutSine);
            tween.AppendCallback(() => { mFingerTip.SetActive(false); mFingerTip.transform.position = mFingerOriginPos; });
            tween.AppendInterval(0.3f);
            tween.AppendCallback(() => { mFingerTip.SetActive(true); });
            tween.Append(mFingerTip.transform.DOMove(fingerTargetPos, 2.5f)).SetEase(Ease.InOutSine);
            tween.AppendCallback(() => { mFingerTip.SetActive(false); mFingerTip.transform.position = mFingerOriginPos;  });
            tween.AppendInterval(0.3f);
            tween.SetLoops(-1);
            tween.SetId(mFingerTip);
        }
        else
        {
            mFingerTip.SetActive(false);
            DOTween.Kill(mFingerTip, false);
            mFingerTip.transform.position = mFingerOriginPos;
        }
    }

    void OnDestroy()
    {
        //  解除 看广告回调
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;
    }

    /// <summary>
    /// 初始化，配置基础数据，排序之类的
    /// </summary>
    protected void Init()
    {
        // Requires "ItemsList" to have at least nine children, each with a ScrollItem component;
        // the scroll view's movement picks the axis: right for horizontal, down otherwise.
        mScrollItems = new List<ScrollItem>();

		GameObject scrollList = WJUtils.FindGameObjectByName( this.gameObject , "ItemsList" );


		//	点击事件
		//	传入回调函数
        //  根据scrollview的竖排横排排列方式不一样，mMoveAxis也的排列方式也得不一样，不然导致33出问题
        //  竖直，顺序为
        //  018
        //  345
        //  678
        //  横排
        //  012
        //  345
        //  678
        //  这里得到的是Item的排列方式
		Vector3 mMoveAxis = Vector3.zero;
		
		UIScrollView mScrollView = scrollList.GetComponent<UIScrollView>();
		if( mScrollView.movement == UIScrollView.Movement.Horizontal )
		{
			mMoveAxis = Vector3.right;
        }
        else
        {
            mMoveAxis = Vector3.down;
        }

		// Each item's template comes from its preset key, and the drag settings are copied from
		// the layer before the item enters the pool.
		for(int i = 0; i < 9; i++ )
		{
			ScrollItem item = scrollList.transform.GetChild( i ).GetComponent<ScrollItem>();
            item.Template = ScrollItemTemplate.Tem(item.key);
            //  config the info after the set key
            item.MDragValue = this.ItemDragValue;
            item.moveMinDistance = moveMinDistance;

			  mScrollItems.Add( item );
        }

        //  开始创建排列
        List<ScrollItem> sortItems = new List<ScrollItem>();
        for (int i = 0; i < mScrollItems.Count; i++)
        {
            sortItems.Add(mScrollItems[i]);
        }

        // Slot 0 always gets the ninth child (sortItems[8] while all nine remain); slots 1 to 8
        // draw randomly from what is left, and Remove guarantees no item is placed twice.
        for (int i = 0; i < 9; i++)
        {
            ScrollItem temp = null;
            //  第0号位置不为随机，这里是个定义，就算是随机出来的顺序排列，第0号位置也得用初始值，这个完全是为了后面排列方便编写
            if (i == 0)
            {
                temp = sortItems[8];
            }
            else
            {
                //  得到随机物体
                int rand = WJUtils.RandomInt(sortItems.Count);
                temp = sortItems[rand];
            }
            sortItems.Remove(temp);

            // Slot position is ItemOffset plus index × axis × ItemSpace; with ItemSpace 100, slot
            // 3 is ItemOffset + (300, 0, 0) on a horizontal list and ItemOffset + (0, −300, 0) on
            // a vertical one.
            Vector3 pos = Vector3.zero;
            //  配置0号物体的初始位置
            pos = ItemOffset + i * mMoveAxis * ItemSpace;
            //  设置Item的位置
            temp.transform.localPosition = pos;
            //  纪录位置

            scrollFirstDic.Add(i, temp);
            temp.index = i;

            // Click and drag-out also refresh the list, but only when a layer handler is set;
            // move-end returns the handler's result, or false when none is set.
            temp.OnTouchBegin += ( ScrollItem _item ) => { if( OnItemTouchBegin != null ) { OnItemTouchBegin( _item ); } };
            temp.OnTouchEnd += ( ScrollItem _item ) => { if(OnItemTouchEnd != null){ OnItemTouchEnd( _item ); } };
            temp.OnClick += (ScrollItem _item) => 
            {
                if (OnItemClick != null)
                {
                    OnItemClick(_item);
                    RefreshCurScrollList();
                }
            };
            temp.OnDragOut += (ScrollItem _item) => 
            {
                if (OnItemDragOut != null)
                {
                    OnItemDragOut(_item);
                    RefreshCurScrollList();
                }
            };
            temp.OnMoving += (ScrollItem _item, Vector3 _collisionPos) => { if (OnItemDraMove != null) OnItemDraMove(_item, _collisionPos); };
            temp.OnMoveEnd += (ScrollItem _item, Vector3 _collisionPos) => { if (OnItemMoveEnd != null) return OnItemMoveEnd(_item, _collisionPos); return false; };
            temp.OnReturnBack += (ScrollItem _item) => { if (OnItemBack != null) OnItemBack(_item); };
            // Lets a subscriber adjust each item as it is placed, before states are computed.
            if ( ResolveDifferentType != null )
            {
                ResolveDifferentType(temp);
            }
        }

        ResetItemState();

        mNewItemIndex = 0;
        for( int i = 0; i < mScrollItems.Count; i++ )
        {
            if( mScrollItems[i].CurState == ScrollItem.State.New )
            {
                mNewItemIndex++;
                break;
            }
        }
    }	

    protected void ResetItemState()
    {
        // With no OnQueryItem handler the key stays empty, so no item is marked Selected unless
        // its template key is empty too.
        string curUseKey = String.Empty;
        if (OnQueryItem != null)
        {
            curUseKey = OnQueryItem(ScrollItemType);
        }
        // The first item with a null template stops the whole pass, leaving later items with their
        // previous state.
        for (int i = 0; i < mScrollItems.Count; i++)
        {
            //  查看物体拥有的IAP ID是否已经购买
            if (mScrollItems[i].Template == null )
            {
                Debug.LogWarning("Templete null plz fix it");
                return;
            }

            // Passes both the item's lock-type product id and the "GetAll" product id; the result
            // decides whether a locked item is treated as bought.
            bool isPurchased = WJUtils.IsInAppPurchased( StoreTemplate.Tem(mScrollItems[i].Template.LockType).IapId,
                                                        StoreTemplate.Tem("GetAll").IapId );
            // The item in use is Selected and its new flag cleared, so it will later show Normal
            // rather than New once deselected.
            if (mScrollItems[i].Template.key == curUseKey)
            {
                //  显示为开始使用的状态
                mScrollItems[i].CurState = ScrollItem.State.Selected;
                //  纪录为使用过的状态
                SetIsNewSign(mScrollItems[i].Template.key, false);
                continue;
            }
            else
            {
                //  查看物体关卡限制
                if (mScrollItems[i].Template.LevelCondition != String.Empty && OnQueryLevel != null)
                {
                    //  查看玩家当前已完成关卡数目
                    string levelCondition = mScrollItems[i].Template.LevelCondition;
                    // LevelCondition must parse as an integer, since int.Parse throws otherwise;
                    // with condition "5" and 3 levels done, the item stays LevelLimit and is not
                    // checked further.
                    int levelDone = OnQueryLevel();
                    if (levelDone < int.Parse(levelCondition))
                    {
                        mScrollItems[i].CurState = ScrollItem.State.LevelLimit;
                        continue;
                    }
                }


                //  查看物体是否解锁
                if ((GetScrollItemLockState(mScrollItems[i]) == true && isPurchased == false))
                {
                    //  查看物体支持看广告免费获取
                    //  若支持 则查看当前是否获取过免费物体
                    if (GetScrollItemGetFreeState(mScrollItems[i]) == true && WJUtils.IsGetFreeUnlocked(mScrollItems[i].GetFreeKey) == true)
                    {
                        //  若获取过则使用对应道具
                    }
                    else
                    {
                        //  如果拥有激活免费物体的权限则查看是否有视频可供播放
                        //  默认为缓存后立即播放
                        if (GetScrollItemGetFreeState(mScrollItems[i]) == true && WJUtils.IsGetFreeRewardVideoReady())
                        {
                            // A locked, unbought item that can be had through a video and whose
                            // free unlock isn't used yet becomes GetFree only when a video is
                            // ready; otherwise it falls to Locked. Both set the new flag so the
                            // item shows New once unlocked.
                            mScrollItems[i].CurState = ScrollItem.State.GetFree;
                            SetIsNewSign(mScrollItems[i].Template.key, true);
                            continue;
                        }

                        //  若物体无法解锁则按正常状态显示解锁
                        mScrollItems[i].CurState = ScrollItem.State.Locked;
                        SetIsNewSign( mScrollItems[i].Template.key, true );
                        continue;
                    }
                }
                //  若物体之前处于锁状态，且现在已经解锁
                //  则播放解锁粒子效果
                if ((mScrollItems[i].Template.LevelCondition != String.Empty || GetScrollItemLockState(mScrollItems[i]) == true))
                {
                    
                    //  获取当前物体状态
                    ScrollItem.State curItemState = mScrollItems[i].CurState;

                    // Reached by unlocked items that have a level condition or lock flag,
                    // including locked ones already freed by video. curItemState is the state from
                    // the previous refresh, since this item's state was not yet written in this
                    // pass.
                    if (IsNewSign(mScrollItems[i].Template.key))
                    {
                        if (isPurchased == true)
                        {
                            mScrollItems[i].isLockState = false;
                        }
                        
                        mScrollItems[i].CurState = ScrollItem.State.New;
                        //  若物体处于GetFree状态
                        //  继续查看该Item是否为在刚获取免费物品时，公用的GetFreeKey
                        if (curItemState == ScrollItem.State.GetFree)
                        {
                            // Only the item whose GetFreeKey equals the key from the last video
                            // callback plays the unlock effect; other items that were GetFree just
                            // become New.
                            if( mScrollItems[ i ].GetFreeKey != mPlayGetFreeKey )
                            {
                                continue;
                            }
                            mPlayGetFreeKey = String.Empty;
                            mScrollItems[ i ].isLockState = false;
                            //  任然显示为New状态
                            //  显示为本地玩家获取成功状态
                            //  显示解锁动画
                            mScrollItems[i].CurState = ScrollItem.State.New;

                            // The sound is skipped while it is already playing; the particles play
                            // on the icon for 2 seconds.
                            if (Common.IsPlaySoundEffect("Common:008") == false)
                            {
                                Common.PlaySoundEffect("Common:008");
                            }
                            //  播放解锁粒子效果
                            Common.ShowParticles("Particles/home/unlock", mScrollItems[i].mIcon.gameObject, 2f);
                        }
                    }
                    else
                    {
                        mScrollItems[i].CurState = ScrollItem.State.Normal;
                    }
                }
                else
                {
                    mScrollItems[i].CurState = ScrollItem.State.Normal;
                }
            }
        }
    }

    /// <summary>
    /// A key never written counts as new, because the stored value defaults to 1.
    /// </summary>
    public bool IsNewSign(string key)
    {
        return PlayerPrefs.GetInt("IsNewSign_" + key, 1) != 0;
    }

    public void SetIsNewSign(string key, bool isNew)
    {
        // Saved at once so the flag holds even if the app stops before the next save.
        PlayerPrefs.SetInt("IsNewSign_" + key, isNew ? 1 : 0);
        PlayerPrefs.Save();
    }

    protected void OnNotityPurchased()
    {
        RefreshCurScrollList();
    }
    protected void OnNotityStoreClose()
    {

    }
    /// <summary>
    /// Records which item the video unlocked and refreshes at once, so the matching GetFree item
    /// plays its unlock effect in this refresh rather than in the next one-second tick.
    /// </summary>
    protected void OnNotityGetFree( string getFreeLockKey, int rewarded )
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
        mPlayGetFreeKey = getFreeLockKey;

        RefreshCurScrollList();
    }

    public void RefreshCurScrollList()
    {
        //  寻找是否有新的东西出现
        //  查看是否有购买成功
        //  当前的Roel还有哪些是还没解锁的
        //  有的话则刷新解锁Item状态
        this.ResetItemState();
    }
    /// <summary>
    /// Looks up the "ItemsList" scroll view by name and asks the shared tool to auto-scroll it.
    /// </summary>
    public void MoveComplete()
    {
        //  获取ScrollView
        UIScrollView _scrollView = WJUtils.FindComponent<UIScrollView>(this.gameObject, "ItemsList");
        WJNGUITools.ScrollViewAutoScroll(_scrollView, 3f, 0f);
    }

    /// <summary>
    /// When video get-free is enabled the *_cn flags are used, otherwise the plain ones;
    /// ResetItemState reads lock and free states only through these two methods.
    /// </summary>
    protected bool GetScrollItemLockState( ScrollItem sender)
    {
        if( Common.IsEnableVideoGetFree() )
        {
            return sender.Template.IsLocked_cn;
        }
        return sender.Template.IsLocked;
    }
    protected bool GetScrollItemGetFreeState( ScrollItem sender)
    {
        if( Common.IsEnableVideoGetFree() )
        {
            return sender.Template.CanGetFree_cn;
        }
        return sender.Template.CanGetFree;
    }
}
