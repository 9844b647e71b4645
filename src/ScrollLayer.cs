/*
 * Builds and maintains one scrolling list of ScrollItems whose template Type matches
 * ScrollItemType. Start lays the items out under the ItemsList child, forwards each item's events
 * through the layer's delegates, then sets every item's state. ResetItemState runs again each
 * second, after a store purchase, after a free reward video closes, and after an item click or
 * drag-out that a layer handler received. Each state is derived from the key returned by
 * OnQueryItem, the level from OnQueryLevel, in-app purchases, free-unlock flags and a per-key new
 * flag kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using DG.Tweening;

public class ScrollLayer : MonoBehaviour
{
    #region Members and Properties
    /// <summary>
    /// Passed to ScrollItem.Generate for every item built.
    /// </summary>
    public string ScrollItemPrefabPath = string.Empty;
    public string ScrollItemType = string.Empty;

    public Vector3 ItemOffset = Vector3.zero;
    /// <summary>
    /// Distance between consecutive items along the scroll axis.
    /// </summary>
    public float ItemSpace;
    /// <summary>
    /// Copied into each item as its MDragValue threshold.
    /// </summary>
    public Vector2 ItemDragValue = Vector2.zero;

    /// <summary>
    /// Copied into each item, replacing the item's own default of 25.
    /// </summary>
    [Tooltip("Min move distance")]
    public float moveMinDistance = 10;

    protected List<ScrollItem> mScrollItems;

    protected bool enable = true;
    /// <summary>
    /// Turning this off disables every icon's BoxCollider and the ItemsList scroll view. It
    /// iterates mScrollItems, which is only filled in Start.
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

            foreach (ScrollItem si in mScrollItems)
            {
                si.mIcon.GetComponent<BoxCollider>().enabled = enable;
                UIScrollView scroll = WJUtils.FindComponent<UIScrollView>(gameObject, "ItemsList");
                if (scroll)
                {
                    scroll.enabled = enable;
                }
                else
                {
                    Debug.LogError("No Drag Component");
                }
            }
        }
    }
    #endregion

    #region General
    /// <summary>
    /// See the end of InitItems for how it is set.
    /// </summary>
    protected int mNewItemIndex;

    /// <summary>
    /// 免费解锁后需要播放解锁动画的Key
    /// </summary>
    public string mPlayGetFreeKey = string.Empty;

    /// <summary>
    /// Asked for the key of the chosen item of a type; the item with that key becomes Selected.
    /// </summary>
    public delegate string QueryScrollItemKeyByType(string typeKey);
    public event QueryScrollItemKeyByType OnQueryItem;

    public delegate void EventNormal(ScrollItem item);
    /// <summary>
    /// Layer-wide handlers. InitItems subscribes a forwarding lambda to each item that reads these
    /// at call time, so assigning them later still reaches every item.
    /// </summary>
    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;

    public ScrollItem.EventMoving OnItemDraMove;

    public ScrollItem.EventCollision OnItemMoveEnd;

    public ScrollItem.EventNormal OnItemBack;

    /// <summary>
    /// False switches InitItems to a two-row layout.
    /// </summary>
    public bool isSingleRow = true;

    /// <summary>
    /// X shift given to even-numbered items in the two-row layout.
    /// </summary>
    public float RowDistance = 130f;

    /// <summary>
    /// Subscriptions are made in Awake and removed in OnDestroy, so a destroyed layer gets no store
    /// or reward callbacks.
    /// </summary>
    private void Awake()
    {
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        Store.OnHide += OnNotityStoreClose;
    }

    private void Start()
    {
        InitItems();
        // Re-evaluates all states every second, starting after one second, so changes such as
        // reward-video readiness appear without another event.
        InvokeRepeating("RefreshCurScrollList", 1, 1);
    }

    private void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;
    }
    public List<ScrollItem> GetScrollItems
    {
        get
        {
            return mScrollItems;
        }
    }

    /// <summary>
    /// Requires a descendant named ItemsList carrying a UIScrollView. Horizontal lists advance
    /// right and all others advance down.
    /// </summary>
    protected void InitItems()
    {
        Dictionary<string, ScrollItemTemplate> temps = ScrollItemTemplate.Dic();

        GameObject itemsRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ItemsList");

        Vector3 moveAxis = Vector3.zero;
        UIScrollView scrollView = itemsRoot.GetComponent<UIScrollView>();
        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            moveAxis = Vector3.right;
        }
        else
        {
            moveAxis = Vector3.down;
        }
        mScrollItems = new List<ScrollItem>();
        int offset = 0;
        // Dictionary enumeration order sets item order, and offset counts only matching templates.
        // In a vertical two-row list with ItemSpace 100 and RowDistance 130, offsets 0 to 3 land
        // at ItemOffset plus (130,0,0), (0,0,0), (130,-100,0) and (0,-100,0).
        foreach (var t in temps)
        {
            if (t.Value.Type == ScrollItemType)
            {
                Vector3 curOffset;

                if (isSingleRow)
                {
                    curOffset = ItemOffset + offset * moveAxis * ItemSpace;
                }
                else if (offset % 2 == 0)
                {
                    curOffset = ItemOffset + (offset / 2) * moveAxis * ItemSpace + new Vector3(RowDistance, 0, 0);
                }
                else
                {
                    curOffset = ItemOffset + (offset / 2) * moveAxis * ItemSpace;
                }
                ScrollItem si = ScrollItem.Generate(ScrollItemPrefabPath, t.Key, itemsRoot.transform, curOffset, ItemDragValue);
                si.OnTouchBegin += (_item) =>
                {
                    if (OnItemTouchBegin != null) OnItemTouchBegin(_item);
                };

                si.OnTouchEnd += (_item) =>
                {
                    if (OnItemTouchEnd != null) OnItemTouchEnd(_item);
                };

                // Click and drag-out trigger a state refresh only when a layer handler is set.
                si.OnClick += (_item) =>
                {
                    if (OnItemClick != null)
                    {
                        OnItemClick(_item);
                        RefreshCurScrollList();
                    }
                };

                si.OnDragOut += (_item) =>
                {
                    if (OnItemDragOut != null)
                    {
                        OnItemDragOut(_item);
                        RefreshCurScrollList();
                    }
                };

                si.OnMoving += (_item, _collisionPos) =>
                {
                    if (OnItemDraMove != null) OnItemDraMove(_item, _collisionPos);
                };

                // Without an OnItemMoveEnd handler every drop counts as false, and the icon is
                // reparented under its item.
                si.OnMoveEnd += (_item, _collisionPos) =>
                {
                    if (OnItemMoveEnd != null) return OnItemMoveEnd(_item, _collisionPos);
                    return false;
                };

                si.OnReturnBack += (_item) =>
                {
                    if (OnItemBack != null) OnItemBack(_item);
                };

                // The index is the item's position among matching items.
                si.index = offset;
                si.moveMinDistance = moveMinDistance;
                mScrollItems.Add(si);
                offset++;

                // Called once per item after it joins the list, before any state is set.
                if (ResolveDifferentType != null)
                {
                    ResolveDifferentType(si);
                }
            }
        }
        // States are set only once all items exist.
        ResetItemState();
        // Ends as 1 if any item is New and 0 otherwise, because the loop stops at the first New
        // item.
        mNewItemIndex = 0;
        for (int i = 0; i < mScrollItems.Count; i++)
        {
            if (mScrollItems[i].CurState == ScrollItem.State.New)
            {
                mNewItemIndex++;
                break;
            }
        }
    }

    /// <summary>
    /// The checks run in order of priority. The selected key wins and clears its new flag. Next
    /// comes the level gate. A lockable item that isn't purchased and isn't free-unlocked becomes
    /// GetFree when a reward video is ready, otherwise Locked, and its new flag is set. Level-gated
    /// or lockable items that pass show New while their flag is set; everything else is Normal.
    /// </summary>
    protected void ResetItemState()
    {
        string key = string.Empty;
        if (OnQueryItem != null)
        {
            key = OnQueryItem(ScrollItemType);
        }

        for (int i = 0; i < mScrollItems.Count; i++)
        {
            // A missing template stops the whole pass, so later items keep their previous state.
            if (mScrollItems[i].Template == null)
            {
                Debug.LogWarning("Templete null plz fix it");
                return;
            }
            // StoreTemplate needs entries for the item's LockType and for GetAll.
            bool isGetAll = WJUtils.IsInAppPurchased(StoreTemplate.Tem(mScrollItems[i].Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);

            if (mScrollItems[i].Template.key == key)
            {
                mScrollItems[i].CurState = ScrollItem.State.Selected;
                SetIsNewSign(mScrollItems[i].Template.key, false);
            }
            else
            {
                if (OnQueryLevel != null && mScrollItems[i].Template.LevelCondition != string.Empty)
                {
                    string itemlevel = mScrollItems[i].Template.LevelCondition;
                    int curLevel = OnQueryLevel();
                    // int.Parse throws on a non-numeric LevelCondition. For example, condition 10
                    // at level 7 gives LevelLimit and skips the checks below.
                    if (curLevel < int.Parse(itemlevel))
                    {
                        mScrollItems[i].CurState = ScrollItem.State.LevelLimit;
                        continue;
                    }
                }

                if (GetScrollItemLockState(mScrollItems[i]) && isGetAll == false
                    && !(GetScrollItemGetFreeState(mScrollItems[i]) && WJUtils.IsGetFreeUnlocked(mScrollItems[i].GetFreeKey)))
                {
                    if (GetScrollItemGetFreeState(mScrollItems[i]) && WJUtils.IsGetFreeRewardVideoReady(true, string.Empty))
                    {
                        //免费获取状态
                        mScrollItems[i].CurState = ScrollItem.State.GetFree;
                        SetIsNewSign(mScrollItems[i].Template.key, true);
                    }
                    else
                    {
                        mScrollItems[i].CurState = ScrollItem.State.Locked;
                        SetIsNewSign(mScrollItems[i].Template.key, true);
                    }
                }
                else if (mScrollItems[i].Template.LevelCondition != string.Empty || GetScrollItemLockState(mScrollItems[i]))
                {
                    // Captured before the write below, to detect a change from GetFree to New.
                    ScrollItem.State beforeState = mScrollItems[i].CurState;

                    if (IsNewSign(mScrollItems[i].Template.key))
                    {
                        if (isGetAll)
                        {
                            mScrollItems[i].isLockState = false;
                        }
                        mScrollItems[i].CurState = ScrollItem.State.New;
                        // Only the item whose GetFreeKey matches the key from OnNotityGetFree
                        // plays the unlock effect, and clearing the key makes it play once. New is
                        // written again after isLockState is cleared, in case the lock blocked the
                        // earlier write.
                        if (beforeState == ScrollItem.State.GetFree && mScrollItems[i].GetFreeKey == mPlayGetFreeKey)
                        {
                            mPlayGetFreeKey = string.Empty;
                            mScrollItems[i].isLockState = false;
                            mScrollItems[i].CurState = ScrollItem.State.New;
                            // The sound is started only when it isn't already playing.
                            if (!Common.IsPlaySoundEffect("Common:007"))
                            {
                                Common.PlaySoundEffect("Common:007");
                            }
                            Common.ShowParticles("Particles/general/general_Unlock", mScrollItems[i].mIcon.gameObject, 2f, false);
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

    public bool IsNewSign(string key)
    {
        // A key never stored counts as new, because the default is 1.
        int value = PlayerPrefs.GetInt("IsNewSign_" + key, 1);

        return value != 0;
    }

    public void SetIsNewSign(string key, bool isNew)
    {
        if (isNew)
        {
            PlayerPrefs.SetInt("IsNewSign_" + key, 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsNewSign_" + key, 0);
        }

        // Saved immediately, so the flag survives a restart.
        PlayerPrefs.Save();
    }

    #endregion

    #region Notification

    protected void OnNotityPurchased()
    {
        RefreshCurScrollList();
    }

    protected void OnNotityStoreClose()
    {

    }

    /// <summary>
    /// Stores the unlocked key so the refresh that follows can play the unlock effect on the
    /// matching item.
    /// </summary>
    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
        this.mPlayGetFreeKey = getFreeLockKey;
        RefreshCurScrollList();
    }

    public void RefreshCurScrollList()
    {
        ResetItemState();
    }

    public void MoveComplete()
    {
        UIScrollView scroll = WJUtils.FindComponent<UIScrollView>(gameObject, "ItemsList");
        WJNGUITools.ScrollViewAutoScroll(scroll, 3f, 0f);
    }

    /// <summary>
    /// Only toggles icon colliders; unlike Enabled, it leaves the scroll view and the enable flag
    /// untouched.
    /// </summary>
    public void SetItemsEnable(bool siActive)
    {
        foreach (ScrollItem si in mScrollItems)
        {
            si.mIcon.GetComponent<BoxCollider>().enabled = siActive;
        }
    }
    #endregion

    #region temp
    public delegate int QueryCurLevel();
    /// <summary>
    /// Consulted only for items with a LevelCondition; with no handler, no level gate applies.
    /// </summary>
    public event QueryCurLevel OnQueryLevel;

    public event EventNormal ResolveDifferentType;

    /// <summary>
    /// When Common.IsEnableVideoGetFree() is true, the _cn template flags are read, otherwise the
    /// plain ones. GetScrollItemGetFreeState follows the same rule.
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

    #endregion
}
