/*
 * Builds a categorised item picker: Awake collects the tab checkboxes under "Types" into a
 * key-to-checkbox map, and Start creates one ScrollItem per template whose Type matches a tab key,
 * parents it to that tab's page and forwards its events to the container's public delegates.
 * ResetItemState recomputes each item's state (Selected, LevelLimit, Locked, GetFree, New or
 * Normal) for one category. It runs for each category at start, and for the current category after
 * tab clicks, forwarded item clicks and drag-outs, store purchases, reward-video closes and a
 * once-per-second timer. MoveComplete picks the first visible tab, Show and Hide slide the whole
 * container between two local positions, and the "new" flag of each item persists in PlayerPrefs.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class ScrollContainer : MonoBehaviour
{
    public delegate void EventNormal(ScrollItem item);
    public delegate void EventType(ScrollCheckBox sender);
    public delegate void BtnTypeEvent(string typeString);
    public delegate void BtnTypeScroll(ScrollCheckBox checkbox);
    /// <summary>
    /// The item lambdas read these fields when the item fires, so handlers may be attached after
    /// InitItems has run.
    /// </summary>
    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;
    public ScrollItem.EventMoving OnItemDraMove;
    public ScrollItem.EventCollision OnItemMoveEnd;
    public ScrollItem.EventNormal OnItemBack;
    public ScrollItem.EventNormal OnItemDragOutAngleChange;
    public BtnTypeEvent OnTypeChange;
    public BtnTypeScroll OnTypeScrollView;

    public delegate string QueryScrollItemKeyByType(string typeKey);
    /// <summary>
    /// OnQueryItem returns the key of the item to mark Selected in a category, and OnQueryLevel
    /// supplies the level compared with LevelCondition; with several subscribers only the last
    /// return value is used.
    /// </summary>
    public event QueryScrollItemKeyByType OnQueryItem;

    public delegate int QueryCurLevel();
    public event QueryCurLevel OnQueryLevel;

    public enum ContainerState
    {
        None = 0,
        Show = 1,
        Hide = 2,
    };

    /// <summary>
    /// Set at the start of Show or Hide, before the slide tween has finished.
    /// </summary>
    [HideInInspector]
    public ContainerState curState = ContainerState.None;

    public string ScrollItemPrefabPath = string.Empty;
    public Vector3 ItemOffset = Vector3.zero;                       // 物品偏移
    public float ItemSpace = 0.0f;                                  // 物品间距
    /// <summary>
    /// Passed unchanged to ScrollItem.Generate for every item.
    /// </summary>
    public Vector2 ItemDragValue = Vector2.zero;
    /// <summary>
    /// When false, items alternate between two rows, with even indices shifted by SecondRowOffset.
    /// </summary>
    public bool isSingleRow = true;
    [Header("第二列的相对于第一列偏移量")]
    public Vector3 SecondRowOffset = Vector3.zero;
    [Header("ScrollContainer 显示的位置")]
    public Vector3 showPosition = Vector3.zero;
    [Header("ScrollContainer 隐藏的位置")]
    public Vector3 hidePosition = Vector3.zero;
    protected GameObject arrow_show;
    protected GameObject arrow_hide;

    protected string mCurItemType = string.Empty;

    /// <summary>
    /// Both maps use the checkbox ScrollItemKey as key; after InitItems every checkbox key also has
    /// a list in mLocationScrollItems, possibly empty.
    /// </summary>
    protected Dictionary<string, ScrollCheckBox> mLocationCheckBoxes = null;
    protected Dictionary<string, List<ScrollItem>> mLocationScrollItems = null;

    protected UIScrollView mTypesScrollView = null;

    /// <summary>
    /// Computed at the end of InitItems and read by MoveComplete to scroll to the first New item.
    /// </summary>
    protected int mNewCheckBoxIndex = 0;
    protected int mNewItemIndex = 0;

    protected string mNewCheckBoxKey = string.Empty;
    /// <summary>
    /// Set by OnNotityGetFree so the next ResetItemState pass can play the unlock effect for the
    /// matching item.
    /// </summary>
    protected string mPlayGetFreeKey = string.Empty;

    /// <summary>
    /// Unity messages forward to virtual methods so subclasses can extend setup and teardown by
    /// overriding those.
    /// </summary>
    void Awake()
    {
        this.SuperAwake();
    }

    // Use this for initialization
    void Start()
    {
        this.SuperStart();
    }

    void OnDestroy()
    {
        this.SuperDestroy();
    }

    // 允许子类重写的基类函数
    protected virtual void SuperAwake()
    {
        // Checkboxes are collected here in Awake because InitItems, called from Start, iterates
        // mLocationCheckBoxes.
        InitTypesScrollView();
        InitCheckBoxes();

        // 解锁奖励视频
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;

        // 注册 Store HUD 关闭后的事件
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        // These are static events, so SuperDestroy must remove the same handlers or a destroyed
        // container would keep receiving them.
        Store.OnHide += OnNotityStoreClose;
    }

    protected virtual void SuperStart()
    {
        this.InitItems();
        // Recomputes the current category every second, starting one second after Start.
        InvokeRepeating("RefreshCurScrollList", 1, 1);

        // Either arrow may be missing; Show and Hide toggle them only when both were found.
        arrow_show = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "arrow_show");
        arrow_hide = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "arrow_hide");
    }

    protected virtual void SuperDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;
    }

    public string CurItemType
    {
        get
        {
            return this.mCurItemType;
        }
    }

    public event EventNormal ResolveDifferentType;

    protected void InitCheckBoxes()
    {
        this.mLocationCheckBoxes = new Dictionary<string, ScrollCheckBox>();

        // A descendant named "Types" must exist; only its direct children carrying a
        // ScrollCheckBox become tabs, and a repeated ScrollItemKey makes Dictionary.Add throw.
        GameObject _checkboxParent = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Types");
        for (int i = 0; i < _checkboxParent.transform.childCount; ++i)
        {
            ScrollCheckBox _scrollCheckBox = _checkboxParent.transform.GetChild(i).GetComponent<ScrollCheckBox>();
            if (_scrollCheckBox != null)
            {
                this.mLocationCheckBoxes.Add(_scrollCheckBox.ScrollItemKey, _scrollCheckBox);
                //alpha修改的地方

                _scrollCheckBox.TargetPage.GetComponent<UIPanel>().alpha = 0f;
                // Pages start hidden at alpha 0 so the checkbox fade plays on first selection;
                // each TargetPage must carry both a UIPanel and a UIScrollView.
                _scrollCheckBox.TargetPage.SetActive(false);
                _scrollCheckBox.TargetPage.GetComponent<UIScrollView>().Press(false);
                _scrollCheckBox.OnClick += OnClickTypeBtn;
            }
        }
    }

    protected void InitTypesScrollView()
    {
        mTypesScrollView = WJUtils.FindComponent<UIScrollView>(this.gameObject, "Types");
    }

    protected virtual void InitItems()
    {
        Dictionary<string, ScrollItemTemplate> _temp = ScrollItemTemplate.Dic();

        // One orientation is read from the first child of "ItemsBoxs" and applied to every tab:
        // horizontal lays items out to the right, anything else downward.
        UIScrollView _itemContainerScrollView = WJUtils.FindGameObjectByName(this.gameObject, "ItemsBoxs").transform.GetChild(0).GetComponent<UIScrollView>();
        Vector3 _dragDirection = Vector3.zero;
        if (_itemContainerScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            _dragDirection = Vector3.right;
        }
        else
        {
            _dragDirection = Vector3.down;
        }

        this.mLocationScrollItems = new Dictionary<string, List<ScrollItem>>();

        foreach (var _itemContainer in this.mLocationCheckBoxes)
        {
            List<ScrollItem> _tempLocationScrollItems = new List<ScrollItem>();

            int _index = 0;
            // _index counts only matching templates, so positions stay contiguous inside each tab
            // whatever order other types appear in.
            foreach (var _itemTemplate in _temp)
            {
                if (_itemTemplate.Value.Type == _itemContainer.Key)
                {
                    Vector3 _itemPos;
                    if (isSingleRow)
                    {
                        // Example: ItemSpace 100, horizontal, index 3 gives ItemOffset + (300, 0,
                        // 0).
                        _itemPos = this.ItemOffset + _index * _dragDirection * ItemSpace;
                    }
                    else
                    {
                        if (_index % 2 == 0) //第0个和第2个物品选项要放到第一排
                        {
                            // Example: indices 0 and 1 share column 0, indices 2 and 3 share
                            // column 1; even indices get the extra SecondRowOffset.
                            _itemPos = this.ItemOffset + (_index / 2) * _dragDirection * ItemSpace + SecondRowOffset;
                        }
                        else
                        {
                            _itemPos = this.ItemOffset + (_index / 2) * _dragDirection * ItemSpace;
                        }
                    }
                    
                    ScrollItem _scrollItem = ScrollItem.Generate(
                        this.ScrollItemPrefabPath,
                        _itemTemplate.Key,
                        _itemContainer.Value.TargetPage.transform,
                        _itemPos,
                        this.ItemDragValue
                    );

                    _scrollItem.OnTouchBegin += delegate (ScrollItem _item) {
                        if (this.OnItemTouchBegin != null)
                        {
                            this.OnItemTouchBegin(_item);
                        }
                    };

                    _scrollItem.OnTouchEnd += delegate (ScrollItem _item) {
                        if (this.OnItemTouchEnd != null)
                        {
                            this.OnItemTouchEnd(_item);
                        }
                    };

                    // The list is refreshed after a click only when an OnItemClick handler is
                    // attached; the same holds for drag-out below.
                    _scrollItem.OnClick += delegate (ScrollItem _item) {
                        if (this.OnItemClick != null)
                        {
                            this.OnItemClick(_item);
                            this.RefreshCurScrollList();
                        }
                    };

                    _scrollItem.OnDragOut += delegate (ScrollItem _item) {
                        if (this.OnItemDragOut != null)
                        {
                            this.OnItemDragOut(_item);
                            this.RefreshCurScrollList();
                        }
                    };

                    _scrollItem.OnMoving += delegate (ScrollItem _item, Vector3 _collisionPos) {
                        if (this.OnItemDraMove != null)
                        {
                            this.OnItemDraMove(_item, _collisionPos);
                        }
                    };

                    // OnMoveEnd needs a bool result; with no handler attached the item gets false.
                    _scrollItem.OnMoveEnd += delegate (ScrollItem _item, Vector3 _collisionPos) {
                        if (this.OnItemMoveEnd != null)
                        {
                            return this.OnItemMoveEnd(_item, _collisionPos);
                        }
                        return false;
                    };

                    _scrollItem.OnReturnBack += delegate (ScrollItem _item) {
                        if (this.OnItemBack != null)
                        {
                            this.OnItemBack(_item);
                        }
                    };

                    _scrollItem.OnDragOutAngleChange += delegate (ScrollItem _item) {
                        if(this.OnItemDragOutAngleChange != null) {
                            this.OnItemDragOutAngleChange(_item);
                        }
                    };

                    _scrollItem.index = _index;
                    _tempLocationScrollItems.Add(_scrollItem);
                    _index++;

                    // Raised after the item has its index and is in the list, once per created
                    // item.
                    if(this.ResolveDifferentType != null) {
                        this.ResolveDifferentType(_scrollItem);
                    }
                }
            }
            this.mLocationScrollItems.Add(_itemContainer.Key, _tempLocationScrollItems);

            // States are computed right after each tab's items exist, so items show correct locks
            // before any tab is clicked.
            ResetItemState(_itemContainer.Key);
        }

        // 设置动画需要的元素
        mCurItemType = string.Empty;
        mNewCheckBoxIndex = 0;
        // For each group, mNewItemIndex ends at the position of its first New item, or at its
        // count when none is New; mNewCheckBoxIndex counts the groups passed before the loop
        // stops.
        foreach (var _itemContainer in this.mLocationScrollItems)
        {
            mNewItemIndex = 0;
            for (int i = 0; i < _itemContainer.Value.Count; ++i)
            {
                if (_itemContainer.Value[i].CurState == ScrollItem.State.New)
                {
                    break;
                }
                mNewItemIndex++;
            }

            if (mNewCheckBoxKey != string.Empty)
            {
                break;
            }

            mNewCheckBoxIndex++;
        }

    }

    protected void InitDressType()
    {
        // Uses the first key as the dictionary enumerates it; First() throws when there are no
        // checkboxes.
        string _sciType = mLocationCheckBoxes.Keys.First();
        SetItemType(_sciType);
    }

    public event EventType ClickType;

    protected void OnClickTypeBtn(ScrollCheckBox sender)
    {
        // Clicking the tab already current does nothing, which also ignores clicks on the
        // selected-look button.
        if (this.mCurItemType == sender.ScrollItemKey)
        {
            return;
        }

        if (!sender.IsSelected)
        {
            Common.PlaySoundEffect("Common:003");
        }

        // Runs once per tab: IsChoosed stays true afterwards, so later visits keep the page's
        // scroll position instead of auto-scrolling again.
        if (!sender.IsSelected && !sender.IsChoosed)
        {
            UIScrollView _itemScrollView = sender.TargetPage.GetComponent<UIScrollView>();

            sender.TargetPage.SetActive(true);

            // 滚动到最新物品
            WJNGUITools.ScrollViewAutoScroll(_itemScrollView, 3);

            sender.IsChoosed = true;
        }

        this.mCurItemType = sender.ScrollItemKey;

        if (this.OnTypeChange != null)
        {
            this.OnTypeChange(this.mCurItemType);
        }

        if (this.OnTypeScrollView != null)
        {
            this.OnTypeScrollView(sender);
        }

        if (ClickType != null)
        {
            ClickType(sender);
        }

        this.RefreshCurScrollList();

    }

    /// <summary>
    /// OnClickTypeBtn is called while the box is still unselected so its sound and first-open
    /// branch run; setting IsSelected afterwards also deselects the other tabs.
    /// </summary>
    protected void SetItemType(string itemTypeStr)
    {
        OnClickTypeBtn(this.mLocationCheckBoxes[itemTypeStr]);
        this.mLocationCheckBoxes[itemTypeStr].IsSelected = true;
    }

    /// <summary>
    /// Decides each item's state in priority order: the key returned by OnQueryItem wins, then
    /// level limits, then lock and free-unlock rules, then the New or Normal choice.
    /// </summary>
    protected void ResetItemState(string itemTypeStr)
    {

        if (!this.mLocationScrollItems.ContainsKey(itemTypeStr))
        {
            return;
        }

        List<ScrollItem> _scrollItems = this.mLocationScrollItems[itemTypeStr];
        string _k = string.Empty;
        if (this.OnQueryItem != null)
        {
            _k = this.OnQueryItem(itemTypeStr);
        }

        for (int i = 0; i < _scrollItems.Count; ++i)
        {

            // An item counts as bought when either its own store entry or the "GetAll" entry has
            // been purchased.
            bool _BuyState = WJUtils.IsInAppPurchased(StoreTemplate.Tem(_scrollItems[i].Template.LockType).IapId,
                                                 StoreTemplate.Tem("GetAll").IapId);

            if (_scrollItems[i].Template.key == _k)
            {
                _scrollItems[i].CurState = ScrollItem.State.Selected;
                // The selected item loses its new mark, so it shows as Normal rather than New once
                // deselected.
                this.SetIsNewSign(_scrollItems[i].Template.key, false);
            }
            else
            {
                //如果与该物品对应关卡没有解锁，则该物品处于锁状态
                if (_scrollItems[i].Template.LevelCondition != string.Empty
                    && OnQueryLevel != null)
                {
                    string _tmpCondition = _scrollItems[i].Template.LevelCondition;
                    int _curLevel = this.OnQueryLevel();
                    // int.Parse throws on a non-numeric condition; example: level 4 with condition
                    // "5" gives LevelLimit and skips the remaining checks.
                    if (_curLevel < int.Parse(_tmpCondition))
                    {
                        _scrollItems[i].CurState = ScrollItem.State.LevelLimit;
                        continue;
                    }
                }

                // 特殊物品处理
                if (GetScrollItemLockState(_scrollItems[i]) && !_BuyState)
                {
                    //假如是男性脚印就直接解锁
                    if (GetFreePanel.IsMaleUnlock(_scrollItems[i].Template.key))
                    {
                        // No continue here, so the block below still sets the final state of this
                        // item.
                        _scrollItems[i].CurState = ScrollItem.State.Normal;
                    }
                    else if (!GetScrollItemGetFreeState(_scrollItems[i]) || !WJUtils.IsGetFreeUnlocked(_scrollItems[i].GetFreeKey))
                    {
                        // Reached when the item has no free option or its free unlock is not yet
                        // earned; "MaleRole" keys pass false to the video-ready check, all others
                        // pass true.
                        if (_scrollItems[i].Template.key.Contains("MaleRole"))
                        {
                            if (GetScrollItemGetFreeState(_scrollItems[i]) && WJUtils.IsGetFreeRewardVideoReady(false))
                            {
                                _scrollItems[i].CurState = ScrollItem.State.GetFree;
                                this.SetIsNewSign(_scrollItems[i].Template.key, true);
                            }
                            else
                            {
                                _scrollItems[i].CurState = ScrollItem.State.Locked;
                                this.SetIsNewSign(_scrollItems[i].Template.key, true);
                            }
                        }
                        else
                        {
                            if (GetScrollItemGetFreeState(_scrollItems[i]) && WJUtils.IsGetFreeRewardVideoReady(true))
                            {
                                _scrollItems[i].CurState = ScrollItem.State.GetFree;
                                this.SetIsNewSign(_scrollItems[i].Template.key, true);
                            }
                            else
                            {
                                _scrollItems[i].CurState = ScrollItem.State.Locked;
                                this.SetIsNewSign(_scrollItems[i].Template.key, true);
                            }
                        }
                        // Locked and GetFree items skip the New/Normal step and are flagged new so
                        // they show as New once unlocked.
                        continue;
                    }
                }

                // Only items that have a level condition or are lockable can show as New; all
                // others are always Normal.
                if (_scrollItems[i].Template.LevelCondition != string.Empty || GetScrollItemLockState(_scrollItems[i]))
                {
                    // The state from the previous pass is kept to detect an item that was GetFree
                    // until the video reward arrived.
                    ScrollItem.State _lastState = _scrollItems[i].CurState;

                    if (this.IsNewSign(_scrollItems[i].Template.key))
                    {
                        //检测是否已经购买商品或购买全部，且此时此item仍处于解锁状态则锁标志消失item重新上色
                        if (_BuyState)
                        {
                            _scrollItems[i].isLockState = false;
                        }
                        _scrollItems[i].CurState = ScrollItem.State.New;

                        if (_lastState == ScrollItem.State.GetFree)
                        {
                            // mPlayGetFreeKey is cleared on first match, so the sound and
                            // particles play once per reward.
                            if (_scrollItems[i].GetFreeKey == this.mPlayGetFreeKey)
                            {
                                this.mPlayGetFreeKey = string.Empty;

                                _scrollItems[i].isLockState = false;
                                _scrollItems[i].CurState = ScrollItem.State.New;

                                // The sound is not restarted while it is already playing, e.g.
                                // when several refreshes arrive close together.
                                if (!Common.IsPlaySoundEffect("Common:007"))
                                {
                                    Common.PlaySoundEffect("Common:007");
                                }

                                Common.ShowParticles("Particles/general/general_Unlock", _scrollItems[i].mIcon.gameObject);
                            }
                        }
                    } else {
                        _scrollItems[i].CurState = ScrollItem.State.Normal;
                    }
                }
                else
                {
                    _scrollItems[i].CurState = ScrollItem.State.Normal;
                }
            }
        }

    }

    public bool IsNewSign(string key)
    {
        // A key never written defaults to 1, so every item counts as new until SetIsNewSign(key,
        // false) stores 0.
        return (0 == PlayerPrefs.GetInt("IsNewSign_" + key, 1)) ? false : true;
    }

    public void SetIsNewSign(string key, bool isNew)
    {
        PlayerPrefs.SetInt("IsNewSign_" + key, (isNew ? 1 : 0));
        // Saved at once so the flag survives a crash or forced quit.
        PlayerPrefs.Save();
    }

    protected void OnNotityPurchased()
    {

        RefreshCurScrollList();
    }

    protected void OnNotityStoreClose()
    {
    }

    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        // 免费解锁用于观看视频的奖励型广告，因此需要增加购物积分
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();

        // Stored before the refresh so ResetItemState can match the item by its GetFreeKey.
        this.mPlayGetFreeKey = getFreeLockKey;

        this.RefreshCurScrollList();
    }

    public void RefreshCurScrollList()
    {
        // Before a tab is chosen mCurItemType is empty and nothing is refreshed.
        if (mCurItemType != string.Empty)
        {
            // 更新当前分类下的表情显示状态
            ResetItemState(mCurItemType);
        }
    }

    public void MoveComplete()
    {
        // Without a pending new tab, the first tab is selected and the tab strip auto-scrolls.
        if (mNewCheckBoxKey == string.Empty)
        {
            InitDressType();// 初始化装扮类型

            // 自动滚动 checkbox 到最新位置
            WJNGUITools.ScrollViewAutoScroll(mTypesScrollView, 3);
        }
        else
        {
            this.mCurItemType = mNewCheckBoxKey;
            this.mLocationCheckBoxes[this.mCurItemType].IsSelected = true;
            // Clearing IsChoosed makes the next click on this tab auto-scroll its page again.
            this.mLocationCheckBoxes[this.mCurItemType].IsChoosed = false;

            UIScrollView _itemScrollView = mLocationCheckBoxes[this.mCurItemType].TargetPage.GetComponent<UIScrollView>();
            this.mLocationCheckBoxes[this.mCurItemType].TargetPage.SetActive(true);

            // Scroll fractions are index over count; example: New item 3 of 12 moves to 0.25, tab
            // 2 of 8 to 0.25.
            WJNGUITools.MoveScrollView(_itemScrollView, this.mNewItemIndex / (float)this.mLocationScrollItems[this.mCurItemType].Count, 2);
            WJNGUITools.MoveScrollView(mTypesScrollView, this.mNewCheckBoxIndex / (float)this.mLocationCheckBoxes.Count, 2);
        }

    }

    public Dictionary<string, List<ScrollItem>> GetDicScrollItem()
    {
        return this.mLocationScrollItems;
    }

    /// <summary>
    /// When video get-free is enabled the _cn template flags are used instead of the plain ones;
    /// GetScrollItemGetFreeState below follows the same rule.
    /// </summary>
    protected bool GetScrollItemLockState(ScrollItem sender)
    {
        if (Common.IsEnableVideoGetFree())
        {
            return sender.Template.IsLocked_cn;
        }

        return sender.Template.IsLocked;
    }

    protected bool GetScrollItemGetFreeState(ScrollItem sender)
    {
        if (Common.IsEnableVideoGetFree())
        {
            return sender.Template.CanGetFree_cn;
        }

        return sender.Template.CanGetFree;
    }

    public void Show(ED_Void callBack = null)
    {
        Common.PlaySoundEffect("Common:14");
        if (arrow_show != null & arrow_hide != null)
        {
            arrow_show.SetActive(true);
            arrow_hide.SetActive(false);
        }
        // Show and Hide set curState and the arrows immediately, then tween the local position
        // over 0.3 s with OutCubic easing and call callBack on completion.
        this.curState = ContainerState.Show;
        this.transform.DOLocalMove(showPosition, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });

    }

    public void Hide(ED_Void callBack = null)
    {
        Common.PlaySoundEffect("Common:14");

        if (arrow_show != null & arrow_hide != null)
        {
            arrow_show.SetActive(false);
            arrow_hide.SetActive(true);
        }
        this.curState = ContainerState.Hide;
        this.transform.DOLocalMove(hidePosition, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });

    }

}
