/*
 * Runs a hair-care mini-game page with four drag trays (wetting, shampoo bubbles, rinsing,
 * drying), a combing tray, and then a scroll list of hairstyles, headwear and hair colors. Init
 * binds each tray's touch, move and go-back events to its own handler set, and binds the scroll
 * container's item events to the dress-up handlers. OnLoaded starts the sequence at WashWet. Every
 * tray handler indexes mTrayContainer with the shared mCurState and builds up washValue or
 * bubbleNum until a threshold sets that tray's mIsFinish. Its go-back handler then schedules
 * ChangeNextState, which moves trays out and in and adds to the shared heart-bar progress.
 * Snapshot overrides hide UI around a screen capture and restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Overrides the PMiniGame lifecycle and snapshot hooks. All per-phase state lives in fields
/// because the tray callbacks, scroll callbacks and delayed Invoke calls all read and write it.
/// </summary>
public class P003Scenes : PMiniGame
{

    #region 成员
    /// <summary>
    /// Bound in Init to OnResetButton, which refills the role's hair paint board.
    /// </summary>
    public UIButton resetTest;
    /// <summary>
    /// The numeric values double as indexes into mTrayContainer: WashWet=0, Shampoo=1, WashClean=2,
    /// Hairdryer=3, Comb=4. HairColor=5 has no tray and is served by the scroll list instead.
    /// ChangeNextState advances by adding 1, so members must stay consecutive and in play order.
    /// </summary>
    public enum E_P003State
    {
        None = -1,
        WashWet,
        //搓发
        Shampoo,
        //洗发
        WashClean,
        //冲干净
        Hairdryer,
        //吹干
        Comb,
        //做发型
        HairColor,
        //试色
        StateCount
        //状态总数
    }
    /// <summary>
    /// Starts at None so that the first ChangeState call takes the plain branch, which moves the
    /// first tray in without a move-out or any progress.
    /// </summary>
    protected P003Scenes.E_P003State mCurState = P003Scenes.E_P003State.None;

    /// <summary>
    /// Filled in Init from the objects TrayContainer_01 to TrayContainer_05, so list index i
    /// matches the state whose value is i.
    /// </summary>
    protected List<TrayContainer> mTrayContainer = new List<TrayContainer>();

    protected ScrollContainer mScrollContainer;

    protected RandomIdleController randomIdleController;

    protected FingerTip mFingerTip;

    protected AnimatorEntity mQuee;

    protected P003Role mRole;

    protected GameObject mHairRoot;

    protected GameObject mHairWash;

    protected Vector3 headPosition = Vector3.zero;

    protected Vector3 mHairPosition = Vector3.zero;

    /// <summary>
    /// Shared accumulator reused by several phases. It runs 0 to 1 while wetting, drives the
    /// wet-overlay alpha, and is reset to 0 when wetting is finished. It runs 0 to 100 while drying
    /// and combing. Rinsing resets it on finish, and drying resets it on finish, so combing also
    /// starts from 0.
    /// </summary>
    protected float washValue ;

    protected GameObject mBubbleRoot;

    public GameObject hairPopo;

    protected UITexture mHairWet_above;

    protected Material mHairWet_under;

    protected UITexture mHairWater;

    protected XMCanvas mHairPopoCanvas;

    /// <summary>
    /// Allocated in InitHair at the size of the bubble canvas texture. OnWashCleanTouchEnd writes
    /// the canvas result into it, and OnShampooTouchBegin writes it back into the canvas material
    /// once mHairIsSave is true.
    /// </summary>
    protected Texture2D mHairSaveTexture;

    protected bool mHairIsSave;

    protected Camera mCamera01;

    protected Camera mCamera02;

    protected ParticleSystem mFinishParticle = new ParticleSystem();

    protected GameObject mHairRootRole;

    /// <summary>
    /// Set by the heart bar's finish handler. After that, CheckGameFinish stops adding progress for
    /// newly used items.
    /// </summary>
    protected bool mIsOkBtnShowd;

    protected bool mIsCollide;

    protected GameObject UI_Root;

    protected ParticleSystem hairEffect;

    protected ParticleSystem hairEffect02;

    protected HeartProgressBar mHeartProgressBar;

    /// <summary>
    /// Grows by 0.1 on each tray transition and on each first use of a scroll item key, and is
    /// clamped to 0..1 before reaching the bar. Trace: the five transitions
    /// WashWet→Shampoo→WashClean→Hairdryer→Comb→HairColor give 0.5, and five different scroll items
    /// add the other 0.5.
    /// </summary>
    protected float progress;

    protected GameObject mFingerTip_01;

    protected GameObject fingerObjpos;

    protected ScrollItem mCurItem;

    protected BlinkEye blinkeye;

    protected NextBubble nextBubble;

    protected CurHair curHairCan;

    /// <summary>
    /// Increased for each bubble made visible during shampooing and decreased for each fully
    /// visible bubble hit while rinsing. Rinsing finishes once it drops to 0 or below.
    /// </summary>
    private int bubbleNum;

    /// <summary>
    /// Holds the scroll container's on-screen local position, read in Init before the container is
    /// pushed 400 units to the right.
    /// </summary>
    protected Vector3 exitPosition = Vector3.zero;

    /// <summary>
    /// Debounce flag for OnSelectedItem. It is cleared on a handled selection and set again 0.3 s
    /// later by OnChangeToCanDressup.
    /// </summary>
    protected bool mCanMakeUp = true;

    /// <summary>
    /// Scroll item keys that have already added progress, so that selecting or painting the same
    /// item again adds nothing.
    /// </summary>
    protected List<string> mUsedScrollItemNameList = new List<string>();

    protected string mCurType = string.Empty;

    /// <summary>
    /// The world position mCamera02 moves to while a paintbrush is dragged out. curCameraPos below
    /// is the resting position it returns to on type change.
    /// </summary>
    protected Vector3 moveCameraPos = Vector3.zero;

    protected Vector3 curCameraPos = Vector3.zero;

    /// <summary>
    /// Local rest position of the guide finger. The looping hint sequence resets the finger to it
    /// after every move.
    /// </summary>
    protected Vector3 mFingerOriginPos = Vector3.zero;
    #endregion

    #region 底层方法
    /// <summary>
    /// Identifies this page to the base class.
    /// </summary>
    protected override PageNumber GetPageNum()
    {

        return PageNumber.P003;
    }

    protected override void SuperAwake()
    {
        // Init runs before the right-top button, next-button finger and frame-news setup. It
        // resolves every scene object and binds every event the later handlers depend on.
        base.SuperAwake();
        Init();
        AutoInitRightTopButton();
        AddNextBtnFinger();
        AutoInitFrameNews();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        // Shifts the base class's game menu 700 units along local z.
        mGameMenu.transform.localPosition += new Vector3(0, 0, -700);
    }

    protected override void OnLoaded()
    {
        // Only the first child of the role's hair anchor is removed. A fresh hair is created later
        // by ScrollContainerMoveIn once the combing phase is over.
        if (mHairRootRole.transform.childCount != 0)
        {
            GameObject.Destroy(mHairRootRole.transform.GetChild(0).gameObject);
        }
        // The role stays hidden during the first three phases. ChangeNextState shows it on
        // entering Hairdryer.
        mRole.gameObject.SetActive(false);
        Common.PlaySoundEffect("P003:005");
        #region Start时执行
        base.OnLoaded();

        // InitHair must run before ChangeState, because the shampoo and rinse handlers use the
        // bubble canvas and the save texture it creates.
        InitHair();

        ChangeState(E_P003State.WashWet);

        ShowFrameNews(null);
        // Runs after Init has filled mTrayContainer, because it reads the shampoo tray at index 1.
        InitShampooLock();
        #endregion
    }

    protected override void OnExit()
    {
        #region OnPageExit时执行
        base.OnExit();
        // Persists the role's current dress-up choices when the page exits.
        mRole.SaveMakeUp();
        #endregion
    }

    protected override void SuperDestroy()
    {
        #region Destroy时执行
        base.SuperDestroy();
        #endregion
    }
    #endregion

    #region 功能扩展方法
    /// <summary>
    /// Resolves all scene references by name under Art and UI Root, then binds events. Any missing
    /// object makes the later dereference throw, so object names in the scene must match these
    /// strings.
    /// </summary>
    protected void Init()
    {

        //Bind Event
        resetTest.onClick.Add(new EventDelegate(this, "OnResetButton"));
        // Root for the 3D scene objects. UI_Root below is the root for the NGUI widgets.
        GameObject artRoot = GameObject.Find("Art");

        UI_Root = GameObject.Find("UI Root");

        nextBubble = UI_Root.FindComponent<NextBubble>("nextBubble");

        curHairCan = artRoot.FindComponent<CurHair>("CurHair");

        mBubbleRoot = UI_Root.FindGameObjectByNameInAllChildren("HairBubbleRoot");

        mHeartProgressBar = UI_Root.FindComponent<HeartProgressBar>("HeartProgressBar");
        // Runs when the heart bar reports it is finished. It reports a game-finish event, starts
        // the star fly-out and stops the Common:015 loop if it is playing. It updates the P003
        // counters and rewards in GameProgressData, sets mIsOkBtnShowd so CheckGameFinish stops
        // adding progress, and shows the next button, its finger and the next bubble.
        mHeartProgressBar.AddFinish += delegate
        {
            WJUtils.UmengEvent("gameFinishFree", new string[] { "P003" });
            GameFinishFlyStar();
            if (Common.IsPlaySoundEffect("Common:015")) {
                Common.StopSoundEffect("Common:015");
            }
            Debug.Log("收集了一颗星");
            GameProgressData.Instance.AddEnterP003SceneCount();
            GameProgressData.Instance.AddEnterP003Score();
            mIsOkBtnShowd = true;
            nextButton.SetActive(true);
            SetNextBtnFinger(true);
            mFingerTip.EnableTip = false;

            nextBubble.gameObject.SetActive(true);
            nextBubble.ShowBubble();

            // Each time this finish handler runs, it adds another OnClickNextBtn subscription to
            // the bubble's Click.
            nextBubble.Click += new ED_Void(OnClickNextBtn);
			GameProgressData.Instance.ChangeRewardHeart (1);
			GameProgressData.Instance.SaveAddInfection(1);
			GameProgressData.Instance.SaveInfection(20);
        };
        hairEffect = UI_Root.FindComponent<ParticleSystem>("P003_Down");
        hairEffect02 = artRoot.FindComponent<ParticleSystem>("P003_Change");
        mHairWet_under = artRoot.FindGameObjectByName("hair_wet_under")
            .GetComponent<Renderer>().material;
        // Adds an AnimatorEntity at runtime. Later handlers rely on it for Blink_a, WashIdle and
        // similar clips, and the object is offset to a fixed local position.
        mQuee = artRoot.FindGameObjectByName("Quee").AddComponent<AnimatorEntity>();
        mQuee.transform.localPosition = new Vector3(-0.02f, -0.118f, 0);
        blinkeye = mQuee.GetComponent<BlinkEye>();
        // Same pattern for the role, found anywhere under Art. It gets a P003Role component and a
        // fixed placement.
        mRole = artRoot.FindGameObjectByNameInAllChildren("Quee_02").AddComponent<P003Role>();
        mRole.transform.localPosition = new Vector3(-0.08f, -1.221f, 1.5f);
        mRole.transform.localEulerAngles = new Vector3(0, 0, 0);
        mScrollContainer = UI_Root.FindGameObjectByNameInAllChildren("HairScrollContainer")
            .GetComponent<ScrollContainer>();
        mScrollContainer.gameObject.FindComponent<UIButton>("Btn_hide")
            .onClick.Add(new EventDelegate(this, "OnClickHide"));
        // Binds the dress-up phase callbacks. They are only used after ScrollContainerMoveIn
        // brings the list on screen.
        mScrollContainer.OnItemTouchBegin += OnTouchBeginItem;
        mScrollContainer.OnItemTouchEnd += OnTouchEndItem;
        mScrollContainer.OnItemClick += OnSelectedItem;
        mScrollContainer.OnItemDragOut += OnDragOutItem;
        mScrollContainer.OnItemDraMove += OnMovingItem;
        mScrollContainer.OnItemMoveEnd += OnMovingEnd;
        mScrollContainer.OnItemBack += OnReturnBackItem;
        mScrollContainer.OnQueryItem += QueryScrollItemKeyByType;
        mScrollContainer.OnTypeChange += OnTypeChange;
        mScrollContainer.ResolveDifferentType += OnLoadDifferentType;
        // The rest position is recorded before the container is pushed 400 units right,
        // off-screen, until the combing phase ends.
        exitPosition = mScrollContainer.transform.localPosition;
        mScrollContainer.transform.localPosition += new Vector3(400, 0, 0);
        mFingerTip_01 = mScrollContainer.gameObject.FindGameObjectByNameInAllChildren("finger_01");
        mFingerOriginPos = mFingerTip_01.transform.localPosition;
        fingerObjpos = mRole.gameObject.FindGameObjectByNameInAllChildren("location_hair");
        randomIdleController = this.GetComponent<RandomIdleController>();
        mFingerTip = mScrollContainer.gameObject
            .FindGameObjectByNameInAllChildren("finger").GetComponent<FingerTip>();
        mCamera01 = artRoot.FindGameObjectByName("Camera01").GetComponent<Camera>();
        mCamera02 = artRoot.FindGameObjectByName("Camera02").GetComponent<Camera>();
        // The resting camera position is captured here, before any CameraMove, so OnTypeChange can
        // always return to it.
        curCameraPos = mCamera02.transform.position;
        moveCameraPos = artRoot.FindGameObjectByNameInAllChildren("ColorHairCameraPos").transform.position;
        mHairRoot = mQuee.gameObject.FindGameObjectByNameInAllChildren("location_hair");
        // This hair instance sits under the wash figure. The wetting and rinsing handlers animate
        // it through its AnimatorEntity, and ChangeNextState later replaces the reference.
        mHairWash = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/CH_Hair_Blow01", mHairRoot);
        mHairPosition = artRoot.FindGameObjectByName("HairPosition").transform.position;
        // Converted to screen space with mCamera01, because FaceToPoint compares it against the
        // dragged tool's screen position.
        mHairPosition = mCamera01.WorldToScreenPoint(mHairPosition);
        mHairRootRole = mRole.gameObject.FindGameObjectByNameInAllChildren("location_hair");
        // Loops i = 0..4 to look up TrayContainer_01 to TrayContainer_05. The lookups must succeed
        // in order, or the hard-coded indexes below point at the wrong trays.
        for (int i = 0; i <= 4; i++)
        { 
            TrayContainer container = UI_Root.FindGameObjectByNameInAllChildren("TrayContainer_0" + (i + 1))
                .GetComponent<TrayContainer>();
            if (container != null)
            {
                mTrayContainer.Add(container);
            }
        }
        // Each block binds one tray to one phase's four handlers. The index must equal that
        // phase's enum value, because the handlers address the tray through mCurState.
        mTrayContainer[0].OnTouchBegin += OnWashWetTouchBegin;
        mTrayContainer[0].OnTouchEnd += OnWashWetTouchEnd;
        mTrayContainer[0].OnMoving += OnWashWetMoving;
        mTrayContainer[0].OnGoBack += OnWashWetGoBack;

        mTrayContainer[1].OnTouchBegin += OnShampooTouchBegin;
        mTrayContainer[1].OnTouchEnd += OnShampooTouchEnd;
        mTrayContainer[1].OnMoving += OnShampooMoving;
        mTrayContainer[1].OnGoBack += OnShampooGoBack;

        mTrayContainer[2].OnTouchBegin += OnWashCleanTouchBegin;
        mTrayContainer[2].OnTouchEnd += OnWashCleanTouchEnd;
        mTrayContainer[2].OnMoving += OnWashCleanMoving;
        mTrayContainer[2].OnGoBack += OnWashCleanGoBack;

        mTrayContainer[3].OnTouchBegin += OnHairdryerTouchBegin;
        mTrayContainer[3].OnTouchEnd += OnHairdryerTouchEnd;
        mTrayContainer[3].OnMoving += OnHairdryerMoving;
        mTrayContainer[3].OnGoBack += OnHairdryerGoBack;
        
        // The comb tray alone gets a -100 x offset on its KeepSideWidget.
        mTrayContainer[4].GetComponent<KeepSideWidget>().offset = new Vector2(-100, 0);
        mTrayContainer[4].OnTouchBegin += OnCombTouchBegin;
        mTrayContainer[4].OnTouchEnd += OnCombTouchEnd;
        mTrayContainer[4].OnMoving += OnCombMoving;
        mTrayContainer[4].OnGoBack += OnCombGoBack;
    }

    /// <summary>
    /// Prepares the shampoo bubble canvas. The default canvas material is set up first and then
    /// replaced with the renderer's material, so strokes draw on the visible object. The save
    /// texture is created to match that material's _MainTex size.
    /// </summary>
    protected void InitHair()
    {
        mHairWet_above = UI_Root.FindComponent<UITexture>("hairWet");
        mHairWater = UI_Root.FindComponent<UITexture>("HairWater");

        hairPopo = GameObject.Find("Art/hairPopo");
        mHairPopoCanvas = hairPopo.GetComponent<XMCanvas>();
        mHairPopoCanvas.SetDefaultCanvasMaterial();
        mHairPopoCanvas.CanvasMaterial = hairPopo.GetComponent<Renderer>().material;
        Texture tex = mHairPopoCanvas.CanvasMaterial.GetTexture("_MainTex");
        mHairSaveTexture = new Texture2D(tex.width, tex.height);
    }

    /// <summary>
    /// Resizes the box colliders of the LockObject children under the shampoo tray's hair_bubble_02
    /// and hair_bubble_03. Each lock object is skipped if it is absent, but both bubble objects
    /// must exist.
    /// </summary>
    protected void InitShampooLock()
    {
        GameObject hairbubble02 = mTrayContainer[1].gameObject.FindGameObjectByNameInAllChildren("hair_bubble_02");
        GameObject hairbubble03 = mTrayContainer[1].gameObject.FindGameObjectByNameInAllChildren("hair_bubble_03");
        GameObject lockObject02 = hairbubble02.FindGameObjectByName("LockObject");
        GameObject lockObject03 = hairbubble03.FindGameObjectByName("LockObject");
        if (lockObject02 != null)
        {
            lockObject02.GetComponent<BoxCollider>().center = new Vector3(-24.22f, 67.66f, 0);
            lockObject02.GetComponent<BoxCollider>().size = new Vector3(86.74f, 210f, 1);
        }
        if (lockObject03 != null)
        {
            lockObject03.GetComponent<BoxCollider>().center = new Vector3(-24.22f, 67.66f, 0);
            lockObject03.GetComponent<BoxCollider>().size = new Vector3(86.74f, 210f, 1);
        }
    }

    /// <summary>
    /// Slides the dress-up list in. When that finishes, the hair under the role's anchor is swapped
    /// for a new one from FirstInstantiateHair and the tip is enabled. The role, left at y = -180
    /// by the Hairdryer transition, then turns back to about 0 over 1.5 s.
    /// </summary>
    protected void ScrollContainerMoveIn()
    {
        mScrollContainer.Show(()=> {
            // Assumes the anchor has at least one child. The Hairdryer transition puts the wash
            // hair prefab there.
            GameObject.Destroy(mHairRootRole.transform.GetChild(0).gameObject);
            mRole.FirstInstantiateHair();
            mScrollContainer.MoveComplete();
            mFingerTip.EnableTip = true;
            DOTween.To(() => {
                return mRole.transform.localEulerAngles;
            }, ro => {
                mRole.transform.localEulerAngles = ro;
            }, new Vector3(0, 0.001f, 0), 1.5f);
        });
    }

    /// <summary>
    /// Toggles the list: Show state hides it, any other state shows it.
    /// </summary>
    public void OnClickHide()
    {
        if (mScrollContainer.curState == ScrollContainer.ContainerState.Show)
        {
            mScrollContainer.Hide();
        }
        else
        {
            mScrollContainer.Show();
        }

    }

    /// <summary>
    /// Fired on press. It stops hints and disables the scroll container component so the list does
    /// not scroll while an item is held. For paintbrush items that are neither GetFree nor Locked,
    /// it schedules ClickPaintbrush after 0.2 s. OnTouchEndItem cancels this, so a tap shorter than
    /// 0.2 s never detaches the icon.
    /// </summary>
    protected void OnTouchBeginItem(ScrollItem sender)
    {
        mFingerTip.EnableTip = false;
        SetFingerTipEnable(false,null);
        mScrollContainer.enabled = false;
        if (sender.Template.IsPaintbrush)
        {
            mCurItem = sender;
            if (sender.CurState != ScrollItem.State.GetFree
                && sender.CurState != ScrollItem.State.Locked)
            {
                Invoke("ClickPaintbrush",0.2f);
            }
        }
    }

    /// <summary>
    /// Lifts the held paintbrush icon out of the scrolling list. It hides the item background,
    /// stops the icon driving the scroll view, reparents it under ItemsBoxs and swaps in the drag
    /// sprite. If the template has a CollisionIcon, it adds or reactivates a collisionIcon child.
    /// The widget is then moved from its old UIPanel to ItemsBoxs' panel, because an NGUI widget is
    /// drawn by the panel it is registered with, not only by its transform parent.
    /// </summary>
    private void ClickPaintbrush()
    {
        ScrollItem sender = mCurItem;
        sender.gameObject.FindGameObjectByName("bg").SetActive(false);
        sender.mIcon.GetComponent<UIDragScrollView>().enabled = false;
        GameObject go = mScrollContainer.gameObject.FindGameObjectByName("ItemsBoxs");
        //change the parent
        sender.mIcon.transform.parent = go.transform;
        sender.mIcon.spriteName = sender.Template.IconDrag;
        sender.mIcon.MakePixelPerfect();
        if (sender.Template.CollisionIcon != string.Empty)
        {
            GameObject iconNew = sender.mIcon.gameObject.FindGameObjectByName("collisionIcon");
            if (iconNew == null)
            {
                UISprite mIcon = NGUITools.AddChild<UISprite>(sender.mIcon.gameObject);
                mIcon.depth = 2;
                mIcon.name = "collisionIcon";
                // CollisionIcon is split on '|'. Part 0 is the sprite name and part 1 is the local
                // position string for WJUtils.ParseVector3String, so the value needs at least one
                // '|'.
                string[] split = sender.Template.CollisionIcon.Split('|');
                mIcon.atlas = sender.mIcon.atlas;
                mIcon.spriteName = split[0];
                mIcon.transform.localPosition = WJUtils.ParseVector3String(split[1]);
                mIcon.MakePixelPerfect();
            }
            else
            {
                iconNew.SetActive(true);
            }
        }
        sender.mIcon.panel.RemoveWidget(sender.mIcon);
        sender.mIcon.panel = go.GetComponent<UIPanel>();
        sender.mIcon.panel.AddWidget(sender.mIcon);
    }

    /// <summary>
    /// Paintbrush items play the tap sound only when the press ended without movement. Any pending
    /// ClickPaintbrush is cancelled, and the icon is returned under its own item.
    /// </summary>
    protected void OnTouchEndItem(ScrollItem sender)
    {
        if (sender.Template.IsPaintbrush)
        {
			
            if (! sender.mIsMoved) {
                Common.PlaySoundEffect("Common:003");
            }
            mCurItem = null;
            this.CancelInvoke("ClickPaintbrush");
            if (sender.mIcon.transform.parent != sender.transform)
            {
                sender.mIcon.transform.parent = sender.transform;
            }

        }
    }

    /// <summary>
    /// Repaints the role's hair board in its current draw color. The clear color is set to the draw
    /// color before the board is recreated and cleared, then the result is rendered and saved
    /// through the role. It needs a child with HairCanvas under the role's hair anchor.
    /// </summary>
    protected void OnResetButton()
    {
        GameObject hair = mHairRootRole.transform.GetChild(0).gameObject;
        HairCanvas hc = hair.GetComponent<HairCanvas>();
        hc.ClearColor = hc.DrawColor;
        Debug.Log("ResetColor: " + ((Color32)hc.DrawColor));
        hc.CreateBoard();
        hc.Clear();
        hc.RenderToTexture();
        mRole.SaveHairPaint();
    }

    /// <summary>
    /// Handles a tap (and, through OnDragOutItem, a drag-out) according to the item's state, and
    /// only while mCanMakeUp is true. Every handled call, whatever the state, blocks further
    /// selections for 0.3 s.
    /// </summary>
    protected void OnSelectedItem(ScrollItem sender)
    {
        string type = sender.Template.Type;


        if (mCanMakeUp)
        {
            switch (sender.CurState)
            {
                case ScrollItem.State.Normal:
                case ScrollItem.State.New:
                    mScrollContainer.RefreshCurScrollList();
                    // Hair and Headwear items are put on by type and key. For Hair, the painted
                    // texture is cleared first so old paint does not stay on the new hairstyle.
                    if (sender.Template.Type == "Hair" || sender.Template.Type == "Headwear")
                    {
                        if (sender.Template.Type == "Hair")
                        {
                            mRole.CleanHairTexture();
                        }
                        mRole.PutonDress(type, sender.Template.key);
                    }
                    // FullColor builds a texture path from the current hair's object name cut at
                    // the first '('. Unity's instantiation suffix "(Clone)" is dropped this way,
                    // and the template's ResName is appended. Example: "HairA(Clone)" with ResName
                    // "_red" gives "Entities/DressUp/Texture/HairA_red". The texture becomes
                    // _MainTex with no _TargetTex, and both paint canvases are cleared and saved.
                    if (sender.Template.Type == "FullColor")
                    {
                        string path = mRole.MHair.name;
                        path = path.Split('(')[0];
                        path = "Entities/DressUp/Texture/" + path + DressupTemplate.Tem(sender.key).ResName;
                        Material mat = mRole.MHair.FindGameObjectByName("Skin")
                            .GetComponent<Renderer>().material;
                        Debug.Log("hairTexturePath: " + path);
                        mat.SetTexture("_MainTex",
                            Resources.Load<Texture2D>(path));
                        mat.SetTexture("_TargetTex", null);
                        XMCanvas canvas = mRole.MHair.GetComponentInChildren<XMCanvas>();
                        canvas.Clear();
                        curHairCan.Clear();
                        mRole.SaveHairPaint();
                        Common.ShowParticles("Particles/P003/P003_Down", UI_Root, 5)
                            .transform.localPosition = new Vector3(-60, 0, 0);
                    }
                    // Non-paintbrush items, including FullColor, get sounds and the change effect.
                    // They pause random idles and count toward progress, and half the time they
                    // play hair animation 2 before returning to 100.
                    if (sender.Template.IsPaintbrush == false)
                    {
                        Common.PlaySoundEffect("Common:030");
						Common.PlaySoundEffect("Common:003");
                        hairEffect02.Play();
                        randomIdleController.isEnable = false;
                        CheckGameFinish(sender.Template.key);
                        if (WJUtils.RandomInt(2) == 0)
                        {
                            mRole.mAnimator.PlayAnimation("hair", 2, a => {
                                mRole.mAnimator.PlayAnimation("hair", 100);
                            });
                        }
                    } else
                    {
                        // A paintbrush selection paints nothing yet. It builds the same kind of
                        // path and sets it as the Skin canvas's target texture. It then clears
                        // both canvases and resets mIsCollide, so OnMovingItem reveals that
                        // texture where the brush touches.
                        GameObject hair = mHairRootRole.transform.GetChild(0).gameObject;
                        XMCanvas canvas = hair.FindGameObjectByName("Skin").GetComponent<XMCanvas>();
                        string path = mRole.MHair.name;
                        path = path.Split('(')[0];
                        path = "Entities/DressUp/Texture/" + path + DressupTemplate.Tem(sender.key).ResName;
                        Debug.Log("TargetTexture: " + canvas.gameObject.name);
                        mRole.GetSaveTex();
                        canvas.SetTargetTexture(path);
                        canvas.Clear();
                        curHairCan.Clear();
                        mIsCollide = false;
                    }

                    break;
                // Tapping the item that is already worn removes that type from the role.
                // Paintbrush items are left alone here.
                case ScrollItem.State.Selected:
                    mScrollContainer.RefreshCurScrollList();
                    if (sender.Template.IsPaintbrush == false)
                    {
                        mRole.TakeoffDress(type);
                    }
                    break;
                case ScrollItem.State.Locked:
                    Store.ShowMiniStore(Store.StoreType.Costumes);
                    break;
                case ScrollItem.State.GetFree:
                    // Marks the item before the free-reward video is requested for its GetFreeKey.
                    sender.isLockState = true;
                    WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey);
                    break;
                case ScrollItem.State.Costed:
                    break;
                case ScrollItem.State.LevelLimit:
                    break;

            }

            // Any pending re-enable is cancelled first, so rapid taps always get a full 0.3 s
            // lockout from the last handled one.
            mCanMakeUp = false;
            CancelInvoke("OnChangeToCanDressup");
            Invoke("OnChangeToCanDressup", 0.3f);
        }

    }

    protected void OnChangeToCanDressup()
    {

        mCanMakeUp = true;
    }

    /// <summary>
    /// A drag-out first runs the normal selection, which sets the paintbrush target texture. For
    /// paintbrushes it then zooms the camera and hides the item background. It also attaches a
    /// general_smash particle to collisionIcon, stopped and set to loop without auto-play, so
    /// OnMovingItem can start it on the first hit.
    /// </summary>
    protected void OnDragOutItem(ScrollItem sender)
    {

        OnSelectedItem(sender);

        if (sender.Template.IsPaintbrush)
        {
            Common.PlaySoundEffect("P005:002");

            #region 移动摄像头
            //作用：
            //小笔刷拖出将镜头移动到CameraPos1的位置上
	    //拿走画笔后防色板会变小，挡到了小笔刷，故隐藏。
            CameraMove(moveCameraPos);
	    sender.gameObject.FindComponent<UISprite>("bg").gameObject.SetActive(false);
            #endregion
            GameObject smash = sender.mIcon.gameObject
                        .FindGameObjectByName("collisionIcon");
            if (smash)
            {
                ParticleSystem ps = Common.ShowParticles("Particles/general/general_smash", smash);
                ps.Stop();
                ParticleSystem.MainModule main = ps.main;
                main.loop = true;
                main.playOnAwake = false;
            }
        }
    }

    /// <summary>
    /// While a paintbrush is dragged, it asks the role to paint at collisionPos. On a hit, it
    /// attaches the color particle once (found by its clone name), starts the smash particle and
    /// counts the item key toward progress, which takes effect only on first use. It also keeps the
    /// paint sound looping.
    /// </summary>
    protected void OnMovingItem(ScrollItem sender, Vector3 collisionPos)
    {
        string type = sender.Template.Type;
        if (sender.Template.IsPaintbrush)
        {
            mIsCollide = mRole.PaintBrush(collisionPos,type,sender.Template.key);
            if (mIsCollide)
            {
                if (sender.mIcon.gameObject
                            .FindGameObjectByNameInAllChildren("P003_Partcolor(Clone)") == null)
                {
                    ParticleSystem ps = Common.ShowParticles("Particles/P003/P003_Partcolor", sender.mIcon.gameObject);
                    ps.gameObject.FindGameObjectByNameInAllChildren("comb_1").SetActive(false);
                    ParticleSystem smashPs = sender.mIcon.gameObject.FindComponent<ParticleSystem>("general_smash(Clone)");
                    if (smashPs != null)
                    {
                        smashPs.Play();
                    }
                }
                CheckGameFinish(sender.Template.key);
                if (! Common.IsPlaySoundEffect("P005:001"))
                {
                    Common.PlaySoundEffect("P005:001");
                }
            }
        }
    }

    /// <summary>
    /// Removes the color particle when the drag ends and saves the painted hair. It always returns
    /// false to the container.
    /// </summary>
    protected bool OnMovingEnd(ScrollItem sender, Vector3 collisionPos)
    {
        if (sender.Template.IsPaintbrush)
        {
            GameObject go = sender.mIcon.gameObject
                            .FindGameObjectByNameInAllChildren("P003_Partcolor(Clone)");
            if (go != null)
            {
                GameObject.Destroy(go);
            }

            string type = sender.Template.Type;
            mRole.SaveHairPaint();
        }
        return false;
    }

    /// <summary>
    /// Restores the item background and destroys the smash particle. The next drag-out then creates
    /// a fresh, stopped one.
    /// </summary>
    protected void OnReturnBackItem(ScrollItem sender)
    {
        if (sender.Template.IsPaintbrush)
        {
            UISprite bg = sender.gameObject.FindComponent<UISprite>("bg");
            if (bg != null)
            {
                bg.gameObject.SetActive(true);
            }
            GameObject go = sender.mIcon.gameObject
                            .FindGameObjectByNameInAllChildren("general_smash(Clone)");
            if (go != null)
            {
                GameObject.Destroy(go);
            }
        }
    }

    /// <summary>
    /// Stores the new list type and stops both hints. ChooseColor starts the looping finger hint
    /// toward the role's location_hair and blocks role clicks. Other types re-enable the list tip
    /// and role clicks. The camera returns to rest if a paintbrush drag left it elsewhere.
    /// </summary>
    protected void OnTypeChange(string typeString)
    {

        mCurType = typeString;
        SetFingerTipEnable(false,null);
        mFingerTip.EnableTip = false;
		if (typeString == "ChooseColor") {
            SetFingerTipEnable(true, fingerObjpos);
            mRole.canClickRole = false;
        } else {
            mFingerTip.EnableTip = true;
            mRole.canClickRole = true;
        }

        if (mCamera02.transform.position != curCameraPos)
            CameraMove(curCameraPos);
    }

    /// <summary>
    /// The scroll container uses this to learn which item key the role currently has for a type, as
    /// stored in GameProgressData.
    /// </summary>
    protected string QueryScrollItemKeyByType(string itemTypeStr)
    {
        return GameProgressData.Instance.QueryDress(mRole.RoleKey, itemTypeStr);
    }

    /// <summary>
    /// Adjusts each item's background by type. FullColor gets the bottle sprite and raises bg,
    /// Selected and Split by 12.9. ChooseColor gets the part-color bottle. Hair and Headwear lose
    /// the background entirely. Later lookups of "bg" on those items find nothing.
    /// </summary>
    protected void OnLoadDifferentType(ScrollItem sender)
    {
        UISprite mBg = sender.gameObject.FindComponent<UISprite>("bg");
        switch (sender.Template.Type)
        {
            case "FullColor":
                mBg.spriteName = "color_bottle";
                mBg.MakePixelPerfect();
                mBg.transform.localPosition = new Vector3(0, 12.9f, 0);
                sender.gameObject.FindGameObjectByName("Selected").transform.localPosition
                    = new Vector3(0, 12.9f, 0);
                sender.gameObject.FindGameObjectByName("Split").transform.localPosition
                    = new Vector3(0, 12.9f, 0);
                break;
            case "ChooseColor":
                mBg.spriteName = "partcolor_bottle";
                mBg.MakePixelPerfect();
                break;
            case "Hair":
            case "Headwear":
                GameObject.Destroy(mBg.gameObject);
                break;
        }
    }

    /// <summary>
    /// Counts each scroll item key once. A ChooseColor key also plays the change effect. Progress
    /// grows by 0.1 per new key only until the finish handler has set mIsOkBtnShowd, but keys are
    /// still recorded after that.
    /// </summary>
    protected void CheckGameFinish(string scrollItemKey)
    {
        if (!mUsedScrollItemNameList.Contains(scrollItemKey))
        {
            if (scrollItemKey.StartsWith("ChooseColor"))
            {
                hairEffect02.Play();
            }
            mUsedScrollItemNameList.Add(scrollItemKey);
            if (!mIsOkBtnShowd)
            {
				progress += 0.1f;
				mHeartProgressBar.ChangeValue(Mathf.Clamp(progress,0f,1f));
                if (mHeartProgressBar.GetCurProgressBarValue() >= 0.9f)
                {
					
                }
            }
        }
    }

    /// <summary>
    /// Star fly-out timeline. At 2.6 s the star shows. At 2.9 s it moves linearly to the menu's
    /// Goback button over 1 s, with a sound on arrival at 3.9 s, and fly_1 is shown. At 3.4 s
    /// fly_1's tween is created with a 0.5 s delay, so it runs from 3.9 s to 4.9 s.
    /// </summary>
    protected void GameFinishFlyStar()
    {
        UI_Root.FindGameObjectByNameInAllChildren("general_GameStar_flyout").SetActive(true);

        GameObject star = UI_Root.FindGameObjectByNameInAllChildren("fly");
        GameObject fly_01 = UI_Root.FindGameObjectByNameInAllChildren("fly_1");
        GameObject home = mGameMenu.FindGameObjectByName("Goback");

        Schedule.scheduleOnce(this.gameObject, (a) => {
            star.SetActive(true);

            Schedule.scheduleOnce(this.gameObject, c => {
                star.transform.DOMove(home.transform.position, 1).SetEase(Ease.Linear).OnComplete(()=> {
                    Common.PlaySoundEffect("Common:031");
                });
                fly_01.SetActive(true);
                Schedule.scheduleOnce(this.gameObject, c1 => {
                    fly_01.transform.DOMove(home.transform.position, 1).SetEase(Ease.Linear).SetDelay(0.5f);
                },0.5f);
            },0.3f);
        },2.6f);
    }
    #endregion

    #region 各阶段托盘处理
    /// <summary>
    /// Scheduled 0.1 s after each tray touch-begin and cancelled on touch-end, so touches shorter
    /// than 0.1 s play no drag-out sound.
    /// </summary>
    protected void TrayPlayDragOutSound()
    {
        Common.PlaySoundEffect("Common:003");
    }

    /**
	 * washWet
	 * **/
    protected bool OnWashWetTouchBegin(DragObject sender)
    {
        // The tray lookup through mCurState assumes this tray is the current one. Hints and
        // floating are stopped, random idles paused and the water particle started.
        Invoke("TrayPlayDragOutSound", 0.1f);
        Common.PlaySoundEffect("P003:001");
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        mTrayContainer[(int)mCurState].SetFloat(false);
        randomIdleController.isEnable = false;
        ParticleSystem particle = sender
            .gameObject.FindGameObjectByName("water").GetComponent<ParticleSystem>();

        particle.Play();

        return false;
    }

    /// <summary>
    /// Each drag frame turns the tool toward the hair with FaceToPoint. It then casts a ray from
    /// mCamera01 through the screen point of the tool's ColliderPos. Every collider on the ray
    /// starts a blink if none is playing, and every Hair-tagged hit adds 0.02 to washValue.
    /// </summary>
    protected bool OnWashWetMoving(DragObject sender, Vector2 delta)
    {
        //改变碗的角度，使其一直朝向头发
        Vector3 screenPoint = sender.transform.position;
        screenPoint = UICamera.mainCamera.WorldToScreenPoint(screenPoint);
        Vector3 rotation = FaceToPoint(mHairPosition, screenPoint,
            new Vector2(-100, 100), new Vector2(-30, 30), new Vector2(0, 15), new Vector2(-45, 45));
        sender.transform.eulerAngles = rotation;

        Vector3 colliderPos = sender.gameObject.FindGameObjectByName("ColliderPos")
                                    .transform.position;

        Ray ray = mCamera01.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));

        Vector3 targetPos = Vector3.zero;

        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; i++)
        {

            if (mQuee.IsPlaying("Blink_a") == false
                && mQuee.IsPlaying("Blink_b") == false)
            {
                blinkeye.EnableTip = false;
                mQuee.mAnimator.SetLayerWeight(1, 1);
				mQuee.PlayAnimation("Blink_a", 0.1f, 1, 1);
            }
            if (hits[i].collider.tag == "Hair")
            {
                washValue += 0.02f;
            }
        }
        // Clamped wetness drives both wet overlays' alpha. Finishing needs 0.9, which is 45 Hair
        // hits at 0.02. SetPressFalse then ends the drag.
        washValue = Mathf.Clamp(washValue, 0f, 1f);

        mHairWet_above.alpha = washValue;
        mHairWet_under.color = new Color(mHairWet_under.color.r, mHairWet_under.color.g,
            mHairWet_under.color.b, washValue);
        if (washValue >= 0.9 & mTrayContainer[(int)mCurState].mIsFinish==false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            sender.SetPressFalse();
        }

        return false;
    }

    /// <summary>
    /// After release, a finished tray's colliders stay disabled so it cannot be dragged again. An
    /// unfinished one can be picked up again. The wash hair plays Dry either way.
    /// </summary>
    protected bool OnWashWetTouchEnd(DragObject sender)
    {

        CancelInvoke("TrayPlayDragOutSound");
        Common.StopSoundEffect("P003:001");
        randomIdleController.isEnable = true;
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(false);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(true);
        }
        mHairWash.GetComponent<AnimatorEntity>().PlayAnimation("Dry", 0.1f, 1, 1);

        return false;
    }

    /// <summary>
    /// Runs when the tool has returned to the tray. If the phase is finished, it resets washValue
    /// and turns off the water. It enables the bubble canvas's MeshCollider and the bubble root for
    /// the next phase, detaches the tool from input and moves on after 0.1 s. Otherwise the finger
    /// hint comes back.
    /// </summary>
    protected bool OnWashWetGoBack(DragObject sender)
    {

        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            //移除事件添加
            washValue = 0;
            sender.gameObject.FindGameObjectByName("water").SetActive(false);
            mHairPopoCanvas.gameObject.GetComponent<MeshCollider>().enabled = true;
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            mBubbleRoot.SetActive(true);
            Invoke("ChangeNextState", 0.1f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }

        return false;
    }

    /**
	 * shampoo
	 * 洗头液与泡泡
	 * */
    protected bool OnShampooTouchBegin(DragObject sender)
    {
        // Restores the saved canvas result if a rinse has stored one. The target texture is chosen
        // by the tool's object name, and the drawn layer is cleared.
        Invoke("TrayPlayDragOutSound", 0.1f);

        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        mTrayContainer[(int)mCurState].SetFloat(false);
        randomIdleController.isEnable = false;
        if (mHairIsSave)
        {
            mHairPopoCanvas.CanvasMaterial.SetTexture("_MainTex", mHairSaveTexture);
        }
        mHairPopoCanvas.SetTargetTexture("Entities/Item/Texture/Hair/" + sender.name);
        mHairPopoCanvas.ClearDrawRender();
        return false;
    }

    /// <summary>
    /// Uses the UI camera's ray through ColliderPos. Any bubble-tagged collider still at alpha 0
    /// gets a texture named from the third '_'-separated part of the tool's name, then fades in
    /// over 0.2 s, pulses and increases bubbleNum. Example: a tool named "a_b_3" loads
    /// hair_bubble_3. The tool's name needs at least three parts.
    /// </summary>
    protected bool OnShampooMoving(DragObject sender, Vector2 delta)
    {
        sender.gameObject
            .FindGameObjectByNameInAllChildren("p003_Shampoo").GetComponent<ParticleSystem>().Play();
        Vector3 colliderPos = sender.gameObject.FindGameObjectByName("ColliderPos")
                                    .transform.position;

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));

        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; i++)
        {

				if (hits [i].collider.tag == "bubble") {
					if (! Common.IsPlaySoundEffect("P003:002")) {
						Common.PlaySoundEffect("P003:002");
					}
					UITexture tex = hits [i].collider.GetComponent<UITexture> ();
					if (tex.alpha == 0) {
						tex.mainTexture = Resources.Load<Texture2D> (
							"Entities/Item/Texture/Hair/hair_bubble_"
							+ sender.name.Split ('_') [2]);
						DOTween.To (() => {
							return tex.alpha;
						}, al => {
							tex.alpha = al;
						}, 1, 0.2f);
						tex.transform.DOScale (1.2f * Vector3.one, 0.5f).SetLoops (2, LoopType.Yoyo);
						bubbleNum++;
					}
				}
			
        }

        // Despite its name, this is true while any child of mBubbleRoot still has no texture. The
        // phase finishes only when every bubble has been given one.
        bool isBubblesFinsihed = false;
        foreach (Transform item in mBubbleRoot.transform)
        {
            if (item.GetComponent<UITexture>().mainTexture == null)
            {
                isBubblesFinsihed = true;
            }
        }
        if (!isBubblesFinsihed && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            sender.SetPressFalse();
        }

        return false;
    }

    /// <summary>
    /// Stops the shampoo particle, which OnShampooMoving restarts on every move. The collider rule
    /// is the same as in the wetting phase.
    /// </summary>
    protected bool OnShampooTouchEnd(DragObject sender)
    {
        CancelInvoke("TrayPlayDragOutSound");
        ParticleSystem particle = sender
            .gameObject.FindGameObjectByNameInAllChildren("p003_Shampoo").GetComponent<ParticleSystem>();
        particle.Stop();
        randomIdleController.isEnable = true;

        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(false);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(true);
        }
        return false;
    }

    /// <summary>
    /// A finished tray is detached from input and the next phase follows after 0.1 s. Otherwise the
    /// hint returns.
    /// </summary>
    protected bool OnShampooGoBack(DragObject sender)
    {
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;

            Invoke("ChangeNextState", 0.1f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }

        return false;
    }

    /**
	 * washClean
	 * */
    protected bool OnWashCleanTouchBegin(DragObject sender)
    {
        // Same start as wetting: delayed drag sound, water sound, hints off, idles paused, water
        // particle on.
        Invoke("TrayPlayDragOutSound", 0.1f);
        Common.PlaySoundEffect("P003:001");
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        mTrayContainer[(int)mCurState].SetFloat(false);
        randomIdleController.isEnable = false;
        ParticleSystem particle = sender
                                            .gameObject.FindGameObjectByName("water").GetComponent<ParticleSystem>();
        particle.Play();

        return false;
    }
    /// <summary>
    /// Rinsing aims the tool like wetting but casts from the UI camera. A bubble is subtracted from
    /// bubbleNum only when it is hit at full alpha 1. Each hit starts a 1.6 s fade to 0, so a
    /// bubble already fading is not counted twice. Hits also start the wash idle and hair wash
    /// animations if they are not running.
    /// </summary>
    protected bool OnWashCleanMoving(DragObject sender, Vector2 delta)
    {

        //改变碗的角度，使其一直朝向头发
        Vector3 screenPoint = sender.transform.position;
        screenPoint = UICamera.mainCamera.WorldToScreenPoint(screenPoint);
        Vector3 rotation = FaceToPoint(mHairPosition, screenPoint,
            new Vector2(-100, 100), new Vector2(-30, 30), new Vector2(0, 15), new Vector2(-45, 45));
        sender.transform.eulerAngles = rotation;

        Vector3 colliderPos = sender.gameObject.FindGameObjectByName("ColliderPos")
                                    .transform.position;

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));

        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; i++)
        {
				if (hits [i].collider.tag == "bubble") {
					UITexture tex = hits [i].collider.gameObject.GetComponent<UITexture> ();
					if (tex.alpha == 1) {
						bubbleNum--;
					}
					tex.transform.DOScale (1.2f * Vector3.one, 0.8f).SetLoops (2, LoopType.Yoyo);
					DOTween.To (() => {
						return tex.alpha;
					}, co => {
						tex.alpha = co;
					}, 0, 1.6f).OnComplete (() => {
					});
					if (mQuee.IsPlaying("WashIdle") == false) {
						mQuee.PlayAnimation("WashIdle", 0.1f, 1, 1);
					}

					if (mHairWash.GetComponent<AnimatorEntity>().IsPlaying("Hair_Wash") == false) {
						mHairWash.GetComponent<AnimatorEntity>().PlayAnimation("Hair_Wash", 0.1f, 1, 1);
					}
				}
        }
        // Finishes when bubbleNum reaches 0. If no bubble was counted while shampooing, the first
        // drag frame already finishes the phase.
        if (bubbleNum <= 0 && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            sender.SetPressFalse();
        }

        return false;
    }

    /// <summary>
    /// Saves the bubble canvas result into mHairSaveTexture and sets mHairIsSave for
    /// OnShampooTouchBegin. washValue is reset only when the phase is finished.
    /// </summary>
    protected bool OnWashCleanTouchEnd(DragObject sender)
    {
        CancelInvoke("TrayPlayDragOutSound");
        Common.StopSoundEffect("P003:001");
        randomIdleController.isEnable = true;
        mHairPopoCanvas.SaveResultToTexture(ref mHairSaveTexture);
        mHairIsSave = true;

        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(false);
            washValue = 0;
        }
        else
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(true);
        }
        return false;
    }

    protected bool OnWashCleanGoBack(DragObject sender)
    {
        // On finish, the bubbles are hidden along with the water, and the tray is detached before
        // the Hairdryer transition.
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            //移除泡泡
            mBubbleRoot.SetActive(false);

            sender.gameObject.FindGameObjectByName("water").SetActive(false);
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;

            Invoke("ChangeNextState", 0.1f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }

        return false;
    }

    /**
	 * hairdryer
	 * */
    protected bool OnHairdryerTouchBegin(DragObject sender)
    {
        // The dryer sound starts right away, alongside the wind particle and the first drying
        // animation on the current mHairWash instance.
        Common.PlaySoundEffect("P003:003");
        Invoke("TrayPlayDragOutSound", 0.1f);
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        mTrayContainer[(int)mCurState].SetFloat(false);
        randomIdleController.isEnable = false;
        ParticleSystem particle = sender
           .gameObject.FindGameObjectByName("wind").GetComponent<ParticleSystem>();
        particle.Play();
        mHairWash.GetComponent<AnimatorEntity>()
            .PlayAnimation("Hair_Dry_a", 0.1f, 1, 1);

        return false;
    }

    /// <summary>
    /// Drying uses a 0..100 scale. Each Hair-tagged hit on mCamera02's ray adds 1.5, so 67 hits
    /// finish it (100.5 clamped to 100). mCamera02 is used because the Hairdryer transition
    /// disables mCamera01.
    /// </summary>
    protected bool OnHairdryerMoving(DragObject sender, Vector2 delta)
    {
        float all = 100;
        if (!Common.IsPlaySoundEffect("P003:003"))
        {
            Common.PlaySoundEffect("P003:003");
        }
        Vector3 screenPoint = sender.transform.position;
        screenPoint = UICamera.mainCamera.WorldToScreenPoint(screenPoint);
        Vector3 rotation = FaceToPoint(mHairPosition, screenPoint,
            new Vector2(-100, 100), new Vector2(-30, 30), new Vector2(0, 15), new Vector2(-45, 45));
        sender.transform.eulerAngles = rotation;

        Vector3 colliderPos = sender.gameObject.FindGameObjectByName("ColliderPos").transform.position;

        Ray ray = mCamera02.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));

        RaycastHit[] hits = Physics.RaycastAll(ray);
        AnimatorEntity anim = mHairWash.GetComponent<AnimatorEntity>();
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.tag == "Hair")
            {

                if (anim.IsPlaying("Hair_Dry_b") == false)
                {
                    anim.PlayAnimation("Hair_Dry_b", 0.1f, 1, 1);
                }
                mRole.mAnimator.PlayAnimation("hair", 12);
                washValue += 1.5f;
            }
        }
        // On unfinished frames, the wet layer's alpha is set to 1 - washValue / 100, so washValue
        // 30 gives alpha 0.7. On the finishing frame, washValue is reset to 0 for combing and the
        // alpha is left unchanged.
        Material mat = mHairWash.FindGameObjectByNameInAllChildren("hair_wet_stand")
            .GetComponent<Renderer>().material;
        washValue = Mathf.Clamp(washValue, 0f, 100f);
        if (washValue >= all & mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            washValue = 0;
            sender.SetPressFalse();
        }
        else if (mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            Color targetColor = mat.GetColor("_Color");
            targetColor.a = 1 - washValue / all;
            mat.SetColor("_Color", targetColor);
        }

        return false;
    }

    /// <summary>
    /// Stops the dryer sound and wind. The collider rule is the same as in the other trays.
    /// </summary>
    protected bool OnHairdryerTouchEnd(DragObject sender)
    {
        CancelInvoke("TrayPlayDragOutSound");
        Common.StopSoundEffect("P003:003");
        randomIdleController.isEnable = true;
        ParticleSystem particle = sender
            .gameObject.FindGameObjectByName("wind").GetComponent<ParticleSystem>();
        particle.Stop();
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(false);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(true);
        }
        return false;
    }

    /// <summary>
    /// Hair and role animations always go back to idle. The dryer sound is stopped again if it is
    /// still playing when the phase finishes.
    /// </summary>
    protected bool OnHairdryerGoBack(DragObject sender)
    {

        mHairWash.GetComponent<AnimatorEntity>()
            .PlayAnimation("Hair_idle", 0.1f, 1, 1);
        mRole.mAnimator.PlayAnimation("hair", 100);

        if (mTrayContainer[(int)mCurState].mIsFinish)
        {

            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.1f);
            if (Common.IsPlaySoundEffect("P003:003"))
            {
                Common.StopSoundEffect("P003:003");
            }
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }

        return false;
    }

    /**
	 * 梳头
	 * */
    protected bool OnCombTouchBegin(DragObject sender)
    {

        // Combing has no particle or start sound. Only hints, floating and idles are handled here.
        Invoke("TrayPlayDragOutSound", 0.1f);
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        mTrayContainer[(int)mCurState].SetFloat(false);
        randomIdleController.isEnable = false;

        return false;
    }

    /// <summary>
    /// Each Hair-tagged hit on mCamera02's ray adds 1.2, so 84 hits reach 100 (100.8 clamped).
    /// While no comb clip is playing, it picks one of two at random and pairs it with role hair
    /// animation 3 or 4, which then returns to 100.
    /// </summary>
    protected bool OnCombMoving(DragObject sender, Vector2 delta)
    {
        float all = 100;
        Vector3 colliderPos = sender.gameObject.FindGameObjectByName("ColliderPos")
                            .transform.position;

        Ray ray = mCamera02.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
        RaycastHit[] hits = Physics.RaycastAll(ray);
        AnimatorEntity anim = mHairWash.GetComponent<AnimatorEntity>();

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.tag == "Hair")
            {
                if (!Common.IsPlaySoundEffect("P003:004"))
                {
                    Common.PlaySoundEffect("P003:004");
                }
                if (anim.IsPlaying("Hair_comb01") == false
                    && anim.IsPlaying("Hair_comb") == false)
                {
                    if (WJUtils.RandomInt(2) == 0)
                    {
                        anim.PlayAnimation("Hair_comb01", 0.1f, 1, 1);
                        mRole.mAnimator.PlayAnimation("hair", 3, a => {
                            mRole.mAnimator.PlayAnimation("hair", 100);
                        });
                    }
                    else
                    {
                        anim.PlayAnimation("Hair_comb", 0.1f, 1, 1);
                        mRole.mAnimator.PlayAnimation("hair", 4, a => {
                            mRole.mAnimator.PlayAnimation("hair", 100);
                        });
                    }
                }
                washValue += 1.2f;
            }
        }
        washValue = Mathf.Clamp(washValue, 0f, 100f);

        // On finish, the down effect plays, a sound follows 1 s later and the drag is ended.
        if (washValue >= all & mTrayContainer[(int)mCurState].mIsFinish == false)
        {

            mTrayContainer[(int)mCurState].mIsFinish = true;
            hairEffect.Play();

            Schedule.scheduleOnce(this.gameObject, (a) => {
                Common.PlaySoundEffect("Common:033");
            },1);

            sender.SetPressFalse();
        }

        return false;
    }

    protected bool OnCombTouchEnd(DragObject sender)
    {
        CancelInvoke("TrayPlayDragOutSound");
        randomIdleController.isEnable = true;
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(false);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetColliderEnable(true);
        }
        return false;
    }

    /// <summary>
    /// On finish, it re-enables the role's BoxCollider, which was disabled at the Hairdryer
    /// transition. It detaches the tool, plays role hair animation 1 and Hair_MakeupDown, destroys
    /// the tray's finger hint and moves on after 0.1 s.
    /// </summary>
    protected bool OnCombGoBack(DragObject sender)
    {
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            mRole.GetComponent<BoxCollider>().enabled = true;
            //移除事件添加
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.1f);
            Debug.Log("撩头发");
            mRole.mAnimator.PlayAnimation("hair", 1, a => {
                mRole.mAnimator.PlayAnimation("hair", 100);
            });

            mHairWash.GetComponent<AnimatorEntity>()
            .PlayAnimation("Hair_MakeupDown", 0.1f, 1, 1);
            // This subscription is added on each finished go-back. Every completed clip on this
            // entity afterwards switches it to Hair_idle.
            mHairWash.GetComponent<AnimatorEntity>().OnAnimationCompleted += () =>
            {
                mHairWash.GetComponent<AnimatorEntity>()
                .PlayAnimation("Hair_idle", 0.1f, 1, 1);
            };
            GameObject.Destroy(mTrayContainer[(int)mCurState].mFingerTip.gameObject);
        }
        else
        {
            mHairWash.GetComponent<AnimatorEntity>()
            .PlayAnimation("Hair_idle", 0.1f, 1, 1);
            mRole.mAnimator.PlayAnimation("hair", 100);
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }
        return false;
    }
    #endregion

    #region 托盘模块
    /// <summary>
    /// Called 0.1 s after a finished go-back. It removes the finished tray's finger hint and takes
    /// the next enum value. Leaving WashClean (2 → 3) runs the scene swap below. Every other step
    /// goes through ChangeState.
    /// </summary>
    protected void ChangeNextState()
    {
        GameObject.Destroy(mTrayContainer[(int)mCurState].mFingerTip.gameObject);
        E_P003State nextState = this.mCurState + 1;
        if (nextState == E_P003State.Hairdryer)
        {
            // After the rinse tray leaves, progress gains 0.1 and the effect plays. One second
            // later a 2 s fade starts, the role is shown turned to y = -180 and the wash hair
            // prefab is placed under the role's hair anchor. Cameras are then swapped, and only
            // after that is mCurState set and the dryer tray brought in.
            mTrayContainer[(int)mCurState].MoveOut(() => {
                Debug.Log("chuifengchuifeng");
                progress += 0.1f;
                mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0f, 1f));
                hairEffect.Play();
                Schedule.scheduleOnce(this.gameObject,(a) => {
                    WJScreenFade.ShowScreenFade(WJScreenFade.FadeMode.FadeOut,
                        Color.black, 2.0f, OnCameraEffectComplete,100);
                    Common.PlaySoundEffect("Common:033");
                    mHairWet_above.gameObject.SetActive(false);
                    mRole.gameObject.SetActive(true);
                    mRole.transform.localEulerAngles = new Vector3(0, -180, 0);
                    // From here on, mHairWash points at this new instance, so the drying and
                    // combing handlers animate the hair on the role.
                    mHairWash = WJUtils.InstantiatePrefab(
                        "Entities/DressUp/Prefab/CH_Hair_Wash01", mHairRootRole);
                    mHairWater.gameObject.SetActive(true);
                    mRole.GetComponent<BoxCollider>().enabled = false;
                    // The skinned mesh is baked into a plain Mesh for a MeshCollider, so Hair
                    // raycasts can hit it. The collider keeps the pose from the moment of baking.
                    MeshCollider mesh = mHairWash.transform.GetChild(0)
                        .gameObject.AddComponent<MeshCollider>();
                    SkinnedMeshRenderer mt = mHairWash.transform.GetChild(0)
                        .GetComponent<SkinnedMeshRenderer>();
                    Mesh m = new Mesh();
                    mt.BakeMesh(m);
                    mesh.sharedMesh = m;

                    mCamera01.gameObject.SetActive(false);
                    mCamera02.GetComponent<Camera>().enabled = true;
                    mCurState = nextState;
                    mTrayContainer[(int)nextState].MoveIn(OnStateEnter);
                },1);
            });
        }
        else
        {
            ChangeState(nextState);
        }
    }

    /// <summary>
    /// Frees the fade object once its effect is done.
    /// </summary>
    private void OnCameraEffectComplete(WJScreenFade fade)
    {
        fade.Release();
    }

    /// <summary>
    /// Three cases. For a current state from WashWet to Hairdryer, progress gains 0.1, the current
    /// tray moves out and then the target tray moves in. From Comb, the tray moves out and the
    /// scroll list moves in, since HairColor has no tray. From None, the state is set and the tray
    /// moves in directly. In the first two cases mCurState changes only inside the move-out
    /// callback, so handlers running during that animation still see the old state.
    /// </summary>
    protected void ChangeState(E_P003State state, float delay = 0)
    {
        if (mCurState <= E_P003State.Hairdryer && mCurState != E_P003State.None)
        {
            progress += 0.1f;
            mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0f, 1f));
            mTrayContainer[(int)mCurState].MoveOut(() => {

                mCurState = state;

                mTrayContainer[(int)state].MoveIn(OnStateEnter);
            }, delay);
        }
        else
        if (mCurState == E_P003State.Comb)
        {
            progress += 0.1f;
            mHeartProgressBar.ChangeValue(Mathf.Clamp(progress,0f,1f));
            mTrayContainer[(int)mCurState].MoveOut(() => {

                mCurState = state;

                ScrollContainerMoveIn();
            }, delay);
        }
        else
        {
            mCurState = state;
            mTrayContainer[(int)state].MoveIn(OnStateEnter, delay);
        }
    }
    #endregion

    #region 状态Enter后的处理
    /// <summary>
    /// Runs when a tray finishes moving in. It turns on the tray's finger hint and floating motion,
    /// which touch-begin handlers switch off.
    /// </summary>
    protected void OnStateEnter()
    {
        mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        mTrayContainer[(int)mCurState].SetFloat(true);
    }
    #endregion

    #region 获取面部朝向信息
    /// <summary>
    /// Maps the screen offset between tool and target into Euler angles. Each offset is clamped to
    /// its position zone and normalised to 0..1 using only the zone's lower bound magnitude, then
    /// scaled into the rotation zone. Trace with the callers' zones (-100,100), (-30,30), (0,15),
    /// (-45,45): a tool 50 px left of and 60 px above the hair gives y = (50+100)/200 × 90 − 45 =
    /// 22.5 and x = (30+30)/60 × 15 + 0 = 15. The result is (15, 22.5, 0).
    /// </summary>
    protected Vector3 FaceToPoint(Vector3 vReferPos, Vector3 vObjectPos, Vector2 xPosZone, Vector2 yPosZone
                             , Vector2 xRotateZone, Vector2 yRotateZone)
    {
        Vector3 vRetVal = Vector3.zero;
        vRetVal.x = vObjectPos.y - vReferPos.y;
        vRetVal.y = vReferPos.x - vObjectPos.x;
        float tmpX = Mathf.Abs(xPosZone.x);
        float tmpY = Mathf.Abs(yPosZone.x);
        vRetVal.y = (Mathf.Clamp(vRetVal.y, xPosZone.x, xPosZone.y) + tmpX) / (tmpX * 2);
        vRetVal.x = (Mathf.Clamp(vRetVal.x, yPosZone.x, yPosZone.y) + tmpY) / (tmpY * 2);
        float rangeY = 0 - yRotateZone.x + yRotateZone.y;
        float rangeX = 0 - xRotateZone.x + xRotateZone.y;
        vRetVal.y = vRetVal.y * rangeY + yRotateZone.x;
        vRetVal.x = vRetVal.x * rangeX + xRotateZone.x;
        return vRetVal;
    }
    #endregion

    /// <summary>
    /// Parses '_'-separated 0–255 channels into an opaque color: "255_128_0" gives (1, 0.502, 0,
    /// 1). It needs at least three numeric parts, and float.Parse follows the current culture.
    /// </summary>
    protected Color StringToColor(string resName)
    {
        string[] s = resName.Split('_');
        float[] f = new float[s.Length];
        for (int i = 0; i < s.Length; i++)
        {
            f[i] = float.Parse(s[i]) / 255;
        }
        return new Color(f[0], f[1], f[2], 1);
    }

    /// <summary>
    /// Eases mCamera02 to pos in 0.6 s. It is used for the zoom toward moveCameraPos on paintbrush
    /// drag-out and for the return to curCameraPos on type change.
    /// </summary>
    public void CameraMove(Vector3 pos)
    {
        DOTween.Kill(mCamera02, false);
        mCamera02.transform.DOMove(pos, 0.6f);

    }

    /// <summary>
    /// Enabling builds an endless hint loop. After a 5 s wait, the finger three times appears,
    /// moves 2.5 s to the target, hides, resets to its rest position and pauses 0.3 s, so one loop
    /// lasts 5 + 3 × 2.8 = 13.4 s. The target is taken from world to screen with Camera.main and
    /// back to world with the UI camera, keeping the finger's own z. The sequence's id is the
    /// finger, so Kill stops it. A target object is required when enabling.
    /// </summary>
    public void SetFingerTipEnable(bool isEnable,GameObject mTargetFingerPosObj)
    {
        if (isEnable)
        { 
            mFingerTip_01.SetActive(false);
            Vector3 pos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            pos = UICamera.mainCamera.ScreenToWorldPoint(pos);
            pos.z = mFingerOriginPos.z;
			DOTween.Kill(mFingerTip_01, false);
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(5f);
            sequence.AppendCallback(()=> {
                mFingerTip_01.SetActive(true);
            });
            sequence.Append(mFingerTip_01.transform.DOMove(pos,2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() => {     
                mFingerTip_01.SetActive(false);
                mFingerTip_01.transform.localPosition = mFingerOriginPos;
            });
            sequence.AppendInterval(0.3f);
			sequence.AppendCallback(()=> {
				mFingerTip_01.SetActive(true);
			});
			sequence.Append(mFingerTip_01.transform.DOMove(pos,2.5f)).SetEase(Ease.InOutSine);
			sequence.AppendCallback(() => {     
				mFingerTip_01.SetActive(false);
				mFingerTip_01.transform.localPosition = mFingerOriginPos;
			});
			sequence.AppendInterval(0.3f);
			sequence.AppendCallback(()=> {
				mFingerTip_01.SetActive(true);
			});
			sequence.Append(mFingerTip_01.transform.DOMove(pos,2.5f)).SetEase(Ease.InOutSine);
			sequence.AppendCallback(() => {     
				mFingerTip_01.SetActive(false);
				mFingerTip_01.transform.localPosition = mFingerOriginPos;
			});
			sequence.AppendInterval(0.3f);
            sequence.SetLoops(-1);
            sequence.SetId(mFingerTip_01);
        }
        else
        { 
            mFingerTip_01.SetActive(false);
            DOTween.Kill(mFingerTip_01, false);
            mFingerTip_01.transform.localPosition = mFingerOriginPos;
        }
    }
    //抠图部分：
    #region Snapshot Methods
    protected override void DoSnapshot()
    {
        // Hides the UI, then hides the current tray's finger hint if one is showing. It captures
        // the main camera and adds the watermark, and the callback shows the snapshot. 0.1 s later
        // the whole current tray is deactivated, and OnNotifySnapshotClose reactivates it. Trays
        // are only involved for states below HairColor.
        OnNotifySnapshotBefore();
        Common.PlaySoundEffect("Common:009");
        GameObject needHide = null;
        if (mCurState < E_P003State.HairColor)
        {
            needHide = mTrayContainer[(int)mCurState].gameObject;
        }
        GameObject bg = null;
        UITexture uimark = mSnapshotWaterMark.FindComponent<UITexture>("waterTex");
        uimark.mainTexture = Resources.Load<Texture2D>(texturePath);
        mSnapshotWaterMark.FindComponent<UITexture>("Texture").depth = -100;
        if (needHide != null)
        {
            if (mTrayContainer[(int)mCurState].mFingerTip != null
                            && mTrayContainer[(int)mCurState].mFingerTip.activeSelf)
            {
                mTrayContainer[(int)mCurState].mFingerTip.SetActive(false);
            }

        }

        captureTex = WJUtils.CaptureScreen(Camera.main);
        WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (Texture2D tex2d) =>
        {
            LBSnapshot.Current.ShowSnapshot(captureTex);
            Schedule.scheduleOnce(this.gameObject, (a) =>
            {
                if (needHide != null)
                {
                    needHide.SetActive(false);
                    if (mTrayContainer[(int)mCurState].mFingerTip.activeSelf)
                    {
                        mTrayContainer[(int)mCurState].mFingerTip.SetActive(false);
                    }
                }
            }, 0.1f);
            OnNotifySnapshotAfter();
            WJUtils.UmengEvent("useCamera");
        }, 0.1f, -10);
    }

    protected override void OnNotifySnapshotBefore()
    {
        // Hides the menu, heart bar and frame news for the capture. During Shampoo or Hairdryer
        // the HairEffect panel is raised to depth 20, and OnNotifySnapshotClose sets it back to 0.
        base.OnNotifySnapshotBefore();
		mGameMenu.gameObject.SetActive(false);
		mHeartProgressBar.gameObject.SetActive(false);
        mFrameNews.gameObject.SetActive(false);
        if (mCurState == E_P003State.Shampoo || mCurState == E_P003State.Hairdryer)
        {
            UI_Root.FindComponent<UIPanel>("HairEffect").depth = 20;
        }
        Debug.Log("--------------: " + mCurState);
    }

    /// <summary>
    /// Shows the widgets hidden before the capture again.
    /// </summary>
    protected override void OnNotifySnapshotAfter()
    {
        base.OnNotifySnapshotAfter();
        mGameMenu.gameObject.SetActive(true);
        mHeartProgressBar.gameObject.SetActive(true);
        mFrameNews.gameObject.SetActive(true);
    }


    /// <summary>
    /// Undoes what the capture left: resets the HairEffect panel depth and reactivates the current
    /// tray, which was deactivated after the capture. The base close logic runs last.
    /// </summary>
    protected override void OnNotifySnapshotClose()
    {
        UI_Root.FindComponent<UIPanel>("HairEffect").depth = 0;
        GameObject needHide = null;
        if (mCurState < E_P003State.HairColor)
        {
            needHide = mTrayContainer[(int)mCurState].gameObject; 
        }
        if (needHide != null)
        {
            needHide.SetActive(true);
        }
        base.OnNotifySnapshotClose();
    }

    #endregion
}
