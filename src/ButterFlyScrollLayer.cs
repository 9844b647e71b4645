/*
 * Builds a list of items at runtime from every ScrollItemTemplate whose Type matches
 * ScrollItemType, lays them out in one or two columns under the ItemsList child, and keeps each
 * item's lock state current. Start creates the items and then runs ResetItemState every second,
 * and purchase and reward-video events also trigger it. Item touch, drag and drop events are
 * passed on to the public delegate fields, and clicks and drag-outs also cause a refresh. The new
 * markers are PlayerPrefs entries keyed by template key, so anything else using the same keys
 * shares them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButterFlyScrollLayer : MonoBehaviour
{
    public delegate int QueryCurLevel();
    public delegate string QueryScrollItemKeyByType(string typeKey);
    /// <summary>
    /// ResolveDifferentType uses this signature and is raised once for each generated item after it
    /// is wired up and added, so a listener can adjust items by type.
    /// </summary>
    public delegate void EventNormal(ScrollItem item);

    /// <summary>
    /// Resource path handed to ScrollItem.Generate for every item.
    /// </summary>
    public string ScrollItemPrefabPath = string.Empty;
    public string ScrollItemType = string.Empty;

    /// <summary>
    /// item水平偏离值.
    /// </summary>
    public float ItemSpace;

    /// <summary>
    /// item偏离值.
    /// </summary>
    public Vector3 ItemOffset = Vector3.zero;

    /// <summary>
    /// 手指拖动item添加的偏离值.
    /// </summary>
    public Vector2 ItemDragValue = Vector2.zero;

    /// <summary>
    /// 手指拖动item的最小距离.
    /// </summary>
    [Tooltip("Min move distance")]
    public float moveMinDistance = 10;

    /// <summary>
    /// Null until Start runs InitItems; Enabled, SetItemsEnable and GetScrollItems all rely on it
    /// already being built.
    /// </summary>
    protected List<ScrollItem> mScrollItems;
    protected bool enable = true;
    /// <summary>
    /// Get-free key from the last reward-video callback; ResetItemState plays the unlock effect for
    /// the item whose GetFreeKey matches it, then clears it.
    /// </summary>
    public string mPlayGetFreeKey = string.Empty;
    /// <summary>
    /// Ends InitItems as 1 if any item is New and 0 otherwise, because the counting loop stops at
    /// the first match.
    /// </summary>
    protected int mNewItemIndex = 0;
    /// <summary>
    /// When false, items alternate between two columns; see the layout in InitItems.
    /// </summary>
    public bool isSingleRow = true;
    /// <summary>
    /// 双行的距离
    /// </summary>
    public float RowDistance = 130f;

    //等级条件
    public event QueryScrollItemKeyByType OnQueryItem;
    public event QueryCurLevel OnQueryLevel;
    public event EventNormal ResolveDifferentType;

    #region Event
    /// <summary>
    /// Item按下事件
    /// </summary>
    public ScrollItem.EventNormal OnItemTouchBegin;

    /// <summary>
    /// Item放手事件
    /// </summary>
    public ScrollItem.EventNormal OnItemTouchEnd;

    /// <summary>
    /// Item点击事件
    /// </summary>
    public ScrollItem.EventNormal OnItemClick;


    public ScrollItem.EventNormal OnItemDragOut;

    /// <summary>
    /// Item拖动事件
    /// </summary>
    public ScrollItem.EventMoving OnItemDraMove;

    /// <summary>
    /// Item移动结束事件(拖动后放手触发)
    /// </summary>
    public ScrollItem.EventCollision OnItemMoveEnd;

    /// <summary>
    /// Item回位事件
    /// </summary>
    public ScrollItem.EventNormal OnItemBack;

    #endregion

    /// <summary>
    /// Setting this also toggles every icon's BoxCollider, so it must not be set before Start has
    /// created the items.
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
            foreach (ScrollItem item in mScrollItems)
            {
                item.mIcon.GetComponent<BoxCollider>().enabled = enable;
            }
        }
    }

    void Awake()
    {
        // Subscribed in Awake, before the items exist, and removed in OnDestroy so these events
        // stop calling into a destroyed component.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        Store.OnHide += OnNotityStoreClose;
	}

	void Start()
    {
        InitItems();
        // Refreshes every second after a one-second delay, so changes that raise no event here,
        // such as reward-video readiness, are picked up by polling.
        InvokeRepeating("RefreshCurScrollList", 1.0f, 1.0f);
    }

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;

    }

    /// <summary>
    /// Returns the live list rather than a copy, so any change a caller makes affects this layer.
    /// </summary>
    public List<ScrollItem> GetScrollItems
    {
        get
        {
            return mScrollItems;
        }
    }

    /// <summary>
    /// 初始化Item数据
    /// </summary>
    protected void InitItems()
    {
        //获取Item模板生成Prefab
        Dictionary<string, ScrollItemTemplate> mItemTemplateDic = ScrollItemTemplate.Dic();
        //获取item列表节点
        GameObject mItemsList = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ItemsList");

        //以下代码为根据item列表节点下，生成Item的代码
        Vector3 direction = Vector3.zero;
        //根据列表生成Item横向布局.
        direction = Vector3.down;

        //item排版
        mScrollItems = new List<ScrollItem>();
        // Counts only templates of the matching type, and becomes each item's layout slot and its
        // index.
        int index = 0;
        // Items are created in the order the template dictionary enumerates them.
        foreach (KeyValuePair<string,ScrollItemTemplate> item in mItemTemplateDic)
        {
            if (item.Value.Type == ScrollItemType)
            {
                Vector3 currentOffset;
                if (isSingleRow)
                {
                    // Single column: with ItemSpace 100, index 2 sits at ItemOffset plus (0, -200,
                    // 0).
                    currentOffset = ItemOffset + index * direction * ItemSpace;
                }
                else
                {
                    // Two columns share row index / 2: with ItemSpace 100, index 2 and index 3
                    // both go 100 down, but the even one is also shifted RowDistance along X, for
                    // example 130 to the right.
                    if (index % 2 == 0)
                    {
                        currentOffset = ItemOffset + (index / 2) * direction * ItemSpace + new Vector3(RowDistance, 0f, 0f);
                    }
                    else
                    {
                        currentOffset = ItemOffset + (index / 2) * direction * ItemSpace;
                    }
                }
                
                // Creates the item from the prefab path under ItemsList at the computed offset,
                // and passes it the shared drag value.
                ScrollItem tempScrollItem = ScrollItem.Generate(ScrollItemPrefabPath, item.Key, mItemsList.transform, currentOffset, ItemDragValue);
                
                tempScrollItem.OnTouchBegin += (_item =>
                {
                    if (OnItemTouchBegin != null)
                    {
                        OnItemTouchBegin(_item);
                    }
                });
                tempScrollItem.OnTouchEnd += (_item =>
                {
                    if (OnItemTouchEnd != null)
                    {
                        OnItemTouchEnd(_item);
                    }

                });
                // Unlike the other forwarding handlers, click and drag-out also refresh every
                // state after the listener runs, but only when a listener is set.
                tempScrollItem.OnClick += (_item =>
                {
                    if (OnItemClick != null)
                    {
                        OnItemClick(_item);
                        RefreshCurScrollList();
                    }
                        
                });
                tempScrollItem.OnDragOut += (_item =>
                {
                    if (OnItemDragOut != null)
                    {
                        OnItemDragOut(_item);
                        RefreshCurScrollList();
                    }
                        
                });
                tempScrollItem.OnMoving += ((_item, _collisionPos) =>
                {
                    //move 中（主要是为了绘画）
                    if (OnItemDraMove != null)
                    {
                        OnItemDraMove(_item, _collisionPos);
                    }

                });
                tempScrollItem.OnMoveEnd += ((_item, _collisionPos) =>
                {
                    //结束
                    if (OnItemMoveEnd != null)
                    {
                        // The drop result comes from OnItemMoveEnd; with no listener set, the drop
                        // reports false.
                        return OnItemMoveEnd(_item, _collisionPos);
                    }

                    return false;
                });
                tempScrollItem.OnReturnBack += (_item => {
                    //item放手回位
                    if (OnItemBack != null)
                    {
                        OnItemBack(_item);
                    }
                });

                tempScrollItem.index = index;

                tempScrollItem.moveMinDistance = moveMinDistance;

                mScrollItems.Add(tempScrollItem);
                index++;

                if (ResolveDifferentType != null)
                {
                    ResolveDifferentType(tempScrollItem);
                }
            }
        }
        
        // States are worked out only after every item exists, because ResetItemState stops the
        // whole pass at the first item without a template.
        ResetItemState();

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
    /// 重置每个Item的状态
    /// </summary>
    protected void ResetItemState()
    {
        string curKey = string.Empty;
        if (OnQueryItem != null)
        {
            // With no OnQueryItem listener, curKey stays empty, so no item is Selected unless its
            // template key is also empty.
            curKey = OnQueryItem(ScrollItemType);
        }

        for (int i = 0; i < mScrollItems.Count; i++)
        {
            if (mScrollItems[i].Template == null)
            {
                Debug.LogWarning("Templete null plz fix it");
                return ;
            }

            // Counts as bought if either the store item for this template's LockType or the GetAll
            // bundle has been purchased.
            bool isBuyByApp = WJUtils.IsInAppPurchased(
                                  StoreTemplate.Tem(mScrollItems[i].Template.LockType).IapId,
                                  StoreTemplate.Tem("GetAll").IapId);
            if (mScrollItems[i].Template.key == curKey)
            {
                mScrollItems[i].CurState = ScrollItem.State.Selected;
                SetIsNewSign(mScrollItems[i].Template.key, false);
            }
            else
            {

                //等级解锁
                if (mScrollItems[i].Template.LevelCondition != string.Empty)
                {
                    // Level gate: with LevelCondition "5" and a reported level of 3, the item
                    // becomes LevelLimit and skips the later rules. int.Parse throws on a
                    // non-numeric condition, and with no listener the gate is skipped.
                    if (OnQueryLevel != null)
                    {

                        string level = mScrollItems[i].Template.LevelCondition;
                        int scoreLevel = OnQueryLevel();
                        if (scoreLevel < int.Parse(level))
                        {
                            mScrollItems[i].CurState = ScrollItem.State.LevelLimit;
                            continue;
                        }
                    }

                }

                //未解锁
                if (GetScrollItemLockState(mScrollItems[i]) && !isBuyByApp)
                {
                    // The empty branch lets a locked item that has already been got free fall
                    // through to the New or Normal rule below.
                    if (GetScrollItemGetFreeState(mScrollItems[i]) && WJUtils.IsGetFreeUnlocked(mScrollItems[i].GetFreeKey))
                    {
                    }
                    else if (GetScrollItemGetFreeState(mScrollItems[i]) && WJUtils.IsGetFreeRewardVideoReady())
                    {
                        // GetFree and Locked both set the new marker back to true, so the item
                        // shows as New once it is unlocked.
                        mScrollItems[i].CurState = ScrollItem.State.GetFree;
                        SetIsNewSign(mScrollItems[i].Template.key, true);
                        continue;
                    }
                    else
                    {
                        mScrollItems[i].CurState = ScrollItem.State.Locked;
                        SetIsNewSign(mScrollItems[i].Template.key, true);
                        continue;
                    }
                }


                // Gated items become New while their marker is set and Normal otherwise; items
                // with no level or lock gate are always Normal.
                if (mScrollItems[i].Template.LevelCondition != string.Empty || GetScrollItemLockState(mScrollItems[i]))
                {
                    // Read before it is overwritten, so a change from GetFree to unlocked can be
                    // detected.
                    ScrollItem.State preState = mScrollItems[i].CurState;
                    if (IsNewSign(mScrollItems[i].Template.key))
                    {
                        //恢复购买后，item解锁
                        if (isBuyByApp)
                        {
                            mScrollItems[i].isLockState = false;
                        }
                        mScrollItems[i].CurState = ScrollItem.State.New;

                        if (preState == ScrollItem.State.GetFree)
                        {
                            // Only the item matching the last reward-video key plays the effect,
                            // and clearing the key stops the one-second refresh from repeating it.
                            if (mScrollItems[i].GetFreeKey == mPlayGetFreeKey)
                            {
                                mPlayGetFreeKey = string.Empty;
                                mScrollItems[i].isLockState = false;
                                mScrollItems[i].CurState = ScrollItem.State.New;
                                if (!Common.IsPlaySoundEffect("Common:007"))
                                {
                                    Common.PlaySoundEffect("Common:007");
                                }

                                Common.ShowParticles("Particles/general/general_Unlock", mScrollItems[i].mIcon.gameObject, 2.0f, false);
                            }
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
        // A key that was never written defaults to 1, so an item counts as new until it is marked
        // otherwise.
        return PlayerPrefs.GetInt("IsNewSign_" + key, 1) == 0 ? false : true;
    }
    public void SetIsNewSign(string key, bool isNew)
    {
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
    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
        // The key is stored before the refresh so ResetItemState can match it and play the unlock
        // effect.
        mPlayGetFreeKey = getFreeLockKey;
        RefreshCurScrollList();
    }

    public void RefreshCurScrollList()
    {
        ResetItemState();
    }

    public void MoveComplete()
    {
    }

    public void SetItemsEnable(bool siActive)
    {
        foreach (ScrollItem item in mScrollItems)
        {
            // Toggles each icon's BoxCollider, the same way the Enabled setter does, but without
            // updating the enable field.
            item.mIcon.GetComponent<BoxCollider>().enabled = siActive;
        }
    }

    /// <summary>
    /// When Common.IsEnableVideoGetFree() is true, the _cn template flags are read instead of the
    /// plain ones; GetScrollItemGetFreeState chooses between the CanGetFree flags the same way.
    /// </summary>
    protected bool GetScrollItemLockState(ScrollItem sender)
    {
        if (Common.IsEnableVideoGetFree())
        {
            return sender.Template.IsLocked_cn;
        }
        else
        {
            return sender.Template.IsLocked;
        }
    }

    protected bool GetScrollItemGetFreeState(ScrollItem sender)
    {
        if (Common.IsEnableVideoGetFree())
        {
            return sender.Template.CanGetFree_cn;
        }
        else
        {
            return sender.Template.CanGetFree;
        }
    }
}
