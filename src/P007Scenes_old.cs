/*
 * Runs a hand-care minigame in two phases. The first is a chain of five tray tools: wash, scrub,
 * clean, exfoliator and cream. Each tool's moving handler raycasts from the tool's "ColliderPos"
 * child into the scene and sets its tray's mIsFinish once a per-tool goal is met. The go-back
 * handler then schedules ChangeNextState, which slides the current tray out and the next one in.
 * After cream, a scroll container of decorations (shape, chartlet, ring and paint) slides in;
 * these edit the five entries of mFingernailElementArray and are persisted through
 * GameProgressData and saved textures. A shared progress value feeds the heart bar, and that bar's
 * finish event reveals the next button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Overrides the PMiniGame lifecycle hooks so that scene objects are looked up and wired on awake
/// and the first tray starts once loading completes.
/// </summary>
public class P007Scenes_old : PMiniGame {
    /// <summary>
    /// Lists five finger positions and the whole hand; the field curCameraAniType starts at
    /// HandPos.
    /// </summary>
    public enum E_CameraAniType {
        Finger0Pos,
        Finger1Pos,
        Finger2Pos,
        Finger3Pos,
        Finger4Pos,
        HandPos
    }

    /// <summary>
    /// Has two values; the field curButtonClickState starts at Hand.
    /// </summary>
    public enum E_ButtonClickState {
        Finger,
        Hand
    }

    /// <summary>
    /// Wash through Cream (0 to 4) double as indices into mTrayContainer. Manicure (5) has no tray:
    /// ChangeNextState treats reaching it as the switch to the decoration scroll container. None
    /// (-1) means no tray has moved in yet.
    /// </summary>
    public enum E_P007State {
        None = -1,
        Wash = 0,
        Scrub = 1,
        Clean = 2,
        Exfoliator = 3,
        Cream = 4,
        Manicure = 5,
        StateCount = 6
    }

    /// <summary>
    /// Art_Root and UI_Root are found by name in Initialize, and most other lookups search beneath
    /// them.
    /// </summary>
    protected UnityEngine.GameObject Art_Root;
    protected UnityEngine.GameObject UI_Root;

    /// <summary>
    /// Decoration picker. Initialize parks it 500 units to the right of its layout position, and
    /// ScrollContainerMoveIn tweens it back.
    /// </summary>
    protected ScrollContainer m_scrollContainer;
    /// <summary>
    /// Holds the result of the most recent PaintBrush call; SelectFingernailCanvas resets it to
    /// false.
    /// </summary>
    protected bool mIsCollide = false;
    /// <summary>
    /// Set when the heart bar finishes; from then on CheckGameFinish stops adding progress.
    /// </summary>
    protected bool mIsOkBtnShowd = false;
    // scrollContainer 初始化位置
    protected Vector3 mScrollContainerPos = Vector3.zero;

    // 当前是否可以化妆
    protected bool mCanMakeUp = true;

    /// <summary>
    /// Keys of decoration items already applied; each distinct key raises progress exactly once.
    /// </summary>
    protected List<string> mUsedScrollItemNameList;

    // 控制animation的模型动画播放
    protected UnityEngine.Animator mAnimator = null;
    /// <summary>
    /// Added to Hand_Root at runtime; its onStateEnter event is routed to OnAnimatorStateEnter.
    /// </summary>
    protected StateMachineBehaviour4DotX mAnimatorStateMachine = null;
    protected UnityEngine.GameObject mShowUI = null;
    /// <summary>
    /// Disabled while a tool or decoration is being dragged and re-enabled when the touch ends.
    /// </summary>
    protected RandomIdleController randomIdleController = null;

    /// <summary>
    /// World-space object whose screen position is the destination of the guiding finger hint in
    /// SetFingerTipEnable.
    /// </summary>
    public UnityEngine.GameObject mTargetFingerPosObj;
    /// <summary>
    /// The "finger" hint under the scroll container; its starting local position is kept in
    /// mFingerOriginPos.
    /// </summary>
    protected UnityEngine.GameObject mFingerTip;
    //手指指示素材
    protected Material[] mFingerTipMaterialArray = new Material[5];
    //戒指指示素材
    protected Material[] mRingTipMaterialArray = new Material[5];

    /// <summary>
    /// Index into mTrayContainer for the active tool. ChangeState sets it only after the previous
    /// tray has finished moving out.
    /// </summary>
    protected P007Scenes_old.E_P007State mCurState = P007Scenes_old.E_P007State.None;
    /// <summary>
    /// Five trays added in the order TrayContainer_0 to TrayContainer_4, so the list index equals
    /// the E_P007State value.
    /// </summary>
    protected List<TrayContainer> mTrayContainer;

    /// <summary>
    /// Active finger meshes the exfoliator has treated. Cream removes them again: a count of 5
    /// finishes the exfoliator and a count of 0 finishes the cream.
    /// </summary>
    protected List<GameObject> cleanNail = new List<GameObject>();
    /// <summary>
    /// The "P007_Hand_Dirty" overlay; its _TintColor alpha is lowered each time a new bubble
    /// appears during scrubbing.
    /// </summary>
    protected GameObject mHandSkin;

    protected GameObject Hand_Root; //手部
    /// <summary>
    /// One element per finger. Index i is cast to FingernailManager.E_FingernailType, so the enum
    /// order must match the finger order.
    /// </summary>
    protected FingernailElement[] mFingernailElementArray = new FingernailElement[5];

    protected float washValue;
    protected float creamValue;

    protected ProcessContainer mProcessContainer; //进度条
    /// <summary>
    /// The "wash" sprite. The wash tool fades it to alpha 1 when it touches the hand, and each
    /// scrub hit lowers it again.
    /// </summary>
    protected UISprite washTexture;
    protected GameObject bubblePlane;  //泡泡的区域
    /// <summary>
    /// Canvas component added to "bubbleCanvans" in Initialize; the clean step points its target
    /// texture at the Clean texture.
    /// </summary>
    protected XMCanvas bubbleCanvas;
    protected bool mBubbleIsSave;   //是否已经保存了其他画
    protected Texture2D mBubbleSaveTexture; //保存的图片资源
    protected bool isFirstCream = true;   // 第一次Cream
    /// <summary>
    /// Set once the wash tool's ray reaches a "Hand" collider; OnWashTouchEnd requires it before
    /// marking Wash finished.
    /// </summary>
    protected bool IsWash;
    /// <summary>
    /// The scroll item that last painted a nail; the paint sound replays only when a different item
    /// starts painting.
    /// </summary>
    protected ScrollItem curItem;

    /// <summary>
    /// Local position of mFingerTip at start-up; every hint cycle snaps the hint back to it.
    /// </summary>
    protected Vector3 mFingerOriginPos = Vector3.zero;
    protected HeartProgressBar mHeartProgressBar;
    /// <summary>
    /// Shared progress counter. It gains 0.1 per tray change after the first and 0.1 per new
    /// decoration key, and is clamped to 0..1 before it is sent to the heart bar.
    /// </summary>
    protected float progress = 0;

    protected ParticleSystem washingParticle;//冲洗粒子
    protected ParticleSystem downParticle;//冲洗粒子
    protected GameObject mBubbleRoot;

    //当前点击的缩略图
    protected ScrollItem mPaintBrushCurItem = null;

    protected E_ButtonClickState curButtonClickState = E_ButtonClickState.Hand;
    protected E_CameraAniType curCameraAniType = E_CameraAniType.HandPos;
    public P007Scenes_old() {
    }

    #region override function
    /// <summary>
    /// InitHands must run first because it assigns Hand_Root, which Initialize uses straight away
    /// for the animator, the fingernails and the touch delegate.
    /// </summary>
    protected override void SuperAwake() {
        base.SuperAwake();
        InitHands();
        this.Initialize();
    }

    /// <summary>
    /// Both calls are PMiniGame members that set up the corner buttons and the next-button hint.
    /// </summary>
    protected override void SuperStart() {
        base.SuperStart();
        this.AutoInitRightTopButton();
        AddNextBtnFinger();
    }

    /// <summary>
    /// Because mCurState is still None, this first ChangeState adds no progress and the Wash tray
    /// moves in immediately. HandState 3 is set for the opening hand animation.
    /// </summary>
    protected override void OnLoaded() {
        base.OnLoaded();
        Common.PlaySoundEffect("P007:005");
        ChangeState(E_P007State.Wash, 0);
        mAnimator.SetInteger("HandState", 3);
    }

    /// <summary>
    /// Saves the painted nail textures before the base class tears the scene down.
    /// </summary>
    protected override void OnExit() {
        SaveFingerMakeUp();
        base.OnExit();
        Debug.Log("退出");
    }

    protected override void SuperDestroy() {
        base.SuperDestroy();
    }

    protected override PageNumber GetPageNum() {
        return PageNumber.None;
    }
    #endregion

    #region button event
    /// <summary>
    /// Restores previously chosen decorations onto the hand. For each finger child "A_0" to "A_4"
    /// of "P003_Hand", it sets material 0 to the stored chartlet and material 1 to any saved
    /// "Fingernail" texture.
    /// </summary>
    public void InitHands() {
        Hand_Root = GameObject.Find("Art/Hand");
        GameObject HandType_01 = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "P003_Hand");
        for (int i = 0; i < 5; i++) {
            GameObject HandType_01_item = HandType_01.transform.GetChild(i).gameObject;
            // Only handles child i when its name is exactly "A_" + i, so the children's order
            // under P003_Hand matters.
            if (HandType_01_item.name == "A_" + i) {
                bool have = false;
                string chartletName = Singleton<GameProgressData>.Instance.QueryHands("1001", "Chartlet" + i.ToString());
                // An empty query result means no chartlet was stored for this finger, and the
                // default chartlet is applied below.
                if (chartletName != string.Empty) {
                    HandType_01_item.transform.GetChild(0).GetComponent<Renderer>().materials[0].SetTexture("_MainTex", Resources.Load<Texture>(chartletName));
                    have = true;
                }
                // Reads back the texture that SaveFingerMakeUp wrote under the same "Fingernail" +
                // i name; when it returns null, material 1 keeps its current texture.
                Texture2D texture = GameUtils.GetTextureFrom("Fingernail" + i);
                if (texture != null) {
                    HandType_01_item.transform.GetChild(0).GetComponent<Renderer>().materials[1].SetTexture("_MainTex", texture);
                }
                if (!have) {
                    HandType_01_item.transform.GetChild(0).GetComponent<Renderer>().materials[0].SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/chartlet_d_10"));
                }
            }
        }
    }

    /// <summary>
    /// Looks up every scene object the minigame uses and subscribes this class's handlers to the
    /// heart bar, the animator, the scroll container, the hand and the five trays. It runs once,
    /// from SuperAwake.
    /// </summary>
    protected void Initialize() {
        UI_Root = GameObject.Find("UI Root");
        Art_Root = GameObject.Find("Art");

        mBubbleRoot = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "BubbleRoot");
        washingParticle = WJUtils.FindComponent<ParticleSystem>(UI_Root, "P007_Washing");
        downParticle = WJUtils.FindComponent<ParticleSystem>(UI_Root, "P007_Down");
        mHeartProgressBar = WJUtils.FindComponent<HeartProgressBar>(UI_Root, "HeartProgressBar");
        // Runs when the heart bar reports completion. It plays the star fly-out, shows the next
        // button and its bubble, hides the finger hint, and grants one reward heart plus the
        // art-progress saves.
        mHeartProgressBar.AddFinish += delegate {
            GameFinishFlyStar();
            Common.PlaySoundEffect("Common:004");
            Common.PlaySoundEffect("P007:006");
            Debug.Log("收集了一颗星");
            mIsOkBtnShowd = true;
            nextButton.SetActive(true);
            SetFingerTipEnable(false);
            mFingerTip.gameObject.SetActive(false);
            NextBubble nextBubble = WJUtils.FindComponent<NextBubble>(nextButton.gameObject, "nextBubble");
            nextBubble.ShowBubble();
            nextBubble.Click += OnClickNextBtn;
            Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
            Singleton<GameProgressData>.Instance.SaveAddArt(1);
            Singleton<GameProgressData>.Instance.SaveArt(20);
        };
        washTexture = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "wash").GetComponent<UISprite>();


        bubblePlane = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "bubbleCanvans");
        // The canvas component is created here rather than found, and it receives its default
        // material before any tool draws on it.
        bubbleCanvas = bubblePlane.AddComponent<XMCanvas>();  //添加画布

        bubbleCanvas.SetDefaultCanvasMaterial();
        this.mAnimator = Hand_Root.GetComponent<Animator>();
        // Only the enter event is wired; every state entered on Hand_Root's animator reaches
        // OnAnimatorStateEnter.
        this.mAnimatorStateMachine = Hand_Root.AddComponent<StateMachineBehaviour4DotX>();
        this.mAnimatorStateMachine.onStateEnter += this.OnAnimatorStateEnter;

        FingernailManager.Init(Hand_Root);
        // Every finger starts with eShape1; later shape choices replace the entry at the same
        // index.
        for (int i = 0; i < 5; i++) {
            mFingernailElementArray[i] = FingernailManager.ShowFinger((FingernailManager.E_FingernailType)i, FingernailManager.E_FingernailShape.eShape1);
        }

        m_scrollContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "FingernailContainer").GetComponent<ScrollContainer>();
        m_scrollContainer.OnItemTouchBegin += OnTouchBeginItem;
        m_scrollContainer.OnItemTouchEnd += OnTouchEndItem;
        m_scrollContainer.OnItemClick += OnSelectedItem;
        m_scrollContainer.OnItemDragOut += OnDragOutItem;
        m_scrollContainer.OnItemDraMove += OnMovingItem;
        m_scrollContainer.OnItemMoveEnd += OnMovingEnd;
        m_scrollContainer.OnItemBack += OnReturnBackItem;
        m_scrollContainer.OnTypeChange += OnTypeChange;
        m_scrollContainer.ResolveDifferentType += OnLoadDifferentType;
        // Stores the layout position before pushing the container 500 units right;
        // ScrollContainerMoveIn later tweens back to this stored value.
        mScrollContainerPos = m_scrollContainer.transform.localPosition;
        m_scrollContainer.transform.localPosition = mScrollContainerPos + new Vector3(500, 0, 0);
        mUsedScrollItemNameList = new List<string>();

        // Touching the hand model can start a random hand animation through OnTouchHandBegin.
        NGUIEventDelegate eventDelegate = Hand_Root.GetComponent<NGUIEventDelegate>();
        eventDelegate.OnTouchBegin += OnTouchHandBegin;

        mShowUI = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ShowUI");

        randomIdleController = this.gameObject.GetComponent<RandomIdleController>();
        randomIdleController.isEnable = true;

        mFingerTip = WJUtils.FindGameObjectByNameInAllChildren(m_scrollContainer.gameObject, "finger");
        mFingerOriginPos = mFingerTip.transform.localPosition;
        // The five finger-tip hint materials start with alpha 0, so they stay invisible until
        // TipAnimation fades them in.
        for (int i = 0; i < 5; i++) {
            mFingerTipMaterialArray[i] = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "finger_tip_" + i).GetComponent<Renderer>().material;
            mFingerTipMaterialArray[i].SetColor("_Color", new Color(1f, 1f, 1f, 0f));
        }
        mHandSkin = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "P007_Hand_Dirty");

        mTrayContainer = new List<TrayContainer>();
        // Trays must be added in index order, because every handler reads
        // mTrayContainer[(int)mCurState].
        for (int i = 0; i < 5; i++) {
            GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "TrayContainer_" + i);
            TrayContainer container = obj.GetComponent<TrayContainer>();
            mTrayContainer.Add(container);
        }

        // wash
        mTrayContainer[(int)E_P007State.Wash].OnTouchBegin += OnWashTouchBegin;
        mTrayContainer[(int)E_P007State.Wash].OnTouchEnd += OnWashTouchEnd;
        mTrayContainer[(int)E_P007State.Wash].OnMoving += OnWashMoving;
        mTrayContainer[(int)E_P007State.Wash].OnGoBack += OnWashGoBack;
        // scrub
        mTrayContainer[(int)E_P007State.Scrub].OnTouchBegin += OnScrubTouchBegin;
        mTrayContainer[(int)E_P007State.Scrub].OnTouchEnd += OnScrubTouchEnd;
        mTrayContainer[(int)E_P007State.Scrub].OnMoving += OnScrubMoving;
        mTrayContainer[(int)E_P007State.Scrub].OnGoBack += OnScrubGoBack;
        // Clean
        mTrayContainer[(int)E_P007State.Clean].OnTouchBegin += OnCleanTouchBegin;
        mTrayContainer[(int)E_P007State.Clean].OnTouchEnd += OnCleanTouchEnd;
        mTrayContainer[(int)E_P007State.Clean].OnMoving += OnCleanMoving;
        mTrayContainer[(int)E_P007State.Clean].OnGoBack += OnCleanGoBack;
        // Exfoliator
        mTrayContainer[(int)E_P007State.Exfoliator].OnTouchBegin += OnExfoliatorTouchBegin;
        mTrayContainer[(int)E_P007State.Exfoliator].OnTouchEnd += OnExfoliatorTouchEnd;
        mTrayContainer[(int)E_P007State.Exfoliator].OnMoving += OnExfoliatorMoving;
        mTrayContainer[(int)E_P007State.Exfoliator].OnGoBack += OnExfoliatorGoBack;
        // cream
        mTrayContainer[(int)E_P007State.Cream].OnTouchBegin += OnCreamTouchBegin;
        mTrayContainer[(int)E_P007State.Cream].OnTouchEnd += OnCreamTouchEnd;
        mTrayContainer[(int)E_P007State.Cream].OnMoving += OnCreamMoving;
        mTrayContainer[(int)E_P007State.Cream].OnGoBack += OnCreamGoBack;
    }

    //WashState
    protected bool OnWashTouchBegin(DragObject sender) {
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        randomIdleController.isEnable = false;
        return false;

    }
    /// <summary>
    /// Marks the wash step as reached once the tool's collision point lies over any collider tagged
    /// "Hand".
    /// </summary>
    protected bool OnWashMoving(DragObject sender, Vector2 delta) {

        // Starts the loop sound only when it is not already playing, so repeated move events do
        // not restart it.
        if (!Common.IsPlaySoundEffect("P007:002")) {
            Common.PlaySoundEffect("P007:002");
        }
        // The tool's "ColliderPos" position is converted to a screen point with the UI camera,
        // then cast from the main camera into the 3D scene. RaycastAll reports every collider
        // along that ray, not only the nearest one.
        Vector3 tempWorldPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
        Vector3 tempScrPos = UICamera.mainCamera.WorldToScreenPoint(tempWorldPos);

        Ray mRay = Camera.main.ScreenPointToRay(tempScrPos);
        RaycastHit[] hits = Physics.RaycastAll(mRay);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.tag == "Hand") {
                DOTween.To(() => washTexture.alpha, al => washTexture.alpha = al, 1, 0.05f);
                IsWash = true;
            }
        }
        return false;
    }

    /// <summary>
    /// The step finishes only if the hand was touched during the drag; otherwise the tray stays
    /// open for another try.
    /// </summary>
    protected bool OnWashTouchEnd(DragObject sender) {
        if (IsWash && (!mTrayContainer[(int)mCurState].mIsFinish)) {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Debug.Log("Wancheng");
        }
        randomIdleController.isEnable = true;
        return false;
    }

    /// <summary>
    /// When the step is finished, this locks the tool and the hand's box collider, schedules the
    /// next state, and shows the bubbles used by Scrub; otherwise it re-shows the hint.
    /// </summary>
    protected bool OnWashGoBack(DragObject sender) {
        if (mTrayContainer[(int)mCurState].mIsFinish) {
            Hand_Root.GetComponent<BoxCollider>().enabled = false;
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            // Invoke looks the method up by its string name, so renaming ChangeNextState would
            // silently stop the state chain.
            Invoke("ChangeNextState", 0.5f);

            mBubbleRoot.SetActive(true);
        }
        else {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }
        return false;

    }
    //ScrubState
    //泡泡冲洗
    #region wash

    int bubbleNum = 0;

    protected bool OnScrubTouchBegin(DragObject sender) {
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        randomIdleController.isEnable = false;
        return false;
    }

    /// <summary>
    /// Reveals bubbles under the scrubber. The ray is cast from the UI camera here, because the
    /// bubbles are UI textures rather than parts of the 3D hand.
    /// </summary>
    protected bool OnScrubMoving(DragObject sender, Vector2 delta) {
        if (!Common.IsPlaySoundEffect("P007:007")) {
            Common.PlaySoundEffect("P007:007");
        }
        Vector3 tempWorldPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
        Vector3 tempScrPos = UICamera.mainCamera.WorldToScreenPoint(tempWorldPos);

        Ray mRay = UICamera.mainCamera.ScreenPointToRay(tempScrPos);
        RaycastHit[] hits = Physics.RaycastAll(mRay);  //碰撞数组
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.tag == "bubble") {
                washingParticle.Play();
                

                // Each bubble hit lowers the wash sprite by 0.05, so it takes about 20 hits to
                // fade it from 1.
                if (washTexture.alpha > 0) {
                    washTexture.alpha -= 0.05f;
                }
                //气泡出现动画
                
                UITexture tex = hits[i].collider.GetComponent<UITexture>();
                // Only a bubble still at exactly alpha 0 is counted. Once its fade-in starts, its
                // alpha is above 0, so passing over it again does not count it twice.
                if (tex.alpha == 0) {
                    bubbleNum++;
                    DOTween.To(() => tex.alpha, al => tex.alpha = al, 1, 0.2f);
                    tex.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
                    // The Color32 of alpha 10 subtracts 10/255 (about 0.039) from the dirt tint
                    // for each new bubble. For example, 15 bubbles remove about 0.59 of the alpha.
                    Color co = mHandSkin.GetComponent<Renderer>().material.GetColor("_TintColor") - new Color32(0, 0, 0, 10);
                    mHandSkin.GetComponent<Renderer>().material.SetColor("_TintColor", co);
                }

                if (!Common.IsPlaySoundEffect("P002:003")) {
                    Common.PlaySoundEffect("P002:003");
                }
                
            }
        }
        // Scrub finishes once 15 bubbles have been revealed.
        if (bubbleNum >= 15 && (!mTrayContainer[(int)mCurState].mIsFinish)) {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Debug.Log("Wancheng");
        }
        return false;
    }

    protected bool OnScrubTouchEnd(DragObject sender) {
        washingParticle.Stop();
        randomIdleController.isEnable = true;
        return false;
    }

    /// <summary>
    /// On success, this refreshes the fingernail mesh colliders before moving on, so later finger
    /// raycasts use current meshes.
    /// </summary>
    protected bool OnScrubGoBack(DragObject sender) {
        if (mTrayContainer[(int)mCurState].mIsFinish) {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            FingernailManager.RefreshMeshCollider();
           
            Invoke("ChangeNextState", 0.5f);
        }
        else {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }

        return false;
    }
    #endregion


    //CleanState
    protected bool OnCleanTouchBegin(DragObject sender) {
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);

        randomIdleController.isEnable = false;
        if (mBubbleIsSave ) {
           bubbleCanvas.CanvasMaterial.SetTexture("_MainTex",mBubbleSaveTexture);
        }
        bubbleCanvas.SetTargetTexture("Entities/Character/Texture/Clean");
        bubbleCanvas.ClearDrawRender();
        return false;

    }
    /// <summary>
    /// Wipes bubbles away. Every bubble hit fades to 0 over 1.6 s, but only a fully opaque one
    /// lowers bubbleNum.
    /// </summary>
    protected bool OnCleanMoving(DragObject sender, Vector2 delta) {
        Vector3 tempWorldPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
        Vector3 tempScrPos = UICamera.mainCamera.WorldToScreenPoint(tempWorldPos);

        Ray mRay = UICamera.mainCamera.ScreenPointToRay(tempScrPos);
        RaycastHit[] hits = Physics.RaycastAll(mRay);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.tag == "bubble") {
                if (!Common.IsPlaySoundEffect("P003:004")) {
                    Common.PlaySoundEffect("P003:004");
                }

                UITexture tex = hits[i].collider.gameObject.GetComponent<UITexture>();
                if (tex.alpha == 1) {
                    bubbleNum--;
                }
                tex.transform.DOScale(Vector3.one *1.2f, 0.8f).SetLoops(2, LoopType.Yoyo);
                DOTween.To(() => tex.alpha, co => tex.alpha = co, 0, 1.6f).OnComplete(() => {
                });
            }
        }

        // Clean finishes when every revealed bubble has been wiped; for example, 15 bubbles from
        // Scrub need 15 counted wipes.
        if (bubbleNum <= 0 && (!mTrayContainer[(int)mCurState].mIsFinish)) {
            mTrayContainer[(int)mCurState].mIsFinish = true;
        }
        return false;
    }

    /// <summary>
    /// On success, this disables the tray's colliders and plays the drip particle, which stops
    /// after 1 s.
    /// </summary>
    protected bool OnCleanTouchEnd(DragObject sender) {
        randomIdleController.isEnable = true;
        if (mTrayContainer[(int)mCurState].mIsFinish) {
            mTrayContainer[(int)mCurState].SetColliderEnable(false);

            downParticle.Play();
            Common.PlaySoundEffect("Common:013");
            Schedule.scheduleOnce(this.gameObject, (a) => {
                downParticle.Stop();
            }, 1f);

        }
        else {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }
        return false;
    }

    /// <summary>
    /// On success, the kerchief sprite turns dirty, the bubbles are hidden and the finger-tip hints
    /// start pulsing before the next state.
    /// </summary>
    protected bool OnCleanGoBack(DragObject sender) {
        if (mTrayContainer[(int)mCurState].mIsFinish) {
            sender.GetComponent<UISprite>().spriteName = "kerchief_dirty";
            mBubbleRoot.SetActive(false);

            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            TipAnimation(false, true);
            Invoke("ChangeNextState", 0.5f);
        }
        else {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }
        return false;
    }


    //ExfoliatorState 去角质
    protected bool OnExfoliatorTouchBegin(DragObject sender) {
        TipAnimation(false, false);
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        randomIdleController.isEnable = false;
        return false;
    }
    /// <summary>
    /// Treats each finger the tool crosses. The number after the first '_' in the hit collider's
    /// name selects "A_n" under the hand; for example, a collider named "x_3" maps to "A_3".
    /// </summary>
    protected bool OnExfoliatorMoving(DragObject sender, Vector2 delta) {
        Ray mRay = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position));
        RaycastHit[] hits = Physics.RaycastAll(mRay);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.tag == "finger") {
                Debug.Log("Moving");
                GameObject fingerSender = hits[i].collider.gameObject;
                Debug.Log("<color=yellow>fingerSender  ========== </color>" + fingerSender);
                fingerSender = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "A_" + fingerSender.name.Split('_')[1]);
                GameObject fingerTemp = null;
                // If several children are active, the last active one is used as the finger mesh.
                foreach (Transform item in fingerSender.transform) {
                    if (item.gameObject.activeSelf) {
                        fingerTemp = item.gameObject;
                    }
                }
                // Each finger mesh is processed once. It receives the Clean texture on material 0
                // and the unclean hand texture on material 1, and a particle plays at the matching
                // fingernail element.
                if (!cleanNail.Contains(fingerTemp)) {
                    sender.GetComponent<UISprite>().spriteName = "cotton_dirty";
                    Common.PlaySoundEffect("P007:004");
                    cleanNail.Add(fingerTemp);

                    Texture cleanTex = Resources.Load<Texture>("Entities/Character/Texture/Clean");
                    Texture normalTex = Resources.Load<Texture>("Entities/Character/Texture/P007_PR_Hand_Unclean_d");
                    fingerTemp.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", cleanTex);
                    fingerTemp.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", normalTex);
                    string[] valueStrings = fingerTemp.transform.parent.gameObject.name.Split('_');
                    Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[int.Parse(valueStrings[1])].ParticleObject, 5f);
                }
            }
            // Exfoliator finishes after five distinct finger meshes are in cleanNail; this check
            // runs for every hit, not only for finger hits.
            if (cleanNail.Count == 5 && (!mTrayContainer[(int)mCurState].mIsFinish)) {
                mTrayContainer[(int)mCurState].mIsFinish = true;
            }
        }
        return false;

    }

    protected bool OnExfoliatorTouchEnd(DragObject sender) {
        randomIdleController.isEnable = true;
        return false;
    }

    /// <summary>
    /// Restarts the finger hint pulse whether or not the step finished, then either locks the tool
    /// and advances, or re-shows the tray hint.
    /// </summary>
    protected bool OnExfoliatorGoBack(DragObject sender) {
        TipAnimation(false, true);
        if (mTrayContainer[(int)mCurState].mIsFinish) {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);

        }
        else {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }
        return false;
    }

    //CreamState
    protected bool OnCreamTouchBegin(DragObject sender) {
        TipAnimation(false, false);
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
        randomIdleController.isEnable = false;

        return false;
    }
    /// <summary>
    /// Restores fingers the exfoliator treated. The tool's child particle plays on every move
    /// event, and each treated finger is removed from cleanNail.
    /// </summary>
    protected bool OnCreamMoving(DragObject sender, Vector2 delta) {
        sender.GetComponentInChildren<ParticleSystem>().Play();

        Ray mRay = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position));
        RaycastHit[] hits = Physics.RaycastAll(mRay);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.tag == "finger") {
                GameObject fingerSender = hits[i].collider.gameObject;
                fingerSender = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "A_" + fingerSender.name.Split('_')[1]);
                GameObject fingerTemp = null;
                foreach (Transform item in fingerSender.transform) {
                    if (item.gameObject.activeSelf) {
                        fingerTemp = item.gameObject;
                    }
                }
                if (cleanNail.Contains(fingerTemp)) {
                    Common.PlaySoundEffect("P007:004");
                    cleanNail.Remove(fingerTemp);

                    Texture normalTex = Resources.Load<Texture>("Entities/Character/Texture/P007_PR_Hand_d");
                    // Sets material 1 of the first five siblings under the finger's "A_n" parent,
                    // so that parent needs at least five children.
                    for (int j = 0; j < 5; j++) {
                        fingerTemp.transform.parent.GetChild(j).GetComponent<Renderer>().materials[1].SetTexture("_MainTex", normalTex);
                    }
                    string[] valueStrings = fingerTemp.transform.parent.gameObject.name.Split('_');
                    Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[int.Parse(valueStrings[1])].ParticleObject, 5f);
                }
            }
            // Cream finishes once every finger the exfoliator treated has been creamed again.
            if (cleanNail.Count == 0 && (!mTrayContainer[(int)mCurState].mIsFinish)) {
                mTrayContainer[(int)mCurState].mIsFinish = true;
            }
        }
        return false;

    }
    protected bool OnCreamTouchEnd(DragObject sender) {
        sender.GetComponentInChildren<ParticleSystem>().Stop();
        randomIdleController.isEnable = true;

        return false;
    }

    /// <summary>
    /// On success, this re-enables the hand collider that Wash disabled, hides "temporary",
    /// advances to the decoration phase, and plays a hand animation 0.8 s later. It also erases the
    /// stored chartlets and nail textures, so decoration starts from a blank state.
    /// </summary>
    protected bool OnCreamGoBack(DragObject sender) {

        if (mTrayContainer[(int)mCurState].mIsFinish) {
            TipAnimation(false, false);
            Hand_Root.GetComponent<BoxCollider>().enabled = true;
            WJUtils.FindGameObjectByName(Art_Root, "temporary").SetActive(false);
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
            Schedule.scheduleOnce(this.gameObject, (a) => {
                OnTouchHandBegin(Hand_Root.GetComponent<NGUIEventDelegate>());
            }, 0.8f);
            for (int i = 0; i < 5; i++) {
                Singleton<GameProgressData>.Instance.ClearHands("1001", "Chartlet" + i.ToString());
                GameUtils.RemoveTextureToPersistent("Fingernail" + i);
            }
        }
        else {
            TipAnimation(false, true);
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
        }
        return false;
    }


    /// <summary>
    /// Advances by one state. For example, from Wash (0) the next state is Scrub (1), which goes
    /// through ChangeState. From Cream (4) the next state is Manicure (5): the scroll container
    /// moves in and the Cream tray only moves out, leaving mCurState at Cream.
    /// </summary>
    protected void ChangeNextState() {
        P007Scenes_old.E_P007State nextState = mCurState + 1;
        if (nextState == E_P007State.Manicure) {
            ScrollContainerMoveIn();
        }
        if (nextState < E_P007State.Manicure) {
            ChangeState(nextState, 0f);
        }
        else {
            mTrayContainer[(int)mCurState].MoveOut(delegate {; }, 0f);
        }

    }

    /// <summary>
    /// Swaps trays. With a tray active, progress rises by 0.1, and the new state is assigned only
    /// in the move-out callback before the next tray moves in. The four transitions from Wash to
    /// Cream therefore add 0.4 in total.
    /// </summary>
    protected void ChangeState(P007Scenes_old.E_P007State state, float delay = 0f) {
        if (mCurState != P007Scenes_old.E_P007State.None) {
            progress += 0.1f;
            mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0f, 1f));
            mTrayContainer[(int)mCurState].MoveOut(delegate {
                mCurState = state;
                mTrayContainer[(int)state].MoveIn(new ED_Void(this.OnStateEnter), 0f);
            }, delay);
        }
        else {
            // On the first call there is no tray to remove, so the new tray moves in after the
            // given delay and mCurState is set immediately.
            mTrayContainer[(int)state].MoveIn(new ED_Void(this.OnStateEnter), delay);
            mCurState = state;
        }
    }
    /// <summary>
    /// Runs after a tray finishes moving in and starts its hint.
    /// </summary>
    protected void OnStateEnter() {
        mTrayContainer[(int)this.mCurState].SetFingerTipEnable(true);
    }
    /// <summary>
    /// Reports whether the named animator state is current, or is the target of an ongoing
    /// transition; it returns false when there is no animator.
    /// </summary>
    public bool IsPlaying(string name, int layerIndex = 0) {
        bool isPlaying = false;
        if (mAnimator != null) {
            AnimatorStateInfo animatorInfo;
            if (mAnimator.IsInTransition(layerIndex) == true) {
                AnimatorStateInfo nextInfo = mAnimator.GetNextAnimatorStateInfo(layerIndex);
                animatorInfo = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
                if (animatorInfo.IsName(name) || nextInfo.IsName(name)) {
                    isPlaying = true;
                }
            }
            else {
                animatorInfo = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
                if (animatorInfo.IsName(name)) {
                    isPlaying = true;
                }
            }
        }
        return isPlaying;

    }

    // 动画状态机
    protected void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if (!stateInfo.IsName("aniIdle")) {

            mAnimator.SetInteger("HandState", 0);

        }


    }
    // 动画状态机
    protected void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (stateInfo.IsName("aniHand01")) {
            MeshCollider mCollider = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "Hand").GetComponent<MeshCollider>();
            SkinnedMeshRenderer meshRenderer = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "Hand").GetComponent<SkinnedMeshRenderer>();
            Mesh mesh = new Mesh();
            meshRenderer.BakeMesh(mesh);
            mCollider.sharedMesh = mesh;

        }
    }

    //手部触碰
    protected void OnTouchHandBegin(NGUIEventDelegate eventDelegate) {
        if (IsPlaying("aniIdle")) {
            mAnimator.SetInteger("HandState", WJUtils.RandomInt(2) + 1);
        }
    }

    /// <summary>
    /// Applies one decoration to finger fingerType. Shape rebuilds the finger with a new shape,
    /// Chartlet swaps material 0's texture, and Ring adds, replaces or removes the ring child.
    /// Chartlet and Ring choices are written to GameProgressData.
    /// </summary>
    protected void ChangeFingernailDeco(string type, int fingerType, GameObject hitObject, string resName) {
        this.randomIdleController.isEnable = false;
        if (type == "Shape") {
            if (hitObject.name != resName) {
                // The shape index is the number after the first '_' in resName minus one; for
                // example, a second field of 3 gives shape enum value 2.
                string[] valueStrings = resName.Split('_');
                int value = int.Parse(valueStrings[1]) - 1;
                Texture2D tempTexture = null;
                // ShowFinger returns a new element, so the saved paint texture and the chartlet
                // are captured first and copied onto the new element.
                if (mFingernailElementArray[fingerType].isSaved) {
                    tempTexture = mFingernailElementArray[fingerType].saveTexture;
                }
                Texture chartletTexture = mFingernailElementArray[fingerType].FingerChartlet.GetTexture("_MainTex");
                mFingernailElementArray[fingerType] = FingernailManager.ShowFinger((FingernailManager.E_FingernailType)fingerType, (FingernailManager.E_FingernailShape)value);
                if (tempTexture != null) {
                    mFingernailElementArray[fingerType].FingerCanvas.CanvasMaterial.SetTexture("_MainTex", tempTexture);
                    mFingernailElementArray[fingerType].saveTexture = tempTexture;
                    mFingernailElementArray[fingerType].isSaved = true;
                }
                mFingernailElementArray[fingerType].FingerChartlet.SetTexture("_MainTex", chartletTexture);
                Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[fingerType].ParticleObject, 5f);
            }
        }
        else if (type == "Chartlet") {
            Texture currentChartlet = Resources.Load<Texture>(resName);
            Texture chartletTexture = mFingernailElementArray[fingerType].FingerChartlet.GetTexture("_MainTex");
            if (chartletTexture != currentChartlet) {
                mFingernailElementArray[fingerType].FingerChartlet.SetTexture("_MainTex", currentChartlet);
                Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[fingerType].ParticleObject, 5f);
            }
            // Stored even when the texture did not change; InitHands reads the same "Chartlet" +
            // index key on the next load.
            Singleton<GameProgressData>.Instance.SetHands("1001", "Chartlet" + fingerType.ToString(), resName);
        }
        else if (type == "Ring") {
            GameObject temp = mFingernailElementArray[fingerType].RingBindObject;
            MeshCollider[] colliders = temp.GetComponentsInChildren<MeshCollider>();
            // Particles are attached to the first MeshCollider under the ring anchor, so at least
            // one must exist.
            GameObject collidersObject = colliders[0].gameObject;
            // More than one child means a ring is already attached, as child index 1.
            if (temp.transform.childCount > 1) {
                if (resName != string.Empty) {
                    GameObject lastObject = temp.transform.GetChild(1).gameObject;
                    string[] values = lastObject.name.Split('_');
                    string[] newValue = resName.Split('_');
                    // The ring is replaced only when the existing ring's second '_' field does not
                    // start with the new one's. Picking the same ring again therefore changes
                    // nothing.
                    if (!values[1].StartsWith(newValue[1])) {
                        GameObject.Destroy(lastObject);
                        temp = WJUtils.InstantiatePrefab(resName, temp);
                        // The particle is scaled up 50 times, presumably to suit the ring anchor's
                        // scale.
                        Common.ShowParticles("Particles/P007/finger", collidersObject).gameObject.transform.localScale = Vector3.one * 50;
                    }
                }
                else {
                    // An empty resName removes the current ring.
                    GameObject lastObject = temp.transform.GetChild(1).gameObject;
                    GameObject.Destroy(lastObject);
                    Common.ShowParticles("Particles/P007/finger", collidersObject).gameObject.transform.localScale = Vector3.one * 50;
                }
            }
            else {
                if (resName != string.Empty) {
                    Debug.Log(resName + "HH");
                    temp = WJUtils.InstantiatePrefab(resName, temp);
                    Common.ShowParticles("Particles/P007/finger", collidersObject).gameObject.transform.localScale = Vector3.one * 50;
                }
            }

            Singleton<GameProgressData>.Instance.SetHands("1001", "Ring" + fingerType.ToString(), resName);
        }
    }

    /// <summary>
    /// Readies every fingernail canvas for a new paint. Any saved paint becomes the base texture,
    /// resName becomes the target, the canvas is cleared, and the dirty flags and mIsCollide are
    /// reset.
    /// </summary>
    protected void SelectFingernailCanvas(string resName) {

        for (int i = 0; i < 5; i++) {
            mFingernailElementArray[i].isDirty = false;
            Texture2D tempTexture = null;
            if (mFingernailElementArray[i].isSaved) {
                tempTexture = mFingernailElementArray[i].saveTexture;
                mFingernailElementArray[i].FingerCanvas.CanvasMaterial.SetTexture("_MainTex", tempTexture);
            }
            mFingernailElementArray[i].FingerCanvas.SetTargetTexture(resName);
            mFingernailElementArray[i].FingerCanvas.Clear();
        }
        mIsCollide = false;
    }

    /// <summary>
    /// Stamps a 3-by-3 point at the given world position into each of the five canvases. It returns
    /// true if any canvas accepted the point and marks those fingers dirty.
    /// </summary>
    protected bool PaintBrush(Vector3 collisionWorldPos) {
        bool result = false;
        for (int i = 0; i < 5; i++) {
            XMCanvas xmCanvas = mFingernailElementArray[i].FingerCanvas;
            if (xmCanvas.DrawPoint(collisionWorldPos, Color.red, Vector2.one * 3)) {
                result = true;
                mFingernailElementArray[i].isDirty = true;
            }
        }
        return result;
    }

    // 保存涂色
    protected void SavePaint(string dressTypeStr) {
        Material mCanvasMaterial = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));
        for (int i = 0; i < 5; i++) {
            XMCanvas xmCanvas = mFingernailElementArray[i].FingerCanvas;
            mCanvasMaterial.SetTexture("_MainTex", xmCanvas.CanvasMaterial.GetTexture("_MainTex"));
            mCanvasMaterial.SetTexture("_TargetTex", xmCanvas.CanvasMaterial.GetTexture("_TargetTex"));
            mCanvasMaterial.SetTexture("_DrawTex", xmCanvas.CanvasMaterial.GetTexture("_DrawTex"));
            mCanvasMaterial.SetFloat("_BeginDraw", 1);
            Texture MainTex = xmCanvas.CanvasMaterial.GetTexture("_MainTex");
            RenderTexture oldActiveTexture = RenderTexture.active;
            RenderTexture tempTexture = new RenderTexture(MainTex.width, MainTex.height, 0, RenderTextureFormat.ARGB32);
            tempTexture.Create();
            RenderTexture.active = tempTexture;
            GL.PushMatrix();
            // Sets up pixel coordinates with y running top-down, matching the top-left-origin Rect
            // that Graphics.DrawTexture uses.
            GL.LoadPixelMatrix(0, tempTexture.width, tempTexture.height, 0);
            Graphics.DrawTexture(new Rect(0, 0, MainTex.width, MainTex.height), MainTex, mCanvasMaterial);
            GL.PopMatrix();
            Texture2D tempMainTexture = mFingernailElementArray[i].saveTexture;
            // ReadPixels reads from RenderTexture.active, so it has to run before the previous
            // active target is restored. saveTexture must already exist and be at least the
            // RenderTexture's size.
            tempMainTexture.ReadPixels(new Rect(0, 0, tempTexture.width, tempTexture.height), 0, 0);
            tempMainTexture.Apply();
            RenderTexture.active = oldActiveTexture;
            tempTexture.Release();
            GameObject.Destroy(tempTexture);
            mFingernailElementArray[i].isSaved = true;
        }
        GameObject.Destroy(mCanvasMaterial);
    }

    /// <summary>
    /// Writes each saved nail texture under "Fingernail" + index, the name that InitHands reads
    /// back; fingers never saved are skipped.
    /// </summary>
    protected void SaveFingerMakeUp() {
        for (int i = 0; i < 5; i++) {
            if (mFingernailElementArray[i].isSaved) {
                GameUtils.SaveTextureToPersistent(mFingernailElementArray[i].saveTexture, "Fingernail" + i);
            }
        }
    }


    /// <summary>
    /// Brings the decoration picker on screen. After a 1.6 s delay it slides back over 0.3 s; when
    /// it arrives, the hand tilts to x = 90 and moves to y = 0.045, the hints restart, and the
    /// shape meshes are angled.
    /// </summary>
    protected void ScrollContainerMoveIn() {
        Common.PlaySoundEffect("Common:016");

        Tween tween = DOTween.To(() => m_scrollContainer.gameObject.transform.localPosition, pos => m_scrollContainer.gameObject.transform.localPosition = pos, mScrollContainerPos, 0.3f);
        tween.SetEase(Ease.OutSine);
        tween.SetDelay(1.6f);
        tween.OnComplete(() => {
            Hand_Root.transform.DOLocalMove(new Vector3(Hand_Root.transform.localPosition.x, 0.045f, Hand_Root.transform.localPosition.z), 0.3f);
            Hand_Root.transform.DOLocalRotate(new Vector3(90, Hand_Root.transform.localEulerAngles.y, Hand_Root.transform.localEulerAngles.z), 0.3f);
            m_scrollContainer.MoveComplete();
            SetFingerTipEnable(true);
            OnTypeChange(m_scrollContainer.CurItemType);
            m_scrollContainer.enabled = false;
            mFingernailElementArray[0].ShapeObject.transform.localEulerAngles = new Vector3(-16.74f, 0, 0);
            GameObject shape = mFingernailElementArray[0].ShapeObject.transform.parent.gameObject;
            // i runs from 1 to 5, covering the siblings named shape_01 to shape_05 under the first
            // finger's shape parent.
            for (int i = 1; i < 6; i++) {
                WJUtils.FindGameObjectByName(shape, "shape_0" + i).transform.localEulerAngles = new Vector3(-16.74f, 0, 0);
            }


        });
    }

    /// <summary>
    /// 开始选择指甲油等涂料时的回调函数
    /// </summary>
    /// <param name="sender"></param>
    protected void OnTouchBeginItem(ScrollItem sender) {
        SetFingerTipEnable(false);
        m_scrollContainer.enabled = false;
        if (sender.Template.IsPaintbrush) {
            mPaintBrushCurItem = sender;
            Invoke("ClickPaintbrush", 0.2f);
        }
        string dressTypeStr = sender.Template.Type;
        if (dressTypeStr == "Ring") {
            Debug.Log("ring TouchBegin");
            TipAnimation(true, true);
        }
        else {
            Debug.Log("finger TouchBegin");
            TipAnimation(false, true);
        }
    }

    /// <summary>
    /// Turns a held paintbrush item into its drag icon. It hides the cup, moves the icon under
    /// "ItemsBoxs", swaps to the drag sprite, and adds or re-shows a collision icon.
    /// </summary>
    private void ClickPaintbrush() {
        ScrollItem item = mPaintBrushCurItem;
        WJUtils.FindGameObjectByNameInAllChildren(item.gameObject, "cup").SetActive(false);
        item.mIcon.GetComponent<UIDragScrollView>().enabled = false;
        GameObject ItemsBoxs = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "ItemsBoxs");
        item.mIcon.transform.parent = ItemsBoxs.transform;
        item.mIcon.spriteName = item.Template.IconDrag;
        item.mIcon.MakePixelPerfect();
        if (item.Template.CollisionIcon != string.Empty) {
            GameObject uiSprite1 = WJUtils.FindGameObjectByName(item.mIcon.gameObject, "collisionIcon");
            if (uiSprite1 == null) {
                UISprite collisionIcon = NGUITools.AddChild<UISprite>(item.mIcon.gameObject);
                collisionIcon.depth = 2;
                collisionIcon.name = "collisionIcon";
                // The template's CollisionIcon holds a sprite name, then '|', then a position
                // string parsed by ParseVector3String.
                string[] values = item.Template.CollisionIcon.Split('|');
                collisionIcon.atlas = item.mIcon.atlas;
                collisionIcon.spriteName = values[0];
                collisionIcon.transform.localPosition = WJUtils.ParseVector3String(values[1]);
                collisionIcon.MakePixelPerfect();
            }
            else {
                uiSprite1.SetActive(true);
            }
        }

        // NGUI widgets are drawn by their panel, so after reparenting, the icon is moved from its
        // old panel to the ItemsBoxs panel.
        item.mIcon.panel.RemoveWidget(item.mIcon);
        item.mIcon.panel = ItemsBoxs.GetComponent<UIPanel>();
        item.mIcon.panel.AddWidget(item.mIcon);

    }

    /// <summary>
    /// Cancels a pending ClickPaintbrush and returns a lifted icon to its item, then restarts the
    /// hints and stops the tip pulse.
    /// </summary>
    protected void OnTouchEndItem(ScrollItem sender) {
        string dressTypeStr = sender.Template.Type;
        SetFingerTipEnable(true);
        if (sender.Template.IsPaintbrush) {
            mPaintBrushCurItem = null;
            CancelInvoke("ClickPaintbrush");
            if (sender.mIcon.transform.parent != sender.transform) {
                sender.mIcon.transform.parent = sender.transform;
            }
        }
        if (dressTypeStr == "Ring") {
            Debug.Log("ring TouchEnd");
            TipAnimation(true, false);
        }
        else {
            Debug.Log("finger TouchEnd");
            TipAnimation(false, false);
        }

    }

    /// <summary>
    /// Handles selection according to the item's lock state. Normal and New paintbrush items load
    /// their ResName into the nail canvases, GetFree plays a reward video, and Locked opens the
    /// mini store. Each handled selection blocks further selection for 0.3 s.
    /// </summary>
    protected void OnSelectedItem(ScrollItem sender) {
        string dressTypeStr = sender.Template.Type;
        if (mCanMakeUp) {
            switch (sender.CurState) {
                case ScrollItem.State.Normal: {
                        m_scrollContainer.RefreshCurScrollList();
                        DressupTemplate tempTemplate = DressupTemplate.Tem(sender.Template.key);
                        if (!sender.Template.IsPaintbrush) {
                            Common.PlaySoundEffect("P005:002");
                        }
                        else {

                            SelectFingernailCanvas(tempTemplate.ResName);
                        }
                    }
                    break;
                case ScrollItem.State.Selected: {
                        m_scrollContainer.RefreshCurScrollList();
                        if (!sender.Template.IsPaintbrush) {

                        }
                        else {
                            if (dressTypeStr == "Lipstick" || dressTypeStr == "Lipgloss") {
                                mIsCollide = false;
                            }
                        }
                    }
                    break;
                case ScrollItem.State.New: {
                        m_scrollContainer.RefreshCurScrollList();
                        DressupTemplate tempTemplate = DressupTemplate.Tem(sender.Template.key);
                        if (!sender.Template.IsPaintbrush) {

                            Common.PlaySoundEffect("P005:002");
                        }
                        else {
                            SelectFingernailCanvas(tempTemplate.ResName);
                        }
                    }
                    break;
                case ScrollItem.State.GetFree: {
                        sender.isLockState = true;
                        // 弹视频
                        WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey);

                    }
                    break;
                case ScrollItem.State.Locked: {
                        Store.ShowMiniStore(Store.StoreType.Costumes);
                    }
                    break;
            }
            // mCanMakeUp remains false until OnChangeToCanDressup runs 0.3 s later.
            mCanMakeUp = false;
            CancelInvoke("OnChangeToCanDressup");
            Invoke("OnChangeToCanDressup", 0.3f);
        }

    }
    protected void OnChangeToCanDressup() {
        mCanMakeUp = true;
    }
    /// <summary>
    /// Dragging an item out also runs the normal selection, so a paintbrush loads its canvas target
    /// before the first stroke.
    /// </summary>
    protected void OnDragOutItem(ScrollItem sender) {
        Common.PlaySoundEffect("P005:002");
        OnSelectedItem(sender);
        if (sender.Template.IsPaintbrush) {
            string dressTypeStr = sender.Template.Type;
            WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "cup").SetActive(false);
        }

    }

    /// <summary>
    /// Applies the dragged item at its collision point. That point is converted to screen space
    /// with its depth set to the main camera's near plane, then raycast into the hand or turned
    /// into a painting point.
    /// </summary>
    protected void OnMovingItem(ScrollItem sender, Vector3 collisionPos) {

        string dressTypeStr = sender.Template.Type;
        Vector3 targetPos = Vector3.zero;
        targetPos = UICamera.mainCamera.WorldToScreenPoint(collisionPos);
        targetPos.z = (Camera.main.nearClipPlane);

        if (dressTypeStr == "Shape" || dressTypeStr == "Chartlet") {

            Ray ray = Camera.main.ScreenPointToRay(targetPos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) {
                if (hit.collider.tag == "finger") {

                    GameObject fingerSender = hit.collider.gameObject;
                    fingerSender = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "A_" + fingerSender.name.Split('_')[1]);
                    GameObject fingerTemp = null;
                    foreach (Transform item in fingerSender.transform) {
                        if (item.gameObject.activeSelf) {
                            fingerTemp = item.gameObject;
                        }
                    }
                    string targetObjectName = fingerTemp.name;
                    // Only finger meshes whose names start with "shape_0" accept shapes and
                    // chartlets.
                    if (targetObjectName.StartsWith("shape_0")) {

                        // The sound signals a real change. For Shape, it plays when the active
                        // mesh's last character differs from the icon's last character. For
                        // example, mesh "shape_02" with an icon ending in "3" plays it.
                        if (dressTypeStr == "Shape" && !targetObjectName.EndsWith(sender.Template.Icon.Substring(sender.Template.Icon.Length - 1, 1))) {
                            Common.PlaySoundEffect("P007:001");
                        }
                        else if (dressTypeStr == "Chartlet" && !fingerTemp.GetComponent<Renderer>().materials[0].mainTexture.name.EndsWith(sender.Template.key.Substring(sender.Template.key.Length - 2, 2)) && sender.Template.key != "chartlet21") {
                            Common.PlaySoundEffect("P007:001");
                        }
                        else if (sender.Template.key == "chartlet21" && !fingerTemp.GetComponent<Renderer>().materials[0].mainTexture.name.StartsWith("Clean")) {
                            Common.PlaySoundEffect("P007:001");
                        }

                        string[] valueStrings = fingerTemp.transform.parent.gameObject.name.Split('_');
                        DressupTemplate tempTemplate = DressupTemplate.Tem(sender.Template.key);
                        GameObject hitObject = fingerTemp;
                        // The decoration is applied and counted for progress even when no sound
                        // played.
                        ChangeFingernailDeco(dressTypeStr, int.Parse(valueStrings[1]), hitObject, tempTemplate.ResName);
                        CheckGameFinish(sender.Template.key);
                        TipAnimation(false, false);
                    }
                }
            }
        }

        else if (dressTypeStr == "Ring") {

            Ray ray = Camera.main.ScreenPointToRay(targetPos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) {
                string hitObjecName = hit.collider.name;
                // Ring anchors are colliders named "Dummy00…". Splitting on 'y' and subtracting
                // one gives the finger index; for example, "Dummy001" gives "001", which becomes
                // index 0.
                if (hitObjecName.StartsWith("Dummy00")) {
                    string[] valueStrings = hit.collider.name.Split('y');
                    DressupTemplate tempTemplate = DressupTemplate.Tem(sender.Template.key);
                    GameObject hitObject = hit.collider.gameObject;
                    ChangeFingernailDeco(dressTypeStr, int.Parse(valueStrings[1]) - 1, hitObject, tempTemplate.ResName);
                    CheckGameFinish(sender.Template.key);
                    TipAnimation(true, false);
                }
            }
        }
        else { //涂色操作
            // Because z was set to the near clip plane, this yields a world point on the main
            // camera's near plane, which PaintBrush tests against each canvas.
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
            mIsCollide = PaintBrush(targetPos);

            if (mIsCollide) {
                if (curItem != sender) {
                    Common.PlaySoundEffect("P007:003");
                    curItem = sender;
                }
                randomIdleController.isEnable = false;
                CheckGameFinish(sender.Template.key);
                TipAnimation(false, false);
            }
        }
    }
    /// <summary>
    /// A paintbrush stroke is baked into the save textures each time a drag ends; the method
    /// returns false.
    /// </summary>
    protected bool OnMovingEnd(ScrollItem sender, Vector3 collisionPos) {
        string dressTypeStr = sender.Template.Type;
        randomIdleController.isEnable = true;
        if (sender.Template.IsPaintbrush) {
            SavePaint(dressTypeStr);
        }
        return false;
    }
    /// <summary>
    /// Re-shows the cup on returned paint items, except for shade21 and polish21, which
    /// OnLoadDifferentType also leaves without a cup.
    /// </summary>
    protected void OnReturnBackItem(ScrollItem sender) {
        if (sender.Template.IsPaintbrush) {
            string dressTypeStr = sender.Template.Type;
            if (sender.key != "shade21" && sender.key != "polish21") {
                WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "cup").SetActive(true);
            }
        }
    }
    protected void OnTypeChange(string typeString) {
        SetFingerTipEnable(true);
    }

    /// <summary>
    /// Lays out items by type. For example, a Chartlet item at index 3 moves 60 units down and
    /// shrinks to 0.8. Shade and Polish items also step down 20 units per index and, apart from the
    /// 21 keys, grow to 1.2 and show a cup.
    /// </summary>
    protected void OnLoadDifferentType(ScrollItem sender) {
        if (sender.Template.Type == "Chartlet") {
            sender.transform.localPosition = sender.transform.localPosition + (sender.index * new Vector3(0, -20f, 0));
            sender.transform.localScale *= 0.8f;
        }
        else if (sender.Template.Type == "Shade" || sender.Template.Type == "Polish") {
            sender.transform.localPosition = sender.transform.localPosition + (sender.index * new Vector3(0, -20f, 0));
            if (sender.key != "shade21" && sender.key != "polish21") {
                sender.transform.localScale *= 1.2f;
                WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "cup").SetActive(true);
            }
        }
    }

    /// <summary>
    /// Adds 0.1 progress for each key used for the first time, until the OK button has been shown.
    /// For example, after the four tray changes (0.4), six distinct items bring progress to about
    /// 1.0.
    /// </summary>
    protected void CheckGameFinish(string scrollItemKey) {
        if (!mUsedScrollItemNameList.Contains(scrollItemKey)) {
            mUsedScrollItemNameList.Add(scrollItemKey);
            if (!mIsOkBtnShowd) {
                progress += 0.1f;
                mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0f, 1f));
                if (mHeartProgressBar.GetCurProgressBarValue() >= 0.9f) {
                }
            }
        }
    }


    /// <summary>
    /// Plays the star fly-out toward the menu's "Goback" button. The star appears at 2.6 s and
    /// starts moving at 2.9 s; fly_1 appears at 2.9 s, and its 1 s move starts at 3.9 s because of
    /// its own 0.5 s schedule plus a 0.5 s tween delay.
    /// </summary>
    protected void GameFinishFlyStar() {
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "general_GameStar_flyout").SetActive(true);
        GameObject star = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly");
        GameObject fly_01 = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly_1");
        GameObject home = WJUtils.FindGameObjectByName(mGameMenu, "Goback");
        Schedule.scheduleOnce(this.gameObject, (a) => {
           star.SetActive(true);
           Schedule.scheduleOnce(this.gameObject, (b) => {
               star.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear);
               fly_01.SetActive(true);
               Schedule.scheduleOnce(this.gameObject, (c) => {
                   fly_01.transform.DOMove(home.transform.position, 1f).SetDelay(0.5f).SetEase(Ease.Linear);
               },0.5f);
           }, 0.3f);

           
        }, 2.6f);
    }

    #endregion

    #region Hand tip animation

    /// <summary>
    /// 指示素材的动画
    /// </summary>
    /// <param name="material"></param>
    /// <param name="isEnable"></param>
    protected void MaterialTipAnimation(Material material, bool isEnable) {
        if (isEnable) {
            DOTween.Kill(material);
            Sequence sequence = DOTween.Sequence();

            sequence.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f));
            sequence.AppendInterval(0.3f);
            sequence.Append(material.DOColor(new Color(1, 1, 1, 0), 0.3f));
            sequence.AppendInterval(0.3f);
            sequence.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f));
            sequence.AppendInterval(0.3f);
            sequence.Append(material.DOColor(new Color(1, 1, 1, 0), 0.3f));
            sequence.AppendInterval(0.3f);
            sequence.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f));
            sequence.AppendInterval(0.3f);
            sequence.Append(material.DOColor(new Color(1, 1, 1, 0), 0.3f));
            // -1 makes the sequence repeat until DOTween.Kill is called with this material's id.
            sequence.SetLoops(-1);
            sequence.SetId(material);

        }
        else {
            DOTween.Kill(material);
            material.DOColor(new Color(1, 1, 1, 0), 0.3f).SetId(material);
        }
    }

    /// <summary>
    /// 帮助指示图标的动画隐藏，显示
    /// </summary>
    /// <param name="_isRing"></param>
    /// <param name="_isEnable"></param>
    protected void TipAnimation(bool _isRing, bool _isEnable) {
        if (_isRing) {
            Debug.Log("戒指:" + _isEnable);
            for (int i = 0; i < 5; i++) {
                MaterialTipAnimation(mRingTipMaterialArray[i], _isEnable);
            }
        }
        else {
            Debug.Log("手指:" + _isEnable);
            for (int i = 0; i < 5; i++) {
                MaterialTipAnimation(mFingerTipMaterialArray[i], _isEnable);
            }
        }
    }

    /// <summary>
    /// 设置手指的指示图标状态
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetFingerTipEnable(bool isEnable) {
        if (isEnable) {
            mFingerTip.SetActive(false);
            // The target is projected through the main camera and back through the UI camera, so
            // the hint lands over the 3D object while keeping its own UI depth.
            Vector3 targetPos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            targetPos = UICamera.mainCamera.ScreenToWorldPoint(targetPos);
            targetPos.z = mFingerOriginPos.z;
            DOTween.Kill(mFingerTip);
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(5f);
            sequence.AppendCallback(() => mFingerTip.SetActive(true));
            sequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() => {
                mFingerTip.SetActive(false);
                mFingerTip.transform.localPosition = mFingerOriginPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.AppendCallback(() => mFingerTip.SetActive(true));
            sequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() => {
                mFingerTip.SetActive(false);
                mFingerTip.transform.localPosition = mFingerOriginPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.AppendCallback(() => mFingerTip.SetActive(true));
            sequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() => {
                mFingerTip.SetActive(false);
                mFingerTip.transform.localPosition = mFingerOriginPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.SetLoops(-1);
            sequence.SetId(mFingerTip);
        }
        else {
            // Hides the hint first, then kills its sequence and resets its position, so the next
            // enable starts from the origin.
            mFingerTip.SetActive(false);
            DOTween.Kill(mFingerTip);
            mFingerTip.transform.localPosition = mFingerOriginPos;
        }
    }
    #endregion
}
