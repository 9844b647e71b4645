/*
 * Side scroll panel that builds one page of items per type check box found under "Types", relays
 * item events to outside handlers, and keeps each item's selected, level-limited, locked,
 * get-free, new or normal state current. Awake registers the check boxes and the store and
 * reward-video listeners. Start, which needs those check boxes, builds the items from
 * ScrollItemTemplate and then refreshes the current type every second. The current type, set by a
 * check box click, decides which list each refresh recomputes, and outside code supplies the
 * selected key and player level through OnQueryItem and OnQueryLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;
using DG.Tweening;

/// <summary>
/// 滚动条选择变色器
/// ==============
/// </summary>
public class TextureScrollContainer : MonoBehaviour
{
    public delegate string QueryScrollItemKeyByType(string typeKey);
    public event QueryScrollItemKeyByType OnQueryItem = null;//查询对应type当前钩选的key

    public delegate int QueryCurLevel();
    public event QueryCurLevel OnQueryLevel = null;//查询当前等级 - 是否等级受限

    public ScrollItem.EventNormal OnItemTouchBegin = null;
    public ScrollItem.EventNormal OnItemTouchEnd = null;
    public ScrollItem.EventNormal OnItemClick = null;
    public ScrollItem.EventNormal OnItemDragOut = null;//拖出了绘制区域
    public ScrollItem.EventMoving OnItemDraMove = null;
    public ScrollItem.EventCollision OnItemMoveEnd = null;//拖动滚动条里的sprite_moveEnd
    public ScrollItem.EventNormal OnItemBack = null;
    public ScrollItem.EventNormal OnItemDragOutAngleChange = null;


    public bool isPlaySound = false;
    public delegate void BtnTypeEvent(string typeString);
    public BtnTypeEvent OnTypeChange = null;

    public delegate void BtnTypeScroll(ScrollCheckBox checkbox);
    public BtnTypeScroll OnTypeScrollView = null;

    public string ScrollItemPrefabPath = string.Empty;// 滚动条 按钮的路径
    public Vector3 ItemOffset = Vector3.zero;
    public Vector2 ItemDragValue = Vector2.zero;
    public float ItemSpace;//item间距
    public bool isSingleRow = true;//显示样式 - 单行/双行      
    [Header("第二列的相对于第一列偏移量")]
    public Vector3 SecondRowOffset = Vector3.zero;
    [Header("ScrollContainer 显示的位置")]
    public Vector3 showPosition = Vector3.zero;
    [Header("ScrollContainer 隐藏的位置")]
    public Vector3 hidePosition = Vector3.zero;

    /// <summary>
    /// Set by Show and Hide; it stays None until either is called.
    /// </summary>
    [HideInInspector]
    public ContainerState curState;

    protected GameObject arrow_show;
    protected GameObject arrow_hide;
    protected string mCurItemType = string.Empty;
    protected Dictionary<string, ScrollCheckBox> mLocationCheckBoxes;
    protected Dictionary<string, List<ScrollItem>> mLocationScrollItems;
    protected int mNewCheckBoxIndex;
    protected int mNewItemIndex;
    protected string mNewCheckBoxKey = string.Empty;
    /// <summary>
    /// Get-free key of the last rewarded video; ResetItemState clears it once it has played the
    /// unlock effect on the matching item.
    /// </summary>
    protected string mPlayGetFreeKey = string.Empty;

    public enum ContainerState
    {
        None,
        Show,//只显示 不可操作
        Hide,//滚动条隐藏
    }

    //=================================

    void Awake()
    {
        SuperAwake();
    }


    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        SuperDestroy();
    }


    /// <summary>
    /// 初始化Check Box，绑定事件、addlistener
    /// </summary>
    protected virtual void SuperAwake()
    {
        // Must run before SuperStart, which reads mLocationCheckBoxes to build the items.
        InitCheckBoxes();

        //先由游戏继承的base里注册
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;

        Store.OnStorePurchasedCallback += new Store.EventStore(OnNotityPurchased);
        Store.OnHide += new Store.EventStore(OnNotityStoreClose);
    }

    protected virtual void SuperStart()
    {
        InitItems();


        //间隔1秒给滚动条刷新新旧图标
        InvokeRepeating("RefreshCurScrollList",1.0f,1.0f);

        arrow_show = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "arrow_show");
        arrow_hide = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "arrow_hide");
    }

    protected virtual void SuperDestroy()
    {
        // Removes the same three handlers so the static store and reward events do not call into a
        // destroyed container.
        Store.OnStorePurchasedCallback -= OnNotityPurchased;

        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;

        Store.OnHide -= OnNotityStoreClose;
    }

    /// <summary>
    /// 读取预设好在unity编辑器里"Types"下的scrollcheckbox们
    /// </summary>
    protected void InitCheckBoxes()
    {
        mLocationCheckBoxes = new Dictionary<string, ScrollCheckBox>();
        GameObject checkBoxesParent = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Types");
        for (int i = 0; i < checkBoxesParent.transform.childCount; i++)
        {
            ScrollCheckBox checkBox = checkBoxesParent.transform.GetChild(i).GetComponent<ScrollCheckBox>();
            if (checkBox != null)
            {
                // Keys come from each check box's ScrollItemKey, so a duplicate key makes Add
                // throw; children without a ScrollCheckBox are skipped.
                mLocationCheckBoxes.Add(checkBox.ScrollItemKey, checkBox);
                // Every page starts hidden and fully transparent; a page is activated only when
                // its type is first clicked or chosen by MoveComplete.
                checkBox.TargetPage.GetComponent<UIPanel>().alpha = 0;
                checkBox.TargetPage.SetActive(false);
                checkBox.OnClick += OnClickTypeBtn;
            }
        }
    }

    /// <summary>
    /// 创建各个滚动条的Item，并刷新锁定状态
    /// </summary>
    protected virtual void InitItems()
    {
        var itemDataCollection = ScrollItemTemplate.Dic();

        Vector3 vector3 = Vector3.zero;

        // Items stack downward. In single-row mode item n sits at ItemOffset + (0, -n·ItemSpace,
        // 0), so with ItemSpace 100, item 2 is 200 units below the first.
        vector3 = Vector3.down;

        mLocationScrollItems = new Dictionary<string, List<ScrollItem>>();
        foreach (var checkBoxItem in mLocationCheckBoxes)
        {
            List<ScrollItem> items = new List<ScrollItem>();//每一个section存在一个list
            int iconIndex = 0;
            // Every template is tested against every type, so an item appears under the check box
            // whose key equals its Type; a template whose Type matches no check box gets no item.
            foreach (var item in itemDataCollection)
            {
                if (item.Value.Type == checkBoxItem.Key)
                {
                    Vector3 tmpPos;
                    if (isSingleRow)
                    {
                        tmpPos = ItemOffset + iconIndex * vector3 * ItemSpace;//生成的位置
                    }
                    else
                    {
                        // Double-row mode pairs items by integer division: indexes 0 and 1 share
                        // row 0, and 2 and 3 share row 1, with even indexes also shifted by
                        // SecondRowOffset. With ItemSpace 100, index 3 lands at ItemOffset + (0,
                        // -100, 0).
                        if (iconIndex % 2 == 0)
                        {
                            tmpPos = ItemOffset + iconIndex / 2 * vector3 * ItemSpace + SecondRowOffset;
                        }
                        else
                        {
                            tmpPos = ItemOffset + iconIndex / 2 * vector3 * ItemSpace;
                        }
                    }

                    // Each item is created under its type's page, and its events are wrapped so
                    // outside handlers can be assigned or replaced later; each wrapper looks up
                    // the handler at the moment the event fires.
                    ScrollItem scrollItem = ScrollItem.Generate(ScrollItemPrefabPath, item.Key, checkBoxItem.Value.TargetPage.transform, tmpPos, ItemDragValue);//新建'滚动条里的Item'（btn）
                    //注册 父类来监听子视图 只暴露出必要的接口函数
                    scrollItem.OnTouchBegin += delegate (ScrollItem _item)
                    {
                        if (OnItemTouchBegin != null)
                        {
                            OnItemTouchBegin(_item);
                        }
                    };
                    scrollItem.OnTouchEnd += delegate (ScrollItem _item)
                    {
                        if (OnItemTouchEnd != null)
                        {
                            OnItemTouchEnd(_item);
                        }
                    };


                    //滚动条单击
                    scrollItem.OnClick += delegate (ScrollItem _item)
                    {
                        if (OnItemClick != null)
                        {
                            OnItemClick(_item);
                            // The refresh follows only when a handler exists, so the new selection
                            // shows without waiting for the timer.
                            RefreshCurScrollList();

                        }
                    };
                    //滚动条拖动了滚动条条
                    scrollItem.OnDragOut += delegate (ScrollItem _item)
                    {
                        if (OnItemDragOut != null)
                        {
                            OnItemDragOut(_item);
                            RefreshCurScrollList();
                        }
                    };

                    scrollItem.OnMoving += delegate (ScrollItem _item, Vector3 _collisionPos)
                    {
                        if (OnItemDraMove != null)
                        {
                            OnItemDraMove(_item, _collisionPos);
                        }
                    };
                    scrollItem.OnMoveEnd += delegate (ScrollItem _item, Vector3 _collisionPos)
                    {
                        if (OnItemMoveEnd != null)
                        {
                            return OnItemMoveEnd(_item, _collisionPos);
                        }
                        else
                        {
                            // With no move-end handler the item is told false.
                            return false;
                        }
                    };
                    scrollItem.OnReturnBack += delegate (ScrollItem _item)
                    {
                        if (OnItemBack != null)
                        {
                            OnItemBack(_item);
                        }
                    };
                    scrollItem.OnDragOutAngleChange += delegate (ScrollItem _item)
                    {
                        if (OnItemDragOutAngleChange != null)
                        {
                            OnItemDragOutAngleChange(_item);
                        }
                    };


                    scrollItem.index = iconIndex;
                    items.Add(scrollItem);
                    iconIndex++;
                    // Lets a listener adjust each item right after creation, once its index is
                    // already set.
                    if (ResolveDifferentType != null)
                    {
                        ResolveDifferentType(scrollItem);
                    }
                }
            }

            mLocationScrollItems.Add(checkBoxItem.Key, items);
            // States are computed right after the list is stored, because ResetItemState returns
            // early for a type not yet in mLocationScrollItems.
            ResetItemState(checkBoxItem.Key);//测试等级 以及解锁（等级限制 广告是否使用）
        }


        mCurItemType = string.Empty;
        mNewCheckBoxIndex = 0;
        // For each type in order, mNewItemIndex counts the items before the first one in the New
        // state, or all of them if none is New. The loop stops after the first type when
        // mNewCheckBoxKey is already non-empty; otherwise it ends with mNewCheckBoxIndex equal to
        // the number of types.
        foreach (KeyValuePair<string, List<ScrollItem>> item in mLocationScrollItems)
        {
            mNewItemIndex = 0;
            for (int j = 0; j < item.Value.Count; j++)
            {
                if (item.Value[j].CurState == ScrollItem.State.New)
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


    public void InitDressType()
    {
        // Selects the "Gem" type through the same path as a click; the dictionary lookup throws if
        // no check box has that key.
        SetItemType("Gem");
    }

   

    /// <summary>
    /// 显隐左侧滚动条
    /// </summary>
    /// <param name="callBack"></param>
    public void Show(ED_Void callBack = null)
    {
        Common.PlaySoundEffect("Common:14");
        if (arrow_show != null && arrow_hide != null)
        {
            arrow_show.SetActive(true);
            arrow_hide.SetActive(false);
        }
        // The state changes at once, before the 0.3 s slide finishes.
        curState = ContainerState.Show;
        transform.DOLocalMove(showPosition, 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack.Invoke();
            }
        });
    }

    public void Hide(ED_Void callBack = null)
    {
        Common.PlaySoundEffect("Common:14");
        if (arrow_show != null && arrow_hide != null)
        {
            arrow_show.SetActive(false);
            arrow_hide.SetActive(true);
        }
        curState = ContainerState.Hide;
        transform.DOLocalMove(hidePosition, 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            // The container destroys itself after sliding out; Unity defers the destruction to the
            // end of the frame, so the callback still runs.
            Destroy(gameObject);
            if (callBack != null)
            {
                callBack.Invoke();
            }
        });
    }

    public string CurItemType
    {
        get
        {
            return mCurItemType;
        }
    }

    public delegate void EventType(ScrollCheckBox sender);

    public event EventType ClickType;
    public delegate void EventNormal(ScrollItem item);

    public event EventNormal ResolveDifferentType;

    /// <summary>
    /// 主界面点击Header的按钮
    /// </summary>
    /// <param name="sender"></param>
    protected void OnClickTypeBtn(ScrollCheckBox sender)
    {
        // Clicking the current type again does nothing, so the events fire once per change of
        // type.
        if (mCurItemType == sender.ScrollItemKey)//避免重复刷新
        {
            return;
        }
        if (isPlaySound && !sender.IsSelected)
        {
            Common.PlaySoundEffect("P009:007");
        }


        //当前的page所在的滚动条位置，切换状态
        if (!sender.IsSelected && !sender.IsChoosed)
        {
            sender.TargetPage.SetActive(true);
            sender.IsChoosed = true;
        }


        //记实时状态
        mCurItemType = sender.ScrollItemKey;



        if (OnTypeChange != null)
        {
            OnTypeChange(mCurItemType);
        }

        if (OnTypeScrollView != null)
        {
            OnTypeScrollView(sender);
        }

        if (ClickType != null)
        {
            ClickType(sender);
        }

        //刷新当前滚动条
        RefreshCurScrollList();
    }

    protected void SetItemType(string itemTypeStr)
    {
        OnClickTypeBtn(mLocationCheckBoxes[itemTypeStr]);
        // IsSelected is set after the click path runs, so that path still treats the box as
        // unselected, plays the sound and activates the page.
        mLocationCheckBoxes[itemTypeStr].IsSelected = true;
    }


    //每一个滚动条里的item独立检测是否解锁
    protected void ResetItemState(string itemTypeStr)
    {
        if (!mLocationScrollItems.ContainsKey(itemTypeStr))
        {
            return;
        }

        List<ScrollItem> items = mLocationScrollItems[itemTypeStr];//获取滚动条数据

        string curKey = string.Empty;
        if (OnQueryItem != null)
        {
            // Without an OnQueryItem handler no selected key is known and curKey keeps its initial
            // value.
            curKey = OnQueryItem(itemTypeStr);
        }
        for (int i = 0; i < items.Count; i++)
        {
            // Purchase state combines the IAP of the item's lock type with the "GetAll" IAP. It
            // then lifts the lock check below and clears isLockState for new items.
            bool IsPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(items[i].Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);

            if (items[i].Template.key == curKey)
            {
                items[i].CurState = ScrollItem.State.Selected;
                SetIsNewSign(items[i].Template.key, false);
            }
            else
            {
                //测试等级
                if (items[i].Template.LevelCondition != string.Empty)
                {
                    if (OnQueryLevel != null)
                    {
                        string cdtLevel = items[i].Template.LevelCondition;
                        int curLevel = OnQueryLevel();

                        if (curLevel < int.Parse(cdtLevel))
                        {
                            items[i].CurState = ScrollItem.State.LevelLimit;
                            continue;
                        }
                    }
                }


                //广告是否获取得了free
                if (GetScrollItemLockState(items[i])&&!IsPurchased)
                {
                    if (GetFreePanel.IsUnlock(items[i].Template.key))
                    {
                        items[i].CurState = ScrollItem.State.Normal;
                    }
                    else
                    {
                        if (!GetScrollItemGetFreeState(items[i]) || !WJUtils.IsGetFreeUnlocked(items[i].GetFreeKey))
                        {
                            if (GetScrollItemGetFreeState(items[i]) && WJUtils.IsGetFreeRewardVideoReady(true, string.Empty))//为了确保能领能戴
                            {
                                items[i].CurState = ScrollItem.State.GetFree;
                                SetIsNewSign(items[i].Template.key, true);
                                continue;
                            }
                            else
                            {
                                items[i].CurState = ScrollItem.State.Locked;
                            }

                            SetIsNewSign(items[i].Template.key, true);
                            continue;
                        }
                    }
                }


                // Only level-gated or lockable items can show New; their saved new flag decides
                // between New and Normal.
                if (items[i].Template.LevelCondition != string.Empty || GetScrollItemLockState(items[i]))//仅仅用来show 新key
                {
                    ScrollItem.State lastState = items[i].CurState;
                    if (IsNewSign(items[i].Template.key))
                    {
                        if (IsPurchased)
                        {
                            items[i].isLockState = false;
                        }
                        items[i].CurState = ScrollItem.State.New;

                        // An item that was GetFree and matches the key recorded by OnNotityGetFree
                        // plays the unlock sound and particles; the recorded key is then cleared
                        // so the effect plays once.
                        if (lastState == ScrollItem.State.GetFree)
                        {
                            if (items[i].GetFreeKey != mPlayGetFreeKey)
                            {
                                continue;
                            }
                            mPlayGetFreeKey = string.Empty;

                            items[i].isLockState = false;
                            items[i].CurState = ScrollItem.State.New;


                            // The sound is skipped while it is already playing, so it does not
                            // overlap.
                            if (!Common.IsPlaySoundEffect("Common:007"))
                            {
                                Common.PlaySoundEffect("Common:007");
                            }

                            //套高亮粒子
                            Common.ShowParticles("Particles/general/general_Unlock", items[i].mIcon.gameObject, 2.0f, false);
                            continue;
                        }
                    }
                    else
                    {
                        items[i].CurState = ScrollItem.State.Normal;
                    }
                }
                else
                {
                    items[i].CurState = ScrollItem.State.Normal;//走到最后的选项就是 normal
                }
            }
        }
    }

    public bool IsNewSign(string key)
    {
        // The default read is 1, so a key that was never saved counts as new.
        return PlayerPrefs.GetInt("IsNewSign_" + key, 1) == 0 ? false : true;//读存档来判断是否new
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

    /// <summary>
    /// Runs when a reward video closes; the key is kept so the next refresh can match it to the
    /// item just unlocked.
    /// </summary>
    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();

        mPlayGetFreeKey = getFreeLockKey;

        RefreshCurScrollList();
    }

    public void RefreshCurScrollList()
    {
        // Does nothing until a type has been chosen.
        if (mCurItemType != string.Empty)
        {
            ResetItemState(mCurItemType);
        }
    }

    //滚动条的动画完成
    public void MoveComplete()
    {
        // Without a pending new type, "Sticker" is selected as if clicked. Otherwise the pending
        // type is shown directly, without firing the type events or refreshing the list.
        if (mNewCheckBoxKey == string.Empty)
        {
            SetItemType("Sticker");
        }
        else
        {
            mCurItemType = mNewCheckBoxKey;
            mLocationCheckBoxes[mCurItemType].IsSelected = true;
            mLocationCheckBoxes[mCurItemType].IsChoosed = false;
            mLocationCheckBoxes[mCurItemType].TargetPage.SetActive(true);
        }
    }

    public Dictionary<string, List<ScrollItem>> GetDicScrollItem()
    {
        return mLocationScrollItems;
    }

    protected bool GetScrollItemLockState(ScrollItem sender)
    {
        // Video get-free mode reads the _cn template columns and otherwise the standard ones;
        // GetScrollItemGetFreeState switches the same way.
        if (Common.IsEnableVideoGetFree())
            return sender.Template.IsLocked_cn;
        else
            return sender.Template.IsLocked;
    }

    protected bool GetScrollItemGetFreeState(ScrollItem sender)
    {
        if (Common.IsEnableVideoGetFree())
            return sender.Template.CanGetFree_cn;
        else
            return sender.Template.CanGetFree;
    }

}
