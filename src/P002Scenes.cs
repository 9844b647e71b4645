/*
 * Runs a spa mini-game scene. SelectSpaState fills chooseList with two different random values in
 * ascending order plus 5, and slides in a tool layer. The player drags each tool onto a scene
 * target whose collider name starts with the tool's key. After five targets are filled, the layer
 * slides out, the role appears and the tray container starts. Each newly used item key adds 0.1 to
 * the heart bar; when the bar's AddFinish event fires, the next button, bubble and flying-star
 * effect appear and progress is saved. Snapshots hide the UI and bring the tools forward, and
 * OnNotifySnapshotClose undoes those offsets.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class P002Scenes : PMiniGame
{
	/// <summary>
	/// Set when the next button was visible as a snapshot began, so OnNotifySnapshotAfter shows it
	/// again.
	/// </summary>
	private bool haveNextBtn;
	/// <summary>
	/// Holds the tools finger only between DoSnapshot hiding it and OnNotifySnapshotAfter restoring
	/// it; null at all other times.
	/// </summary>
	private GameObject mHiddenFinger = null;
	protected GameObject UI_Root = null;
	protected GameObject mRole = null;
    protected ChooseLayer mChooseLayer = null;
    protected ChooseLayer mChooseLayerSecond = null;
    protected ToolsChoose mToolsChoose = null;
    protected HeartProgressBar mHeartProgressBar = null;

    /// <summary>
    /// Grows by 0.1 for each distinct key passed to CheckGameFinish and is clamped to 0..1 before
    /// it reaches the bar.
    /// </summary>
    protected float progress = 0f;
    protected bool mIsOkBtnShow = false;
    protected GameObject mToolsWork = null;
    protected FingerToolsWork mFingerToolsWork = null;

    /// <summary>
    /// Set by a correct drop in OnDragMoveItem and consumed by OnReturnBackItem, which then
    /// disables the dragged icon.
    /// </summary>
    protected bool isRight = false;
    protected int chooseToolNum = 0;
    [HideInInspector]
    public List<int> chooseList = new List<int>();
    /// <summary>
    /// Drop targets already filled; a target in this list can't be matched again, and a count of 5
    /// ends the choose phase in OnReturnBackItem.
    /// </summary>
    protected List<GameObject> selectedList = new List<GameObject>();
    protected Dictionary<string,GameObject> toolDictionary = new Dictionary<string, GameObject>();
    /// <summary>
    /// The explicit numbering from 0 to 8 is what E_P002StateToInt and IntToE_P002State convert to
    /// and from.
    /// </summary>
    public enum E_P002State {towel = 0, ice = 1, needle = 2, pimpleoil = 3, stone = 4, attar = 5, oil = 6, clean = 7, milk = 8};
    protected E_P002State mCurState = E_P002State.towel;
    protected List<E_P002State> spaState = new List<E_P002State>();
    protected int mCurIndex = 0;
    private bool canNext = false;

    public bool CanNext {
        get { return canNext; }
        set { canNext = value; }
    }

    #region Steps
    protected bool IsTowelFirst = false;
    protected string spaTexturePath = "Entities/Item/Texture/Spa/";
    protected Vector3 towelStartPoint = Vector3.zero;
    protected Vector3 towelEndPoint = Vector3.zero;
    protected List<IceInformation> iceList = new List<IceInformation>();
    protected List<GameObject> needleList = new List<GameObject>();
    public List<StoneInformation> stoneList = new List<StoneInformation>();
    public int changedStone = 0;
    protected int outStone = 0;
    protected Vector3 stonePosition = Vector3.zero;
    protected UISprite attar01 = null;
    protected UITexture attar02 = null;
    protected UITexture attar03 = null;
    protected float mAlpha = 0f;
    protected UITexture oil01 = null;
    protected UITexture oil02 = null;
    protected UITexture oil03 = null;
    protected UITexture milk01 = null;
    protected UITexture milk02 = null;
    protected UITexture milk03 = null;
    protected bool mIsOkBtnShowd = false;
    #endregion

    protected GameObject mPositionContainer = null;
    protected GameObject bodyPos = null;
    protected GameObject towelOutPos = null;
    protected GameObject stoneOutPos = null;
    protected GameObject milkPos = null;
    protected UIScrollView scrollView = null;
    protected UIScrollBar scrollBar = null;
    /// <summary>
    /// Counts correct drops; at 5, OnDragMoveItem disables the colliders of every first-layer icon.
    /// </summary>
    protected int choosedNum = 0;
    protected int[] array = new int[2];
    protected NextBubble nextBubble = null;
    protected TrayContainerManager mManage = null;
    protected List<ScrollItem> lastScrollItemList = new List<ScrollItem>();

    /// <summary>
    /// Set by a correct drop and cleared by OnMoveEndItem, which plays the miss sound only when it
    /// is false.
    /// </summary>
    private bool isMove = false;

    /// <summary>
    /// Makes the first call of MoveScrollView do nothing except set this flag.
    /// </summary>
    private bool isFirst = false;

    private static ED_Void_F wo = null;
	protected override PageNumber GetPageNum()
	{
		return PageNumber.P002;
	}

    /// <summary>
    /// Init must run before SelectSpaState, because SelectSpaState uses UI_Root and mChooseLayer,
    /// which Init looks up.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();

        AutoInitRightTopButton();
		AddNextBtnFinger();
        AutoInitFrameNews();
    
        Init();

        SelectSpaState();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
		// The scene counts as paid when spa is purchased or P002 is unlocked for free; otherwise
		// the Photo button is hidden.
		var cost = Common.IsSpaPurchased()||GetFreePanel.IsUnlock("P002");
		if (!cost)
		{
			WJUtils.FindGameObjectByName(mGameMenu, "Photo").SetActive(false);
		}
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
        ShowFrameNews();
        Common.PlaySoundEffect("P002:007");
        // Invoke finds the method by its name string, so a rename of delaySceneLockPanel must be
        // matched here; it runs one second after load.
        Invoke("delaySceneLockPanel", 1);
    }

    /// <summary>
    /// Shows the lock panel for unpaid players; paid players instead log a gameInPay event with the
    /// current page.
    /// </summary>
    protected void delaySceneLockPanel()
    {
        var cost = Common.IsSpaPurchased()||GetFreePanel.IsUnlock("P002");
        if(!cost)
        {
            SceneLockPanel.Popup("P002", Store.StoreType.Spa);
        }
		else
		{
			WJUtils.UmengEvent("gameInPay", new string[1] { QueryCurrentPage() });
		}
    }

    protected override void OnExit()
    {
        base.OnExit();
        var cost = Common.IsSpaPurchased() || GetFreePanel.IsUnlock("P002");
		if (cost)
		{
			WJUtils.UmengEvent("gameBackPay", new string[1] { QueryCurrentPage() });
		}
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
		// Removes the static-event handler that Init added, so GetFreePanel doesn't call back into
		// a destroyed scene.
		GetFreePanel.OnGetFreeCallback -= OnNotityPurchased;
    }

    /// <summary>
    /// Adjusts the scene for capture and leaves it in that state; OnNotifySnapshotClose reverses
    /// the depth, z-offset and render-queue changes made here.
    /// </summary>
    protected override void DoSnapshot()
    {
        OnNotifySnapshotBefore();

        Common.PlaySoundEffect("Common:009");
		WJUtils.FindComponent<UITexture>(mSnapshotWaterMark, "waterTex").mainTexture = Resources.Load<Texture2D>(texturePath);
        WJUtils.FindComponent<UITexture>(mSnapshotWaterMark, "Texture").depth = -100;

        var item = WJUtils.FindGameObjectByNameInAllChildren(mToolsWork, "SpaTool07");
        var finger = WJUtils.FindGameObjectByNameInAllChildren(mToolsWork, "finger");
        // The finger is hidden only if it is active, and it is remembered so that only a finger
        // hidden here is turned back on.
        if (finger != null && finger.activeSelf)
        {
            mHiddenFinger = finger;
            finger.SetActive(false);
        }

        if (mManage.curTrayContainer != null)
        {
            // This -40 on z is undone by the +40 in OnNotifySnapshotClose, so the two offsets must
            // stay paired.
            mManage.curTrayContainer.transform.localPosition += new Vector3(0, 0, -40f);
            if (mManage.curTrayContainer.mFingerTip.activeSelf)
            {
                mManage.curTrayContainer.mFingerTip.SetActive(false);
            }
        }

        // Depth 20 and a z shift of -40 bring the tools panel forward for the capture; close sets
        // depth back to 0 and adds 40.
        mToolsWork.GetComponent<UIPanel>().depth = 20;
        mToolsWork.transform.localPosition += new Vector3(0, 0, -40f);
        if (item.activeSelf)
        {
            // The canvas material of SpaTool07 is lifted from queue 3000 to 3100 while the
            // snapshot is shown, and OnNotifySnapshotClose returns it to 3000.
            item.GetComponentInChildren<XMCanvas>().CanvasMaterial.renderQueue = 3100;
        }

        // The capture is taken only after all of the above adjustments; the watermark callback
        // then shows it and hides the tray container, which close reactivates.
        captureTex = WJUtils.CaptureScreen(Camera.main);
        WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (Texture2D tex2d) =>
        {
            LBSnapshot.Current.ShowSnapshot(captureTex);
            if (mManage.curTrayContainer != null)
            {
                mManage.curTrayContainer.gameObject.SetActive(false);
            }
            OnNotifySnapshotAfter();
            WJUtils.UmengEvent("useCamera");
        });
    }

    protected override void OnNotifySnapshotBefore()
    {
        base.OnNotifySnapshotBefore();
		// Hides the menu, heart bar and news frame for the shot; OnNotifySnapshotAfter shows them
		// again.
		mGameMenu.gameObject.SetActive(false);
		mHeartProgressBar.gameObject.SetActive(false);
		mFrameNews.gameObject.SetActive(false);
		if (nextButton.activeSelf)
		{
			haveNextBtn = true;
			nextButton.SetActive(false);
		}

	}

	protected override void OnNotifySnapshotAfter()
    {
        base.OnNotifySnapshotAfter();
		mGameMenu.gameObject.SetActive(true);
		mHeartProgressBar.gameObject.SetActive(true);
		mFrameNews.gameObject.SetActive(true);
		// The finger is turned back on only if DoSnapshot found it visible and hid it.
		if (mHiddenFinger != null)
		{
			mHiddenFinger.SetActive(true);
			mHiddenFinger = null;
		}
		if (haveNextBtn)
		{
			nextButton.SetActive(true);
		}
	}

	/// <summary>
	/// Reverses DoSnapshot: panel depth back to 0, both z offsets +40, the tray container
	/// reactivated and the SpaTool07 queue reset to 3000.
	/// </summary>
	protected override void OnNotifySnapshotClose()
    {
        mToolsWork.GetComponent<UIPanel>().depth = 0;
        mToolsWork.transform.localPosition += new Vector3(0, 0, 40f);
        if (mManage.curTrayContainer != null)
        {
            mManage.curTrayContainer.gameObject.SetActive(true);
            mManage.curTrayContainer.transform.localPosition += new Vector3(0, 0, 40f);
        }
        var item = WJUtils.FindGameObjectByNameInAllChildren(mToolsWork, "SpaTool07");
        if (item.activeSelf)
        {
            item.GetComponentInChildren<XMCanvas>().CanvasMaterial.renderQueue = 3000;
        }
        base.OnNotifySnapshotClose();
    }

    /// <summary>
    /// Looks up scene objects by name under "UI Root" and "Art" and wires the choose-layer and bar
    /// events; later methods rely on these fields being set.
    /// </summary>
    protected void Init()
    {
        UI_Root = GameObject.Find("UI Root");
        GameObject art = GameObject.Find("Art");
        nextBubble = WJUtils.FindComponent<NextBubble>(UI_Root, "nextBubble");
        
		mRole = WJUtils.FindGameObjectByName(art, "Quee");
        // The role gets a box collider of fixed size, then stays hidden until OnReturnBackItem
        // activates it after the choose phase.
        BoxCollider coll = mRole.AddComponent<BoxCollider>();
        coll.center = new Vector3(-0.004f, 1.074f, 0.004f);
        coll.size = new Vector3(0.214f, 0.443f, 0.174f);
        mRole.SetActive(false);

        mHeartProgressBar = WJUtils.FindComponent<HeartProgressBar>(UI_Root, "HeartProgressBar");
        // When the bar reports it is full, mIsOkBtnShow is set, which stops CheckGameFinish from
        // adding progress; the next button, finger and bubble are shown, and the reward heart and
        // infection values are saved.
        mHeartProgressBar.AddFinish += delegate() 
		{
			WJUtils.UmengEvent("gameFinishPay", new string[1] { "P002" });
			GameFinishFlyStar();
            Common.PlaySoundEffect("Common:011");
            if (Common.IsPlaySoundEffect("Common:015")) {
                Common.StopSoundEffect("Common:015");
            }
            Debug.Log("收集了一颗星");
            Singleton<GameProgressData>.Instance.AddEnterP002Score();

            mIsOkBtnShow = true;
            nextButton.SetActive(true);
            SetNextBtnFinger(true);
            nextBubble.gameObject.SetActive(true);
            nextBubble.ShowBubble();
            nextBubble.Click += OnClickNextBtn;

			Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
			Singleton<GameProgressData>.Instance.SaveInfection(20);
			Singleton<GameProgressData>.Instance.SaveAddInfection(1);
        };
        mPositionContainer = WJUtils.FindGameObjectByName(art, "PositionContainer");
        bodyPos = WJUtils.FindGameObjectByName(mPositionContainer, "bodyPos");
        towelOutPos = WJUtils.FindGameObjectByName(mPositionContainer, "towelOutPos");
        stoneOutPos = WJUtils.FindGameObjectByName(mPositionContainer, "stoneOutPos");
        milkPos = WJUtils.FindGameObjectByName(mPositionContainer, "milkPos");
        mChooseLayer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ChooseLayer").GetComponent<ChooseLayer>();
        mChooseLayerSecond = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ChooseLayerSecond").GetComponent<ChooseLayer>();
        // The layer starts off-screen at x = 250; ChooseLayerMoveIn slides it to 0, and
        // OnReturnBackItem slides it back to 250.
        mChooseLayer.transform.localPosition = new Vector3(250, -500, 0);
        mChooseLayer.OnItemTouchBegin += OnTouchBeginItem;
        mChooseLayer.OnItemTouchEnd += OnTouchEndItem;
        mChooseLayer.OnItemClick += OnClickItem;
        mChooseLayer.OnItemDragOut += OnDragOutItem;
        mChooseLayer.OnItemDraMove += OnDragMoveItem;
        mChooseLayer.OnItemMoveEnd += OnMoveEndItem;
        mChooseLayer.OnItemBack += OnReturnBackItem;
        mChooseLayer.ResolveDifferentType += OnLoadDifferent;
        mChooseLayer.gameObject.SetActive(true);
        scrollView = WJUtils.FindComponent<UIScrollView>(mChooseLayerSecond.gameObject, "ItemsList");
        scrollBar = WJUtils.FindComponent<UIScrollBar>(UI_Root, "Scroll Bar");
		GetFreePanel.OnGetFreeCallback += OnNotityPurchased;

        mManage = gameObject.GetComponent<TrayContainerManager>();

		mToolsWork = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ToolsWork");
    }

    protected void SelectSpaState()
    {
        // Trace: if choose01 = 3 and choose02 = 1, choose03 becomes 1 and choose02 becomes 3,
        // giving [1, 3, 5]; if choose01 = 2 and choose02 = 4, the list is [2, 4, 5].
        int choose01 = WJUtils.RandomInt(4) + 1;
        int choose02 = 0;

        // Redraws until the second value differs from the first, so the list never holds a
        // duplicate.
        do
        {
            choose02 = WJUtils.RandomInt(4) + 1;
        }
        while (choose02 == choose01);
        int choose03 = choose01 < choose02 ? choose01 : choose02;
        choose02 = choose03 == choose01 ? choose02 : choose01;
        
        chooseList.Add(choose03);
        chooseList.Add(choose02);
        chooseList.Add(5);

        foreach (int num in chooseList)
        {
            Debug.Log("chooseList: " + num);
        }

        // mToolsChoose is fetched only after this call; OnReturnBackItem later calls Hide on it.
        ToolsChoose.ShowToolsChoose(this, chooseList);
        ChooseLayerMoveIn(mChooseLayer);
        mToolsChoose = UI_Root.GetComponentInChildren<ToolsChoose>();
    }
    
    //判断引导是否完成
    protected List<string> mUsedScrollItemNameList = new List<string>();
    /// <summary>
    /// Each key counts once; ten distinct keys bring progress to about 1. The milk particles play
    /// on every call with those keys, even repeated ones.
    /// </summary>
    public void CheckGameFinish(string scrollItemKey)
    {
        if(!mUsedScrollItemNameList.Contains(scrollItemKey))
        {
            mUsedScrollItemNameList.Add(scrollItemKey);
            if (!mIsOkBtnShow)
            {
                progress += 0.1f;
                mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0, 1));
                if (mHeartProgressBar.GetCurProgressBarValue() >= 0.9f)
                {
                    
                }
            }
        }
        
        if (scrollItemKey == "milkDrag" || scrollItemKey == "p002tray08")
        {
            Common.ShowParticles("Particles/P007/P007_Down", UI_Root, 5f).transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// The delays nest: the flyout particles start at once, the star appears after 2.6, moves to
    /// the home button 0.3 later over 1, and fly_1 waits a further 0.5 plus a 0.5 tween delay. The
    /// particles stop when the star arrives.
    /// </summary>
    protected void GameFinishFlyStar()
    {
		var starPart = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "general_GameStar_flyout");
		starPart.SetActive(true);
        var star = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly");
        var fly_01 = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly_1");
        var home = WJUtils.FindGameObjectByName(mGameMenu, "Goback");
        Schedule.scheduleOnce(this.gameObject, (float d) => 
        {
            star.SetActive(true);
            Schedule.scheduleOnce(gameObject, (float a) => 
            {
                star.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                        Common.PlaySoundEffect("Common:031");
                        star.gameObject.SetActive(false);
                        //星星消失时，停止粒子
                        starPart.SetActive(false);
                });

                fly_01.SetActive(true);
                Schedule.scheduleOnce(gameObject, (float b) => 
                {
                    fly_01.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
                    {
                            fly_01.gameObject.SetActive(false);
                    });
                }, 0.5f);
            }, 0.3f);

        }, 2.6F);
    }
    #region drag&drop
    /// <summary>
    /// After a 1-second delay the layer slides in over 0.3; only on completion is the first item
    /// sized, MoveComplete called and the finger tip pointed at milkPos.
    /// </summary>
    protected void ChooseLayerMoveIn(ChooseLayer chooselayer)
    {
        Common.PlaySoundEffect("Common:14");
        chooselayer.transform.DOLocalMoveX(0, 0.3f).SetEase(Ease.OutSine).SetDelay(1f).OnComplete(() =>
        {
            WJUtils.FindComponent<ScrollItem>(chooselayer.gameObject, "CustomItem_01").mIcon.SetDimensions(130, 68);
            chooselayer.MoveComplete();
            chooselayer.SetFingerTipEnable(true, milkPos);
        });
    }
    public void StartTrayContainer()
    {
        mManage.ChangeState(0);
    }
    /// <summary>
    /// Touching an item hides the finger tip and disables the layer component; OnTouchEndItem shows
    /// the tip again.
    /// </summary>
    protected void OnTouchBeginItem(ScrollItem sender)
    {
        mChooseLayer.SetFingerTipEnable(false);
        mChooseLayer.enabled = false;
    }
    protected void OnTouchEndItem(ScrollItem sender)
    {
        mChooseLayer.SetFingerTipEnable(true, milkPos);
    }
    protected void OnClickItem(ScrollItem sender)
    {
        Common.PlaySoundEffect("Common:003");
    }
    /// <summary>
    /// While dragged, the towel icon is resized, and the attar lid widget moves onto the icon's
    /// panel so it draws with the icon.
    /// </summary>
    protected void OnDragOutItem(ScrollItem sender)
    {
        OnClickItem(sender);

        if (sender.mIcon.spriteName == "towel")
        {
            sender.mIcon.SetDimensions(130, 68);
        }
        else if (sender.key == "attar")
        {
            UISprite lid = WJUtils.FindComponent<UISprite>(sender.mIcon.gameObject, "lid");
            lid.panel.RemoveWidget(lid);
            lid.panel = sender.mIcon.panel;
            lid.panel.AddWidget(lid);
        }
    }
    /// <summary>
    /// Projects the drag point to the screen and casts a ray through every collider. A hit counts
    /// when its name starts with the item key and it isn't in selectedList; every such hit on the
    /// ray is handled in one pass.
    /// </summary>
    protected void OnDragMoveItem(ScrollItem sender , Vector3 collisionPos)
    {
        Vector3 screenPos = Vector3.zero;
        screenPos = UICamera.mainCamera.WorldToScreenPoint(collisionPos);
        Ray ray = UICamera.mainCamera.ScreenPointToRay(screenPos);
        RaycastHit[] hits = Physics.RaycastAll(ray);

        bool isMoveCorrect = false;
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name.StartsWith(sender.key) && !selectedList.Contains(hits[i].collider.gameObject))
            {
                choosedNum++;
                isMoveCorrect = true;
                isMove = true;
                // Most targets take the dragged icon's sprite, and oil also snaps to pixel size;
                // an attar target is hidden and its sibling attar_right is shown instead.
                if (sender.key != "attar")
                {
                    hits[i].collider.GetComponent<UISprite>().spriteName = sender.mIcon.spriteName;
                    if (sender.key == "oil")
                    {
                        hits[i].collider.GetComponent<UISprite>().MakePixelPerfect();
                    }
                }
                else
                {
					hits[i].collider.gameObject.SetActive(false);
					WJUtils.FindGameObjectByName(hits[i].collider.transform.parent.gameObject, "attar_right").SetActive(true);
                }

                RightChooseTool(hits[i].collider.gameObject);
				selectedList.Add(hits[i].collider.gameObject);
                isRight = true;
                CheckGameFinish(sender.key);
				Common.ShowParticles("Particles/P002/P002_Right", hits[i].collider.gameObject, 5f);
                // The item is deactivated after a correct drop; OnReturnBackItem checks activeSelf
                // so it handles the lid only for an item that is still shown.
                sender.gameObject.SetActive(false);
                sender.mIcon.GetComponent<DragObject>().SetPressFalse();

                // Finds the key of the sender in scrollFirstDic, then moves every later entry up
                // by 200 to close the gap. For example, with keys 0–4 and the sender at 1, items
                // 2, 3 and 4 move up; this requires keys to run from 0 to Count-1.
                int selectIndex = -1;
                foreach (int key in mChooseLayer.scrollFirstDic.Keys)
                {
                    if (mChooseLayer.scrollFirstDic[key] == sender) {
                        selectIndex = key;
                    }
                }
                Debug.Log("SeleIndex: " + selectIndex);
                if (selectIndex <= mChooseLayer.scrollFirstDic.Keys.Count - 1 && selectIndex != -1) {
                    for (int n = selectIndex + 1; n < mChooseLayer.scrollFirstDic.Keys.Count; n++ ) {
                        mChooseLayer.scrollFirstDic[n].transform.DOLocalMove(mChooseLayer.scrollFirstDic[n].transform.localPosition + new Vector3(0 , 200, 0), 0.3f);
                    }
                }

                if (choosedNum == 5)
                {
                    foreach (ScrollItem item in mChooseLayer.scrollFirstDic.Values)
                    {
                        item.mIcon.GetComponent<BoxCollider>().enabled = false;
                    }
                }
			}
		}
    }
    /// <summary>
    /// Always returns false; a drag that ended without a correct drop plays the miss sound, and a
    /// correct one only clears isMove.
    /// </summary>
    protected bool OnMoveEndItem(ScrollItem sender, Vector3 collisionPos)
    {
        if (!isMove)
        {
            Common.PlaySoundEffect("P002:001");          
        }
        else
        {
            isMove = false;
        }
        return false;
    }
    protected void OnReturnBackItem(ScrollItem sender)
    {
        // Moves the attar lid back to the icon's panel, but only for an item still active, meaning
        // it was not consumed by a correct drop.
        if (sender.key == "attar" && sender.gameObject.activeSelf)
        {
            UISprite lid = WJUtils.FindComponent<UISprite>(sender.mIcon.gameObject, "lid");
            lid.panel.RemoveWidget(lid);
            lid.panel = sender.mIcon.panel;
            lid.panel.AddWidget(lid);
        }
        var temp_list = mChooseLayer.GetScrollItems;
        // Switching each icon collider off and on again refreshes its collision state after an
        // item returns.
        for (int i = 0; i < temp_list.Count; i++)
        {
                temp_list[i].mIcon.GetComponent<BoxCollider>().enabled = false;
                temp_list[i].mIcon.GetComponent<BoxCollider>().enabled = true;
        }
        // Once five targets are filled, touch is blocked; after 1, the tool list hides and the
        // layer slides out; on completion the role gets P002Role, appears, the tray container
        // enters state 0 and touch returns.
        if (selectedList.Count == 5)
        {
            SetSceneTouchEnable(false);
            mChooseLayer.SetFingerTipEnable(false);
            Schedule.scheduleOnce(gameObject, (float delayTime) => 
            {
                Common.PlaySoundEffect("Common:002");
                mToolsChoose.Hide();
                Common.ShowParticles("Particles/P003/P003_Down", UI_Root, 5f).Play();
                Schedule.scheduleOnce(gameObject, (float d) => 
                {
                    Common.PlaySoundEffect("Common:033");
                }, 0.9f);
                
                mChooseLayer.transform.DOLocalMoveX(250, 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f).OnComplete(() =>
                {
                    mChooseLayer.SetFingerTipEnable(false);
                    mRole.AddComponent<P002Role>();
                    mRole.SetActive(true);
                    StartTrayContainer();
                    SetSceneTouchEnable(true);
                });
            }, 1f);
            
        }
        if (isRight)
        {
            sender.mIcon.enabled = false;
			isRight = false;
		}
    }

    /// <summary>
    /// Attaches a resize to the pimpleoil item so that every OnResetScale sets its icon to 38 by
    /// 160.
    /// </summary>
    protected void OnLoadDifferent(ScrollItem sender)
    {
        if (sender.key == "pimpleoil")
        {
            sender.OnResetScale += (ScrollItem item) =>
                {
                    WJUtils.FindComponent<UISprite>(sender.gameObject, "Icon").SetDimensions(38, 160);
                };
        }
    }
    #endregion
    #region utils
    /// <summary>
    /// A dropped attar target is hidden, so its visible sibling attar_right is animated instead:
    /// scale to 1.2 over 0.5 with InBack, then back to 1 with OutBack.
    /// </summary>
    protected void RightChooseTool(GameObject tool)
    {
		if (tool.name.StartsWith("attar"))
		{
			tool = WJUtils.FindGameObjectByName(tool.transform.parent.gameObject, "attar_right");
		}

        DOTween.To(() => tool.transform.localScale,
                            sc => tool.transform.localScale = sc,
                            1.2f * Vector3.one,
                            0.5f).SetEase(Ease.InBack).OnComplete(() =>
                            {
                                DOTween.To(() => tool.transform.localScale,
                                sc => tool.transform.localScale = sc,
                                Vector3.one,
                                0.5f).SetEase(Ease.OutBack);
                            }); //添加一个放大动画
    }

    /// <summary>
    /// Later calls move every item in lastScrollItemList up by 180 over 0.5.
    /// </summary>
    protected void MoveScrollView()
    {
        if (!isFirst)
        {
            isFirst = true;
            return;
        }

        foreach (ScrollItem item in lastScrollItemList)
        {
            item.transform.DOLocalMove(item.transform.localPosition + new Vector3(0, 180, 0), 0.5f).SetEase(Ease.OutCirc);
        }
    }

    protected string GetSpriteName(GameObject go)
    {
        return go.GetComponent<UISprite>().spriteName;
    }

    protected int E_P002StateToInt(E_P002State state)
    {
        return (int)state;
    }

    /// <summary>
    /// There is no range check: 5 gives attar, and a value outside 0–8 gives an unnamed enum value.
    /// </summary>
    protected E_P002State IntToE_P002State(int num)
    {
        return (E_P002State)num;
    }

    /// <summary>
    /// Fades the children named "shade(Clone)" and "shadow_m(Clone)" to alpha 0 over 0.5; the names
    /// include the suffix Unity adds to instantiated copies.
    /// </summary>
    protected void HideShade(GameObject go)
    {
        UISprite shade = WJUtils.FindComponent<UISprite>(go, "shade(Clone)");
        DOTween.To(() => shade.alpha, al => shade.alpha = al, 0, 0.5f);
        UISprite shadow_m = WJUtils.FindComponent<UISprite>(go, "shadow_m(Clone)");
        DOTween.To(() => shadow_m.alpha, al => shadow_m.alpha = al, 0, 0.5f);
    }
    #endregion

}
