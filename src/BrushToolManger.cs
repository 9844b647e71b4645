/*
 * Wires the brush items found under the two NGUI tool containers into a touch-driven palette, and
 * keeps each item's lock state in step with level, purchases and reward videos. Awake collects the
 * items and gives each a template, key, drag offset and forwarding handlers, then works out their
 * states. Item events are passed on to the public delegate fields, so a caller can react to
 * touches, drags and drops. ResetItemState is the one place state is computed, and it runs again
 * whenever a purchase or a reward-video unlock is reported. New markers are stored per template
 * key in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BrushToolManger : MonoBehaviour
{
    /// <summary>
    /// UI根节点
    /// </summary>
    protected GameObject UI_Root;
    /// <summary>
    /// Filled in Awake from the NGUI object named Tool_01; its children become the first items in
    /// the list.
    /// </summary>
    [HideInInspector]
    public GameObject mBrushContainer001;
    [HideInInspector]
    public GameObject mBrushContainer002;
    /// <summary>
    /// Returns the player's current level, which ResetItemState compares with a template's
    /// LevelCondition.
    /// </summary>
    public delegate int QueryCurLevel();
    /// <summary>
    /// Given ScrollItemType, returns the key of the template now chosen; ResetItemState marks the
    /// matching item Selected.
    /// </summary>
    public delegate string QueryScrollItemKeyByType(string typeKey);

    /// <summary>
    /// 手指拖动...
    /// </summary>
    public float moveMinDistance = 10;
    public string ScrollItemType = string.Empty;
    /// <summary>
    /// Get-free key of the item most recently unlocked by a reward video; ResetItemState compares
    /// it with each item's GetFreeKey to play the unlock effect once, then clears it.
    /// </summary>
    public string mPlayGetFreeKey = string.Empty;
    /// <summary>
    /// Ends InitItems as 1 if any item is New and 0 otherwise, because the counting loop stops at
    /// the first match.
    /// </summary>
    protected int mNewItemIndex = 0;
    /// <summary>
    /// 手指拖动...
    /// </summary>
    public Vector2 dragValue = Vector2.zero;
    public event QueryScrollItemKeyByType OnQueryItem;
    public event QueryCurLevel OnQueryLevel;

    /// <summary>
    /// Each item event hooked in InitItems is passed on to these fields when they are set.
    /// </summary>
    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;
    public ScrollItem.EventMoving OnItemDraMove;
    public ScrollItem.EventCollision OnItemMoveEnd;
    public ScrollItem.EventNormal OnItemBack;
    /// <summary>
    /// 画笔列表(ID 与 模板文件一致  brush001,brush2).
    /// </summary>
    protected List<ScrollItem> brushList = new List<ScrollItem>();

    /// <summary>
    /// 颜色对应列表
    /// </summary>
    public Dictionary<string, string> originalColor = new Dictionary<string, string>();
    /// <summary>
    /// Order matters: the containers must be found before InitBrushList reads their children.
    /// Listeners added to OnQueryItem or OnQueryLevel after this point only take effect on the next
    /// refresh, because InitItems already computes states here.
    /// </summary>
    void Awake()
    {
        //在游戏开始时获取游戏界面的根节点(NGUI)
        UI_Root = WJNGUITools.GetActiveUIRootGameObject();
        mBrushContainer001 = GameUtils.FindNGUIGameObject("Tool_01");
        mBrushContainer002 = GameUtils.FindNGUIGameObject("Tool_02");
        // 初始化Item数据
        InitBrushList();
        InitItems();
        InitDictoryColor();


        // Subscribed here and removed in OnDestroy, so these class-level events stop calling into
        // this component once it is destroyed.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        Store.OnHide += OnNotityStoreClose;
    }

    protected void Start()
    {
        // Turns on the child named Selected under every item once, after Awake has filled the
        // list.
        foreach(ScrollItem item in brushList)
        {
            WJUtils.FindGameObjectByName(item.gameObject, "Selected").SetActive(true);
        }    
    }
    protected void OnDestory()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;
    }
    public void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;
    }
    
    
    /// <summary>
    /// Only direct children that carry a ScrollItem are added, those of Tool_01 first and then
    /// those of Tool_02, in hierarchy order. That order sets each item's index, key and drag
    /// direction in InitItems.
    /// </summary>
    protected void InitBrushList()
    {
        foreach(Transform children in mBrushContainer001.transform)
        {
            if (children.GetComponent<ScrollItem>())
            {
                brushList.Add(children.GetComponent<ScrollItem>());
            }
        }
        foreach (Transform children in mBrushContainer002.transform)
        {
            if (children.GetComponent<ScrollItem>())
            {
                brushList.Add(children.GetComponent<ScrollItem>());
            }
        }
    }
    /// <summary>
    /// 初始化Item数据
    /// </summary>
    protected void InitItems()
    {

        // Keys are built from the position in the list: i = 0 gives brush001 and i = 6 gives
        // brush007, which match the keys in originalColor.
        for (int i = 0; i < brushList.Count; i++) {
            //以下代码脚本动态为Prefab赋值
            string itemTemKey = "brush00" + (i + 1);

            //模版
            brushList[i].Template = ScrollItemTemplate.Tem(itemTemKey);
            //出现脚本
            brushList[i].enabled = true;
            //item拖动范围
            if (i<3)
            {
                // The first three items (i = 0 to 2) drag with the offset negated; a dragValue of
                // (40, 0) becomes (-40, 0) for them and stays (40, 0) for the rest.
                brushList[i].MDragValue = dragValue * -1f;
            }
            else
            {
                brushList[i].MDragValue = dragValue;
            }
            
            brushList[i].key = itemTemKey;
            brushList[i].OnTouchBegin +=(_item =>
            {
                if (OnItemTouchBegin != null)
                {
                    OnItemTouchBegin(_item);
                }
            });
            brushList[i].OnTouchEnd += (_item =>
            {
                if (OnItemTouchEnd != null)
                {
                    OnItemTouchEnd(_item);
                }

            });
            brushList[i].OnClick += (_item =>
            {
                if (OnItemClick != null)
                {
                    OnItemClick(_item);
                }

            });
            brushList[i].OnDragOut +=(_item =>
            {
                // Moves the brushBg sprite under the icon onto the icon's current panel. It is
                // removed from its old panel before the panel field changes, so the old panel no
                // longer holds it, and is then added to the new one.
                UISprite newSign = WJUtils.FindComponent<UISprite>(_item.mIcon.gameObject, "brushBg");
                if(newSign!=null)
                {
                    newSign.panel.RemoveWidget(newSign);
                    newSign.panel = _item.mIcon.panel;
                    newSign.panel.AddWidget(newSign);
                }
				if (OnItemDragOut != null)
				{
					OnItemDragOut(_item);
				}

			});
            brushList[i].OnMoving += ((_item, _collisionPos) =>
            {
                //move 中（主要是为了绘画）
                if (OnItemDraMove != null)
                {
                    OnItemDraMove(_item, _collisionPos);
                }

            });
            // The drop result comes from OnItemMoveEnd; with no listener set, the drop reports
            // false.
            brushList[i].OnMoveEnd += ((_item, _collisionPos) =>
            {
                //结束
                if (OnItemMoveEnd != null)
                {
                    return OnItemMoveEnd(_item, _collisionPos);
                }

                return false;
            });
            // The listener runs first, and only then is the brushBg sprite moved back onto the
            // icon's panel.
            brushList[i].OnReturnBack += (_item => {
                //item放手回位
                if (OnItemBack != null)
                {
                    OnItemBack(_item);
                }
                UISprite newSign = WJUtils.FindComponent<UISprite>(_item.mIcon.gameObject, "brushBg");
                if (newSign != null)
                {
                    newSign.panel.RemoveWidget(newSign);
                    newSign.panel = _item.mIcon.panel;
                    newSign.panel.AddWidget(newSign);
                }
            });

            brushList[i].index = i;
            //拖动范围  
            brushList[i].moveMinDistance = moveMinDistance;
        }

        // States are worked out only after every item has its template, because ResetItemState
        // reads Template and stops the whole pass at the first item that has none.
        ResetItemState();

        mNewItemIndex = 0;
        for (int i = 0; i < brushList.Count; i++)
        {
            if (brushList[i].CurState == ScrollItem.State.New)
            {
                mNewItemIndex++;
                break;
            }
        }
    }
    /// <summary>
    /// Plays a sound and slides both containers to fixed local X positions over 0.8 seconds with
    /// the overshooting OutBack ease.
    /// </summary>
    public void Show()
    {
        Common.PlaySoundEffect("Common:14");
        mBrushContainer001.transform.DOLocalMoveX(-505, 0.8f).SetEase(Ease.OutBack);
        mBrushContainer002.transform.DOLocalMoveX(543, 0.8f).SetEase(Ease.OutBack);
    }
    protected void InitDictoryColor()
    {
        // Maps each brush key to a stored string of underscore-separated values; brush004 maps to
        // an empty string. Dictionary.Add throws on a duplicate key, so this can run only once.
        originalColor.Add("brush001", "255_154_198");
        originalColor.Add("brush002", "0_255_255");
        originalColor.Add("brush003", "0_255_6");
        originalColor.Add("brush004", string.Empty);
        originalColor.Add("brush005", "205_31_68");
        originalColor.Add("brush006", "156_57_237");
        originalColor.Add("brush007", "30_29_29");
    }
    /// <summary>
    /// 重置每个Item的状态
    /// </summary>
    protected void ResetItemState()
    {
        // With no OnQueryItem listener, curKey stays empty, so no item is Selected unless its
        // template key is also empty.
        string curKey = string.Empty;
        if (OnQueryItem != null)
        {
            curKey = OnQueryItem(ScrollItemType);
        }

        for (int i = 0; i < brushList.Count; i++)
        {
            if (brushList[i].Template == null)
            {
                Debug.LogWarning("Templete null plz fix it");
                return;
            }

            // Counts as bought if either the store item for this template's LockType or the GetAll
            // bundle has been purchased.
            bool isBuyByApp = WJUtils.IsInAppPurchased(StoreTemplate.Tem(brushList[i].Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
            if (brushList[i].Template.key == curKey)
            {
                brushList[i].CurState = ScrollItem.State.Selected;
                SetIsNewSign(brushList[i].Template.key, false);
            }
            else
            {
                //等级解锁
                if (brushList[i].Template.LevelCondition != string.Empty)
                {
                    // Level gate: with LevelCondition "5" and a reported level of 3, the item
                    // becomes LevelLimit and skips every later rule. int.Parse throws if the
                    // condition is not a whole number, and with no listener the gate is skipped.
                    if (OnQueryLevel != null)
                    {

                        string level = brushList[i].Template.LevelCondition;
                        int scoreLevel = OnQueryLevel();
                        if (scoreLevel < int.Parse(level))
                        {
                            brushList[i].CurState = ScrollItem.State.LevelLimit;
                            continue;
                        }
                    }

                }
                //未解锁
                if (GetScrollItemLockState(brushList[i]) && !isBuyByApp)
                {
                    // A locked, unbought item avoids GetFree and Locked only if it can be got free
                    // and that key is already unlocked; the empty branch lets it fall through to
                    // the New or Normal rule below.
                    if (GetScrollItemGetFreeState(brushList[i]) && WJUtils.IsGetFreeUnlocked(brushList[i].GetFreeKey))
                    {
                    }
                    else if (GetScrollItemGetFreeState(brushList[i]) && WJUtils.IsGetFreeRewardVideoReady())
                    {
                        // Both GetFree and Locked set the new marker back to true, so the item
                        // shows as New once it is later unlocked.
                        brushList[i].CurState = ScrollItem.State.GetFree;
                        SetIsNewSign(brushList[i].Template.key, true);
                        continue;
                    }
                    else
                    {
                        brushList[i].CurState = ScrollItem.State.Locked;
                        SetIsNewSign(brushList[i].Template.key, true);
                        continue;
                    }
                }

                // Items gated by level or lock become New while their marker is still set, and
                // Normal otherwise; items with neither gate are always Normal.
                if (brushList[i].Template.LevelCondition != string.Empty || GetScrollItemLockState(brushList[i]))
                {
                    // Read before it is overwritten, so a change from GetFree to unlocked can be
                    // detected.
                    ScrollItem.State preState = brushList[i].CurState;
                    if (IsNewSign(brushList[i].Template.key))
                    {
                        //恢复购买后，item解锁
                        if (isBuyByApp)
                        {
                            brushList[i].isLockState = false;
                        }
                        brushList[i].CurState = ScrollItem.State.New;

                        if (preState == ScrollItem.State.GetFree)
                        {
                            // Only the item whose key came from the last reward-video callback
                            // plays the sound and particles. Clearing mPlayGetFreeKey stops later
                            // refreshes from repeating them.
                            if (brushList[i].GetFreeKey == mPlayGetFreeKey)
                            {
                                mPlayGetFreeKey = string.Empty;
                                brushList[i].isLockState = false;
                                brushList[i].CurState = ScrollItem.State.New;
                                Debug.Log("播放");
                                if (!Common.IsPlaySoundEffect("Common:007"))
                                {
                                    Common.PlaySoundEffect("Common:007");
                                }

                                Common.ShowParticles("Particles/general/general_Unlock", brushList[i].mIcon.gameObject, 2.0f, false);
                            }
                        }

                    }
                    else
                    {
                        brushList[i].CurState = ScrollItem.State.Normal;
                    }
                }
                else
                {
                    brushList[i].CurState = ScrollItem.State.Normal;
                }
            }
        }
    }
    public bool IsNewSign(string key)
    {
        // A key that was never written defaults to 1, so an item counts as new until SetIsNewSign
        // stores false.
        return PlayerPrefs.GetInt("IsNewSign_" + key, 1) == 0 ? false : true;
    }
    public void SetIsNewSign(string key, bool isNew)
    {
        // Saved at once so the marker outlives the session.
        PlayerPrefs.SetInt("IsNewSign_" + key, isNew ? 1 : 0);
        PlayerPrefs.Save();
    }

    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
        // The key is stored before the refresh so ResetItemState can match it and play the unlock
        // effect.
        mPlayGetFreeKey = getFreeLockKey;
        RefreshCurScrollList();
    }

    protected void OnNotityPurchased()
    {
        RefreshCurScrollList();
    }

    protected void OnNotityStoreClose()
    {
    }

    public void RefreshCurScrollList()
    {
        ResetItemState();
    }

    public void SetItemEnable(bool isActive)
    {
        foreach(ScrollItem item in brushList)
        {
            // Turns touch input on the items on or off by toggling each icon's BoxCollider; every
            // icon is expected to have one.
            item.mIcon.GetComponent<BoxCollider>().enabled = isActive;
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
