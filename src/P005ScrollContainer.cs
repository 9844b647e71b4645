/*
 * Builds a tabbed item picker. Each ScrollCheckBox under "Types" names a category and its page. At
 * start, one P005ScrollItem is created on that page for every ScrollItemTemplate of that category,
 * and the items' touch and drag events are forwarded to the public delegates. Clicking a type
 * button opens its page and makes it the current type. The current type's items are then re-rated
 * every second, and again after a purchase, a reward video close, an item click or a drag-out.
 * Each item becomes Selected, LevelLimit, GetFree, Locked, New or Normal, based on template flags,
 * purchases, level and a per-key "new" flag in PlayerPrefs. Show and Hide tween the whole
 * container between two local positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using DG.Tweening;

public class P005ScrollContainer : MonoBehaviour
{
    /// <summary>
    /// Gap between neighbouring items along the page's scroll direction; in two-row mode it is the
    /// gap between columns.
    /// </summary>
    public float ItemSpace;

    /// <summary>
    /// Maps each category key to its item prefab path; SuperAwake fills it, and InitItems looks up
    /// every created item's prefab here.
    /// </summary>
    public Dictionary<string, string> mScrollItemPathDic;

    public GameObject mTypes;

    /// <summary>
    /// Each of these item delegates is checked for null when an item event fires, so they can be
    /// assigned after the items exist.
    /// </summary>
    public P005ScrollItem.EventNormal OnItemTouchBegin;

    public P005ScrollItem.EventNormal OnItemTouchEnd;

    public P005ScrollItem.EventNormal OnItemClick;

    public P005ScrollItem.EventNormal OnItemDragOut;

    public P005ScrollItem.EventMoving OnItemDraMove;

    /// <summary>
    /// Its bool result is passed back to the item; with no listener the item gets false.
    /// </summary>
    public P005ScrollItem.EventCollision OnItemMoveEnd;

    public P005ScrollItem.EventNormal OnItemBack;

    public P005ScrollItem.EventNormal OnItemDragOutAngleChange;

    public BtnTypeEvent OnTypeChange;

    public BtnTypeScroll OnTypeScrollView;

    protected GameObject arrow_show;

    protected GameObject arrow_hide;

    /// <summary>
    /// Keyed by ScrollItemKey; its enumeration order decides which category InitDressType opens
    /// first.
    /// </summary>
    protected Dictionary<string, ScrollCheckBox> mLocationCheckBoxes;

    /// <summary>
    /// Items per category in template order, so an item's list position equals its index field.
    /// </summary>
    protected Dictionary<string, List<P005ScrollItem>> mLocationScrollItems;

    /// <summary>
    /// Used with mNewItemIndex as numerators of the scroll fractions in MoveComplete.
    /// </summary>
    protected int mNewCheckBoxIndex;

    protected int mNewItemIndex;

    protected UIScrollView mTypesScrollView;

    /// <summary>
    /// Local position of the first item on each page.
    /// </summary>
    public Vector3 ItemOffset = Vector3.zero;

    public Vector2 ItemDragValue = Vector2.zero;

    public bool isSingleRow = true;

    [Header("第二列的相对于第一列偏移量")]
    public Vector3 SecondRowOffset = Vector3.zero;

    [Header("ScrollContainer 显示的位置")]
    public Vector3 showPosition = Vector3.zero;

    [Header("ScrollContainer 隐藏的位置")]
    public Vector3 hidePosition = Vector3.zero;

    /// <summary>
    /// Empty means no category is chosen yet, and RefreshCurScrollList does nothing until one is.
    /// </summary>
    protected string mCurItemType = string.Empty;

    /// <summary>
    /// When empty, MoveComplete falls back to opening the first category.
    /// </summary>
    protected string mNewCheckBoxKey = string.Empty;

    /// <summary>
    /// GetFree key of the last reward video; ResetItemState consumes it once to play that item's
    /// unlock effect.
    /// </summary>
    protected string mPlayGetFreeKey = string.Empty;

    /// <summary>
    /// Should return the key of the chosen item for a category; that item is shown as Selected.
    /// </summary>
    public event QueryScrollItemKeyByType OnQueryItem;

    /// <summary>
    /// Current level, compared against each template's LevelCondition.
    /// </summary>
    public event QueryCurLevel OnQueryLevel;

    /// <summary>
    /// Unity callbacks forward to virtual methods so subclasses can extend each stage.
    /// </summary>
    private void Awake()
    {
        SuperAwake();
    }

    private void Start()
    {
        SuperStart();
    }

    private void OnDestroy()
    {
        SuperDestroy();
    }

    protected virtual void SuperAwake()
    {
        // Checkboxes must be collected here, before SuperStart, because InitItems reads
        // mLocationCheckBoxes and this dictionary.
        InitTypesScrollView();
        InitCheckBoxes();

        //因 IOS 解锁之后ICON上的动画需要删除，所以使用事件通知更新按钮
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        //购买完成，需要刷新列表按钮
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        // These static events are unsubscribed in SuperDestroy so a destroyed container is no
        // longer called.
        Store.OnHide += OnNotityStoreClose;
        mScrollItemPathDic = new Dictionary<string, string>();
        mTypes = WJUtils.FindGameObjectByName(gameObject, "Types");

        for (int i = 0; i < mTypes.transform.childCount; i++)
        {
            // Dictionary.Add throws ArgumentException if two children share a ScrollItemKey.
            if (mTypes.transform.GetChild(i).GetComponent<ScrollCheckBox>() != null)
            {
                string key = mTypes.transform.GetChild(i).GetComponent<ScrollCheckBox>().ScrollItemKey;
                string value = $"UI/Prefabs/P005/{key}Item";
                mScrollItemPathDic.Add(key, value);
            }
        }
    }

    protected virtual void SuperStart()
    {
        InitItems();
        // Invoked by name, first after one second and then every second, so GetFree states follow
        // reward video readiness.
        InvokeRepeating("RefreshCurScrollList", 1f, 1f);
        // Either arrow may be missing; Show and Hide only toggle them when both are found.
        arrow_show = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "arrow_show");
        arrow_hide = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "arrow_hide");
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
            return mCurItemType;
        }
    }

    /// <summary>
    /// Raised for each item right after its index is set, so listeners added after InitItems never
    /// see the items.
    /// </summary>
    public event EventNormal ResolveDifferentType;

    /// <summary>
    /// Every page starts invisible and inactive until its button is first clicked.
    /// </summary>
    protected void InitCheckBoxes()
    {
        mLocationCheckBoxes = new Dictionary<string, ScrollCheckBox>();
        GameObject gameObject = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Types");
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            ScrollCheckBox component = gameObject.transform.GetChild(i).GetComponent<ScrollCheckBox>();
            if (component != null)
            {
                mLocationCheckBoxes.Add(component.ScrollItemKey, component);
                component.TargetPage.GetComponent<UIPanel>().alpha = 0f;
                component.TargetPage.SetActive(false);
                component.TargetPage.GetComponent<UIScrollView>().Press(false);
                component.OnClick += OnClickTypeBtn;
            }
        }
    }

    protected void InitTypesScrollView()
    {
        mTypesScrollView = WJUtils.FindComponent<UIScrollView>(gameObject, "Types");
    }

    protected virtual void InitItems()
    {
        Dictionary<string, ScrollItemTemplate> dictionary = ScrollItemTemplate.Dic();
        // Only the first page holder's movement sets the layout direction for all categories:
        // Horizontal lays items rightward, anything else downward.
        GameObject gameObject = WJUtils.FindGameObjectByName(base.gameObject, "ItemsBoxs").transform.GetChild(0).gameObject;
        var component = gameObject.GetComponent<UIScrollView>();
        Vector3 offsetDir = Vector3.zero;
        if (component.movement == UIScrollView.Movement.Horizontal)
        {
            offsetDir = Vector3.right;
        }
        else
        {
            offsetDir = Vector3.down;
        }
        mLocationScrollItems = new Dictionary<string, List<P005ScrollItem>>();
        Debug.Log("mLocationCheckBoxes   ============ " + mLocationCheckBoxes.Count);
        foreach (KeyValuePair<string, ScrollCheckBox> keyValuePair in mLocationCheckBoxes)
        {
            var list = new List<P005ScrollItem>();
            var j = 0;
            foreach (KeyValuePair<string, ScrollItemTemplate> keyValuePair2 in dictionary)
            {
                if (keyValuePair2.Value.Type == keyValuePair.Key)
                {
                    Vector3 itemOffset;
                    //如果有两行，那么需要重新计算位置
                    if (isSingleRow)
                    {
                        // Example: ItemOffset zero, ItemSpace 200, horizontal, j = 3 gives (600,
                        // 0, 0).
                        itemOffset = ItemOffset + (float)j * offsetDir * ItemSpace;
                    }
                    else
                    {
                        //如果是偶数则是第一组
                        if (j % 2 == 0)
                        {
                            itemOffset = ItemOffset + (float)(j / 2) * offsetDir * ItemSpace + SecondRowOffset;
                        }
                        else
                        {
                            itemOffset = ItemOffset + (float)(j / 2) * offsetDir * ItemSpace;
                        }
                    }
                    string prefabPath = mScrollItemPathDic[keyValuePair2.Value.Type];
                    string key = keyValuePair2.Key;
                    Transform parent = keyValuePair.Value.TargetPage.transform;
                    P005ScrollItem scrollItem =
                        P005ScrollItem.Generate(prefabPath, key, parent, itemOffset, ItemDragValue);
                    scrollItem.OnTouchBegin += delegate(P005ScrollItem _item)
                    {
                        if (OnItemTouchBegin != null)
                        {
                            OnItemTouchBegin(_item);
                        }
                    };
                    scrollItem.OnTouchEnd += delegate(P005ScrollItem _item)
                    {
                        if (OnItemTouchEnd != null)
                        {
                            OnItemTouchEnd(_item);
                        }
                    };
                    scrollItem.OnClick += delegate(P005ScrollItem _item)
                    {
                        if (OnItemClick != null)
                        {
                            OnItemClick(_item);
                            // The list is refreshed only when a click listener exists, so a
                            // clicked item can change its Selected state.
                            RefreshCurScrollList();
                        }
                    };
                    scrollItem.OnDragOut += delegate(P005ScrollItem _item)
                    {
                        if (OnItemDragOut != null)
                        {
                            OnItemDragOut(_item);
                            RefreshCurScrollList();
                        }
                    };
                    scrollItem.OnMoving += delegate(P005ScrollItem _item, Vector3 _collisionPos)
                    {
                        if (OnItemDraMove != null)
                        {
                            OnItemDraMove(_item, _collisionPos);
                        }
                    };
                    scrollItem.OnMoveEnd += delegate(P005ScrollItem _item, Vector3 _collisionPos)
                    {
                        return OnItemMoveEnd != null && OnItemMoveEnd(_item, _collisionPos);
                    };
                    scrollItem.OnReturnBack += delegate(P005ScrollItem _item)
                    {
                        if (OnItemBack != null)
                        {
                            OnItemBack(_item);
                        }
                    };
                    scrollItem.OnDragOutAngleChange += delegate(P005ScrollItem _item)
                    {
                        if (OnItemDragOutAngleChange != null)
                        {
                            OnItemDragOutAngleChange(_item);
                        }
                    };
                    scrollItem.index = j;
                    list.Add(scrollItem);
                    j++;
                    if (ResolveDifferentType != null)
                    {
                        ResolveDifferentType(scrollItem);
                    }
                }
            }
            mLocationScrollItems.Add(keyValuePair.Key, list);
            // Each category is rated once at creation, so pages show correct states before their
            // first refresh.
            ResetItemState(keyValuePair.Key);
        }
    }

    /// <summary>
    /// Throws InvalidOperationException if no checkbox was found.
    /// </summary>
    protected void InitDressType()
    {
        var firstType = mLocationCheckBoxes.Keys.First<string>();
        SetItemType(firstType);
    }

    /// <summary>
    /// Reselecting the current type does nothing. The sound plays only for a button not yet
    /// selected. The page is activated and auto-scrolled only on its first opening; IsChoosed
    /// blocks repeats.
    /// </summary>
    protected void OnClickTypeBtn(ScrollCheckBox sender)
    {
        if (mCurItemType == sender.ScrollItemKey)
        {
            return;
        }
        if (!sender.IsSelected)
        {
            Common.PlaySoundEffect("Common:003");
        }
        if (!sender.IsSelected && !sender.IsChoosed)
        {
            UIScrollView scrollView = sender.TargetPage.GetComponent<UIScrollView>();
            sender.TargetPage.SetActive(true);
            WJNGUITools.ScrollViewAutoScroll(scrollView, 3f, 0f);
            sender.IsChoosed = true;
        }
        mCurItemType = sender.ScrollItemKey;
        if (OnTypeChange != null)
        {
            OnTypeChange(mCurItemType);
        }
        if (OnTypeScrollView != null)
        {
            OnTypeScrollView(sender);
        }
        RefreshCurScrollList();
    }

    /// <summary>
    /// IsSelected is set after the click, so the click still sees an unselected button and plays
    /// the sound and the first-open scroll.
    /// </summary>
    protected void SetItemType(string itemTypeStr)
    {
        OnClickTypeBtn(mLocationCheckBoxes[itemTypeStr]);
        mLocationCheckBoxes[itemTypeStr].IsSelected = true;
    }

    /// <summary>
    /// The order of checks matters: chosen item first, then level limit, then lock and GetFree,
    /// then the new flag. Unknown types are ignored.
    /// </summary>
    protected void ResetItemState(string itemTypeStr)
    {
        if (!mLocationScrollItems.ContainsKey(itemTypeStr))
        {
            return;
        }
        List<P005ScrollItem> items = mLocationScrollItems[itemTypeStr];
        string text = string.Empty;
        // Without a listener the key stays empty, so no item is Selected.
        if (OnQueryItem != null)
        {
            text = OnQueryItem(itemTypeStr);
        }
        for (int i = 0; i < items.Count; i++)
        {
            // An item counts as bought if either its own LockType product or the "GetAll" product
            // was purchased.
            bool isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(items[i].Template.LockType).IapId,
                StoreTemplate.Tem("GetAll").IapId);
            if (items[i].Template.key == text)
            {
                items[i].CurState = P005ScrollItem.State.Selected;
                SetIsNewSign(items[i].Template.key, false);
            }
            else
            {
                if (items[i].Template.LevelCondition != string.Empty && OnQueryLevel != null)
                {
                    string levelCondition = items[i].Template.LevelCondition;
                    int curLevel = OnQueryLevel();
                    // int.Parse throws if LevelCondition is not a whole number.
                    if (curLevel < int.Parse(levelCondition))
                    {
                        items[i].CurState = P005ScrollItem.State.LevelLimit;
                        continue;
                    }
                }
                // Locked items that are not bought stop here unless they can be got free and that
                // free unlock was already claimed.
                if (GetScrollItemLockState(items[i]) && !isPurchased)
                {
                    if (!GetScrollItemGetFreeState(items[i]) ||
                        !WJUtils.IsGetFreeUnlocked(items[i].GetFreeKey))
                    {
                        // A free-eligible item shows GetFree only while a reward video is ready;
                        // otherwise it shows Locked. Both keep the new flag on.
                        if (GetScrollItemGetFreeState(items[i]) &&
                            WJUtils.IsGetFreeRewardVideoReady(true, string.Empty))
                        {
                            items[i].CurState = P005ScrollItem.State.GetFree;
                            SetIsNewSign(items[i].Template.key, true);
                            continue;
                        }
                        items[i].CurState = P005ScrollItem.State.Locked;
                        SetIsNewSign(items[i].Template.key, true);
                        continue;
                    }
                }
                // Items that were never gated by level or lock are always Normal and never show
                // New.
                if (items[i].Template.LevelCondition != string.Empty ||
                    GetScrollItemLockState(items[i]))
                {
                    P005ScrollItem.State curState = items[i].CurState;
                    if (IsNewSign(items[i].Template.key))
                    {
                        if (isPurchased)
                        {
                            items[i].isLockState = false;
                        }
                        items[i].CurState = P005ScrollItem.State.New;
                        // The state read before it was overwritten tells whether this item was
                        // just freed from GetFree.
                        if (curState == P005ScrollItem.State.GetFree)
                        {
                            // The key is cleared so the sound and particles play once, only for
                            // the item whose video just finished.
                            if (items[i].GetFreeKey == mPlayGetFreeKey)
                            {
                                mPlayGetFreeKey = string.Empty;
                                items[i].isLockState = false;
                                items[i].CurState = P005ScrollItem.State.New;
                                if (!Common.IsPlaySoundEffect("Common:007"))
                                {
                                    Common.PlaySoundEffect("Common:007");
                                }
                                Common.ShowParticles("Particles/general/general_Unlock", items[i].mIcon.gameObject,
                                    2f, false);
                            }
                        }
                    }
                    else
                    {
                        items[i].CurState = P005ScrollItem.State.Normal;
                    }
                }
                else
                {
                    items[i].CurState = P005ScrollItem.State.Normal;
                }
            }
        }
    }

    public bool IsNewSign(string key)
    {
        // Keys never stored count as new because the default is 1.
        return PlayerPrefs.GetInt("IsNewSign_" + key, 1) != 0;
    }

    public void SetIsNewSign(string key, bool isNew)
    {
        PlayerPrefs.SetInt("IsNewSign_" + key, isNew ? 1 : 0);
        // Saved right away so the flag survives a crash or a quit.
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
    /// Stores the unlocked key so the next refresh can play that item's unlock effect.
    /// </summary>
    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
        mPlayGetFreeKey = getFreeLockKey;
        RefreshCurScrollList();
    }

    public void RefreshCurScrollList()
    {
        if (mCurItemType != string.Empty)
        {
            ResetItemState(mCurItemType);
        }
    }

    /// <summary>
    /// With no pending key it opens the first category and scrolls the type bar. Otherwise it
    /// selects the stored category directly, without OnClickTypeBtn, so OnTypeChange is not raised.
    /// It then scrolls by fractions: item 3 of 12 gives 0.25.
    /// </summary>
    public void MoveComplete()
    {
        if (mNewCheckBoxKey == string.Empty)
        {
            InitDressType();
            WJNGUITools.ScrollViewAutoScroll(mTypesScrollView, 3f, 0f);
        }
        else
        {
            mCurItemType = mNewCheckBoxKey;
            mLocationCheckBoxes[mCurItemType].IsSelected = true;
            mLocationCheckBoxes[mCurItemType].IsChoosed = false;
            UIScrollView pageScrollView = mLocationCheckBoxes[mCurItemType].TargetPage.GetComponent<UIScrollView>();
            float itemProgress = mNewItemIndex / (float)mLocationScrollItems[mCurItemType].Count;
            mLocationCheckBoxes[mCurItemType].TargetPage.SetActive(true);
            WJNGUITools.MoveScrollView(pageScrollView, itemProgress, 2f);
            WJNGUITools.MoveScrollView(mTypesScrollView, mNewCheckBoxIndex / (float)mLocationCheckBoxes.Count, 2f);
        }
    }

    /// <summary>
    /// When video GetFree is enabled, the _cn template flags decide lock and GetFree; otherwise the
    /// plain flags do.
    /// </summary>
    protected bool GetScrollItemLockState(P005ScrollItem sender)
    {
        return Common.IsEnableVideoGetFree() ? sender.Template.IsLocked_cn : sender.Template.IsLocked;
    }

    protected bool GetScrollItemGetFreeState(P005ScrollItem sender)
    {
        return Common.IsEnableVideoGetFree() ? sender.Template.CanGetFree_cn : sender.Template.CanGetFree;
    }

    #region 显示隐藏 ScrollMask
    /// <summary>
    /// Slides to showPosition over 0.3 s with OutSine and runs the optional callback when the tween
    /// completes.
    /// </summary>
    public void Show(ED_Void callBack = null)
    {
        if (arrow_show != null && arrow_hide != null)
        {
            arrow_show.SetActive(true);
            arrow_hide.SetActive(false);
        }
        Common.PlaySoundEffect("Common:14");
        transform.DOLocalMove(showPosition, 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    /// <summary>
    /// Mirrors Show, swapping which arrow is visible and sliding to hidePosition.
    /// </summary>
    public void Hide(ED_Void callBack = null)
    {
        if (arrow_show != null && arrow_hide != null)
        {
            arrow_show.SetActive(false);
            arrow_hide.SetActive(true);
        }
        Common.PlaySoundEffect("Common:14");
        transform.DOLocalMove(hidePosition, 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }
    #endregion

    /// <summary>
    /// Receives the key of the newly chosen category.
    /// </summary>
    public delegate void BtnTypeEvent(string typeString);

    public delegate void BtnTypeScroll(ScrollCheckBox checkBox);

    public delegate void EventNormal(P005ScrollItem item);

    /// <summary>
    /// Returns the player's level used for LevelCondition checks.
    /// </summary>
    public delegate int QueryCurLevel();

    /// <summary>
    /// Maps a category key to the key of its chosen item.
    /// </summary>
    public delegate string QueryScrollItemKeyByType(string typeKey);
}
