/*
 * Builds and runs a rotating item picker. Each RotateCheckBox child of RotateList owns a target
 * page, and every ScrollItemTemplate row whose Type equals a checkbox key is spawned onto that
 * page. Item touch, click, drag and drop events are passed on through the public delegates, and
 * clicks and drag-outs also refresh item states. ResetItemState gives each item a Selected,
 * LevelLimit, GetFree, Locked, New or Normal state from owner queries, purchases, video unlocks
 * and PlayerPrefs flags, and it reruns every second and after purchases or reward videos. Show and
 * Hide tween the panels, with Show ending in MoveComplete to open a type, while JudgeIsOut and
 * DealSide limit the wheel rotation that RotateDrag drives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class RotateContainer : MonoBehaviour
{
	/// <summary>
	/// Raised by OnClickTypeBtn with the newly chosen checkbox key after the current type has
	/// changed.
	/// </summary>
	public delegate void BtnTypeEvent(string typeString);
	public BtnTypeEvent OnTypeChange;

	//激活部件事件，参数1为哪个类型索引，参数2进来的激活部件，参数3期待部件，前两个参数决定了下一个部件的类型
	public ScrollItem.EventNormal OnItemTouchBegin;
	//item点击结束（不是stop，目前做法使用stop，没有找到点击结束的方法）
	public ScrollItem.EventNormal OnItemTouchEnd;

	//item被点击返回
	public ScrollItem.EventNormal OnItemClick;
	//item离开原处
	public ScrollItem.EventNormal OnItemDragOut;
	//拖动item
	public ScrollItem.EventMoving OnItemDraMove;
	//拖动结束
	public ScrollItem.EventCollision OnItemMoveEnd;
	//回到原位
	public ScrollItem.EventNormal OnItemBack;
	
	//查找当前应该激活的item
	public delegate string QueryScrollItemKeyByType(string typeKey);
	/// <summary>
	/// Asked for the key of the item currently in use for a type; the matching item becomes
	/// Selected. With no handler the key stays empty.
	/// </summary>
	public event QueryScrollItemKeyByType OnQueryItem;
    public delegate int QueryCurLevel();
    /// <summary>
    /// Supplies the player level that is compared with each item's LevelCondition; with no handler
    /// the level check is skipped.
    /// </summary>
    public event QueryCurLevel OnQueryLevel;

	public string ScrollItemPrefabPath = "";
	//Item表格配置文件
	public Vector3 ItemOffset = Vector3.zero;
	//与实际位置的偏移，针对item拖动，并非位置的偏移
	public Vector2 ItemDragValue = Vector2.zero;
	/// <summary>
	/// Horizontal gap between items on a page: item n sits at ItemOffset plus n times this value on
	/// x.
	/// </summary>
	public float ItemSpace;
	#region INNER VARS
	/// <summary>
	/// One checkbox per ScrollItemKey, filled from RotateList's children; a repeated key makes
	/// Dictionary.Add throw.
	/// </summary>
	protected Dictionary<string, RotateCheckBox> mLocationCheckBoxes = new Dictionary<string, RotateCheckBox>();
	/// <summary>
	/// Items spawned for each checkbox key, in the order the template dictionary enumerates them.
	/// </summary>
	protected Dictionary<string, List<ScrollItem>> mLocationScrollItems = new Dictionary<string, List<ScrollItem>>();
	/// <summary>
	/// Empty until a type is chosen, and while it is empty RefreshCurScrollList does nothing.
	/// </summary>
	protected String mCurItemType = "";
    public String CurItemType { get { return mCurItemType; }}
	/// <summary>
	/// When non-empty, MoveComplete opens this type and scrolls to its first new item instead of
	/// opening the first type.
	/// </summary>
	protected String mNewCheckBoxKey = "";//新开启物品对应的type
	/// <summary>
	/// Cleared once the matching item has played its unlock effect, so the effect plays once per
	/// reward.
	/// </summary>
	protected String mPlayGetFreeKey = "";//看视频获得物品后要播放新物品解锁特效的对应的lockKey

	/// <summary>
	/// Counts the types InitItems walks through before its scan stops.
	/// </summary>
	protected int mNewCheckBoxIndex;
	/// <summary>
	/// Number of items ahead of the first New item in the last scanned type; MoveComplete uses it
	/// as a scroll position.
	/// </summary>
	protected int mNewItemIndex;

	protected GameObject start;
	protected GameObject end;
	protected GameObject moveStart;
	protected GameObject moveEnd;
	protected GameObject mRotateList;
	protected DragObject typeDrag;
	public bool canDrag = true;
	/// <summary>
	/// The order matters: Init and the checkbox scan must finish before InitItems reads
	/// mLocationCheckBoxes and their pages. The repeating refresh picks up changes such as a reward
	/// video becoming ready, and the static events are unsubscribed in OnDestroy so they stop
	/// calling a destroyed object.
	/// </summary>
	void Awake()
	{
		Init();
		InieCheckBoxes();
		InitItems();
		InvokeRepeating("RefreshCurScrollList", 1.0f, 1.0f);
		WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
		Store.OnStorePurchasedCallback += OnNotityPurchased;
		Store.OnHide += OnNotityStoreClose;
	}
	void OnDestroy(){
		Store.OnStorePurchasedCallback -= OnNotityPurchased;
		WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
		Store.OnHide -= OnNotityStoreClose;
	}
	#endregion
	
	#region INNER METHOD

	protected void Init()
	{
		start = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "start");
		end = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "end");
		moveStart = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "moveStart");
		moveEnd = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "moveEnd");
		mRotateList = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RotateList");
		// Keeps the Types panel's starting local position so Hide can move it back after Show has
		// moved it to zero.
		cusPos = WJUtils.FindGameObjectByName(gameObject, "Types").transform.localPosition;
	}
	//初始化CheckBox,读脚本，生成物体，添加物体事件
	protected void InieCheckBoxes()
	{
        // Only direct children that carry a RotateCheckBox count. Each page starts hidden, with
        // alpha 0 and inactive, until its type is opened.
        GameObject goShowList = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RotateList");
        for (int i = 0; i < goShowList.transform.childCount; i++)
        {
            RotateCheckBox checkBox = goShowList.transform.GetChild(i).GetComponent<RotateCheckBox>();
            if (checkBox != null)
            {
				mLocationCheckBoxes.Add(checkBox.ScrollItemKey, checkBox);
                checkBox.TargetPage.GetComponent<UIPanel>().alpha = 0;
                checkBox.TargetPage.SetActive(false);
                checkBox.OnClick += OnClickTypeBtn;
            }
        }
	}
	//读表，生成物体，加组件
	protected void InitItems()
	{
		//根据ScrollItem表的主题和法术生成相应个数的物体
		Dictionary<string, ScrollItemTemplate> scrollItemTemDic = ScrollItemTemplate.Dic();
		// typeIndex is the checkbox's position while enumerating mLocationCheckBoxes and feeds
		// item.index.
		int typeIndex = 0;
		foreach (var pair in mLocationCheckBoxes)
		{
			List<ScrollItem> curItems = new List<ScrollItem>();
			int itemIndexInCurType = 0;
			foreach (var itemPair in scrollItemTemDic)
			{
				if (itemPair.Value.Type == pair.Key)
				{
					// Example: with ItemSpace 150, the third matching item (index 2) sits 300 to
					// the right of ItemOffset.
					Vector3 itemPos = ItemOffset + new Vector3(itemIndexInCurType * ItemSpace, 0, 0);
                    ScrollItem item = ScrollItem.Generate(ScrollItemPrefabPath, itemPair.Key, pair.Value.TargetPage.transform, itemPos, ItemDragValue);
					// Each item event is passed on to the matching public delegate only when one
					// is assigned.
					item.OnTouchBegin += (_item) =>
					{
						if (OnItemTouchBegin != null)
							OnItemTouchBegin(_item);
					};
					item.OnTouchEnd += (_item) =>
					{
						if (OnItemTouchEnd != null)
							OnItemTouchEnd(_item);
					};
					// Click and drag-out refresh the current type right after the listener runs,
					// and do nothing when no listener is assigned.
					item.OnClick += (_item) =>
					{
						if (OnItemClick != null) {
							OnItemClick (_item);
							RefreshCurScrollList();
						}
					};
					item.OnDragOut += (_item) =>
					{
						if (OnItemDragOut != null) {
							OnItemDragOut (_item);
							RefreshCurScrollList();
						}
					};
					item.OnMoving += (_item, _collisionPos) =>
					{
						if (OnItemDraMove != null)
							OnItemDraMove(_item, _collisionPos);
					};
					// Returns the listener's result, or false when none is assigned.
					item.OnMoveEnd += (_item, _collisionPos) =>
					{
						if (OnItemMoveEnd != null)
							return OnItemMoveEnd(_item, _collisionPos);
						return false;
					};
					item.OnReturnBack += (_item) =>
					{
						if (OnItemBack != null)
							OnItemBack(_item);
					};
					// Example: the third item (index 2) of the second type (typeIndex 1) gets 1 *
					// 4 + 2 = 6.
					item.index = typeIndex * 4 + itemIndexInCurType;
					curItems.Add(item);
					itemIndexInCurType++;
				}
			}
			typeIndex++;
			mLocationScrollItems.Add(pair.Key, curItems);
			// States for this type are set as soon as its items exist.
			ResetItemState(pair.Key);
		}
		// Clearing the current type keeps the repeating refresh idle until MoveComplete or a
		// checkbox click picks one.
		mCurItemType = "";
		mNewCheckBoxIndex = 0;
        // mNewItemIndex counts the items ahead of the first New item in each type. For example,
        // states Normal, Locked, New give 2, and a type with no New item gives its item count. The
        // outer loop stops early only when mNewCheckBoxKey is set.
        foreach(var pair in mLocationScrollItems)
        {
            mNewItemIndex = 0;
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (pair.Value[i].CurState == ScrollItem.State.New)
                {
                    break;
                }
                else
                {
                    mNewItemIndex++;
                }
            }
            if (mNewCheckBoxKey != "")
            {
                break;
            }
            else
            {
                mNewCheckBoxIndex++;
            }
        }
	}

	//根据新装备信息激活当前的type
	protected void InitDressType()
	{
		// LINQ First throws InvalidOperationException when no checkbox was found.
		string firstType = mLocationCheckBoxes.Keys.First();
		SetItemType(firstType);
	}

	#endregion

	#region CHECKBOX RESPONSE METHOD

	public void OnClickTypeBtn(RotateCheckBox sender)
	{
        // Clicking the type that is already current does nothing.
        if (mCurItemType == sender.ScrollItemKey)
            return;
        if (!sender.IsSelected)
        {
            Common.PlaySoundEffect("Common:001");
        }
        // The target page is activated the first time an unselected checkbox is chosen, and
        // IsChoosed stops this from repeating.
        if (!sender.IsSelected && !sender.IsChoosed) {
            var scrollView = sender.TargetPage.GetComponent<UIScrollView>();
            sender.TargetPage.SetActive(true);
            sender.IsChoosed = true;
        }
        mCurItemType = sender.ScrollItemKey;
		if (OnTypeChange != null)
			OnTypeChange(mCurItemType);
		RefreshCurScrollList();
	}
	protected void SetItemType(string itemTypeStr)
	{
		// OnClickTypeBtn runs before IsSelected is set, so it still sees the checkbox as
		// unselected: it plays the sound and activates the page.
		OnClickTypeBtn(mLocationCheckBoxes[itemTypeStr]);
		mLocationCheckBoxes[itemTypeStr].IsSelected = true;
	}
	//设置指定itemTypeStr下所有物体的状态
	protected void ResetItemState(string itemTypeStr)
	{
		List<ScrollItem> ItemList = mLocationScrollItems[itemTypeStr];
		string curItemKey = "";
		// With no OnQueryItem handler the key stays empty, so no item is Selected unless a
		// template key is empty.
		if (OnQueryItem != null)
			curItemKey = OnQueryItem(itemTypeStr);
		//往ALL这个物品添加装备或法术后，这个物品仅能激活却拔不下来
		for (int i = 0; i < ItemList.Count; i++)
        {
            // Computed per item from its lock type's IAP id and the GetAll IAP id; when it is
            // true, the Locked and GetFree branch below is bypassed.
            bool allUnlocked = WJUtils.IsInAppPurchased(StoreTemplate.Tem(ItemList[i].Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
            //设置当前状态
            if (ItemList[i].Template.key == curItemKey)
			{
				// The item in use is Selected and loses its new flag.
				ItemList[i].CurState = ScrollItem.State.Selected;
				SetIsNewSign(ItemList[i].Template.key, false);
			}
			else
			{
                //小于等级限制不解锁
                if (ItemList[i].Template.LevelCondition != "" && OnQueryLevel != null)
                {
                    // int.Parse throws on a non-numeric condition. Example: condition "5" at level
                    // 3 gives LevelLimit, and the remaining checks for that item are skipped.
                    string conditionStr = ItemList[i].Template.LevelCondition;
                    int curLevel = OnQueryLevel();
                    if (curLevel < int.Parse(conditionStr))
                    {
                        ItemList[i].CurState = ScrollItem.State.LevelLimit;
                        continue;
                    }
                }
                //之前为no字段 appstore无法通过,所以巧妙使用一下
                if (GetScrollItemLockState(ItemList[i]) && !allUnlocked)
                {
                    // A video-unlockable item whose video unlock is already recorded falls through
                    // to the New or Normal choice below.
                    if (GetScrollItemGetFreeState(ItemList[i]) && WJUtils.IsGetFreeUnlocked(ItemList[i].GetFreeKey))//如果可看视频解锁（可以看到）的并且已经解锁的，
                    {
                        ;//跳过这段代码，再刷新时激活new和普通
                    }
                    else if (GetScrollItemGetFreeState(ItemList[i]) && WJUtils.IsGetFreeRewardVideoReady(true, ""))
                    {
                        // Offered for a reward video only while one is ready.
                        ItemList[i].CurState = ScrollItem.State.GetFree;
                        SetIsNewSign(ItemList[i].Template.key, true);
                        continue;
                    }
                    else
                    {
                        ItemList[i].CurState = ScrollItem.State.Locked;
                        // Locked and GetFree items keep their new flag set, so the item shows as
                        // New once it opens.
                        SetIsNewSign(ItemList[i].Template.key, true);
                        continue;
                    }
                }

                // Items with a level or lock gate show New until their flag is cleared; ungated
                // items are Normal.
                if (ItemList[i].Template.LevelCondition != "" || GetScrollItemLockState(ItemList[i]))
                {
                    ScrollItem.State preState = ItemList[i].CurState;
                    if (IsNewSign(ItemList[i].Template.key))
                    {
                        if (allUnlocked)
                        {
                            ItemList[i].isLockState = false;
                        }
                        ItemList[i].CurState = ScrollItem.State.New;
                        // The unlock effect plays only when the item showed GetFree before this
                        // pass and its get-free key matches the key just rewarded. Clearing
                        // mPlayGetFreeKey stops the effect from repeating on the next refresh.
                        if (preState == ScrollItem.State.GetFree)
                        {
                            if (ItemList[i].GetFreeKey == mPlayGetFreeKey)
                            {
                                mPlayGetFreeKey = "";
                                ItemList[i].isLockState = false;
                                ItemList[i].CurState = ScrollItem.State.New;
                                // The sound is skipped when it is already playing.
                                if (!Common.IsPlaySoundEffect("Common:008"))
                                {
                                    Common.PlaySoundEffect("Common:008");
                                }
                                Common.ShowParticles("Particles/general/general_Unlock", ItemList[i].mIcon.gameObject, 2f, false);
                            }

                        }
                    }
                    else
                    {
                        ItemList[i].CurState = ScrollItem.State.Normal;
                    }
                }
                else
                {
                    ItemList[i].CurState = ScrollItem.State.Normal;
                }
            }
        }
	}

	public bool IsNewSign(string key)
	{
		// The flag defaults to 1, so an item never recorded counts as new.
		return PlayerPrefs.GetInt("IsNewSign_" + key, 1) != 0;
	}

	public void SetIsNewSign(string key, bool isNew)
	{
		PlayerPrefs.SetInt("IsNewSign_" + key, isNew ? 1 : 0);
		// Save writes the flag out at once.
		PlayerPrefs.Save();
	}

	protected bool GetScrollItemLockState(ScrollItem sender)
	{
		// When video get-free is enabled, the _cn template columns decide locking instead of the
		// plain ones.
		if (Common.IsEnableVideoGetFree())
        {
			return sender.Template.IsLocked_cn;
		}

        return sender.Template.IsLocked;
	}

	protected bool GetScrollItemGetFreeState(ScrollItem sender)
	{
		// Same column switch as GetScrollItemLockState, applied to the get-free flag.
		if (Common.IsEnableVideoGetFree())
        {
            return sender.Template.CanGetFree_cn;
        }
        return sender.Template.CanGetFree;
	}
	#endregion
	private static TweenCallback sk;
    public void Show()
    {
        Common.PlaySoundEffect("Common:14");
        GameObject goNavigate = WJUtils.FindGameObjectByName(gameObject, "Types");
        GameObject mItemsBoxs = WJUtils.FindGameObjectByName(gameObject, "ItemsBoxs");
        // PrependInterval shifts everything by 1.2 s. Types slides to zero from 1.2 s to 1.7 s,
        // then ItemsBoxs becomes active, slides to x 600 and scales to full width by 2.2 s. Only
        // then is the finger tip enabled and MoveComplete called.
        Sequence _sequence = DOTween.Sequence();
        _sequence.Append(goNavigate.transform.DOLocalMove(Vector3.zero, 0.5f)
                        .SetEase(Ease.OutBack)
                        .OnComplete(() => { mItemsBoxs.SetActive(true); }));
        _sequence.Insert(0.5f, mItemsBoxs.transform.DOLocalMoveX(600f, 0.5f).SetEase(Ease.OutBack));
        _sequence.Insert(0.5f, mItemsBoxs.transform.DOScaleX(1.0f, 0.5f).SetEase(Ease.OutBack));
        _sequence.PrependInterval(1.2f).AppendCallback(() => { WJUtils.FindComponent<FingerTip>(this.gameObject, "finger").EnableTip = true; MoveComplete(); });
    }
    public void Hide()
    {
        Common.PlaySoundEffect("Common:015");
        GameObject goNavigate = WJUtils.FindGameObjectByName(gameObject, "Types");
        GameObject mItemsBoxs = WJUtils.FindGameObjectByName(gameObject, "ItemsBoxs");
        // ItemsBoxs slides to x 200 and shrinks to 0.1 width during the first 0.5 s and is then
        // deactivated. Types returns to cusPos from 0.5 s to 1.0 s.
        Sequence _sequence = DOTween.Sequence();
        _sequence.Append(mItemsBoxs.transform.DOLocalMoveX(200f,0.5f).SetEase(Ease.InBack).OnComplete(() => { mItemsBoxs.SetActive(false); }));
        _sequence.Insert(0f, mItemsBoxs.transform.DOScaleX(0.1f, 0.5f).SetEase(Ease.InBack));
        _sequence.Insert(0.5f, goNavigate.transform.DOLocalMove(cusPos, 0.5f)
                        .SetEase(Ease.InBack)
						.OnComplete(() =>{}));
    }

	protected Vector3 cusPos = Vector3.zero;

	/// <summary>
	/// Called by RotateDrag at touch end. Past the start bound the wheel tweens to 90 degrees and
	/// returns; past the end bound it tweens to 180. Otherwise, when care is true for a quick
	/// flick, it turns a further temp degrees in 0.3 s.
	/// </summary>
	public void JudgeIsOut(float temp, bool care)
    {
        bool isout = false;
        if(moveStart.transform.position.x > start.transform.position.x)
        {
            DOTween.To(() => mRotateList.transform.eulerAngles, eu => mRotateList.transform.eulerAngles = eu, new Vector3(0, 0, 90), 0.3f);
            isout = true;
            return;
        }
        if(moveEnd.transform.position.y > end.transform.position.y)
        {
            DOTween.To(() => mRotateList.transform.eulerAngles, eu => mRotateList.transform.eulerAngles = eu, new Vector3(0, 0, 180), 0.3f);
            isout = true;
        }
        if(!isout&&care)
        {
            DOTween.To(()=>mRotateList.transform.eulerAngles, eu => mRotateList.transform.eulerAngles = eu, mRotateList.transform.eulerAngles + new Vector3(0, 0, temp), 0.3f);
        }
        
    }
    /// <summary>
    /// Factor applied to drag motion past a bound; with 0.2, an offset of 0.5 becomes 0.1.
    /// </summary>
    public float backStrength = 0.2f;
    public float DealSide(float temp)
    {
        // Damps the offset while either bound is exceeded, so the wheel resists further turning
        // before JudgeIsOut moves it back.
        if (moveStart.transform.position.x > start.transform.position.x || moveEnd.transform.position.y > end.transform.position.y)
        {
            temp *= backStrength;
        }
        return temp;
    }

	protected void OnNotityPurchased()
	{   
		// A purchase can unlock items, so the current type's states are recomputed.
		RefreshCurScrollList();
	}

    protected void OnNotityStoreClose()
    {
    }

	protected void OnNotityGetFree(string getFreeLockKey,int rewarded)
	{
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
		// The key is stored before the refresh so that ResetItemState can match it and play the
		// unlock effect.
		mPlayGetFreeKey = getFreeLockKey;
		RefreshCurScrollList();
	}

	public void RefreshCurScrollList() 
    {
		// Only the visible type is refreshed.
		if (mCurItemType != "")
            ResetItemState(mCurItemType);
	}
	public void MoveComplete()
	{
        // With no new-item type, the first checkbox is opened through SetItemType. Otherwise that
        // type is opened directly, without raising OnTypeChange, and its scroll view moves to the
        // first new item. Example: mNewItemIndex 3 in a type of 12 items scrolls to 0.25 over 2 s.
        if (mNewCheckBoxKey == "")
        {
            InitDressType();
        }
        else
        {
            mCurItemType = mNewCheckBoxKey;
            mLocationCheckBoxes[mCurItemType].IsSelected = true;
            mLocationCheckBoxes[mCurItemType].IsChoosed = false;
            var scrollView = mLocationCheckBoxes[mCurItemType].TargetPage.GetComponent<UIScrollView>();
            mLocationCheckBoxes[mCurItemType].TargetPage.SetActive(true);
            WJNGUITools.MoveScrollView(scrollView, mNewItemIndex * 1.0f / mLocationScrollItems[mCurItemType].Count, 2f);
        }
	}
}
