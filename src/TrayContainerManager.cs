/*
 * Runs a spa mini-game as a chain of tool trays. On Awake it finds nine tray containers under the
 * UI root and collects the tool objects under "ToolsWork". It then binds each tray's touch, move,
 * move-end and return events to per-tool handlers, and builds the order of trays from the scene's
 * chooseList. Each tray handler decides when its step is met, using raycasts against
 * "Player"-tagged colliders, distances to target pieces, painted-canvas checks or a stone count.
 * On return, a finished tray is moved out, which advances curIndex, and the tray at
 * selectedTrayIndexLis[curIndex] is moved in. Some steps hand over to DragObject tools (towel,
 * attar, milk) that cross-fade layered images through the shared mAlpha counter; the static
 * CanNext flag is set along the way.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;

public class TrayContainerManager : MonoBehaviour
{
    #region Property
    /// <summary>
    /// Found by name "UI Root" in Awake; every tray, tool and particle lookup searches under it.
    /// </summary>
    protected GameObject UI_Root;
    /// <summary>
    /// The P002Scenes component on the same GameObject; it supplies chooseList and receives each
    /// CheckGameFinish report.
    /// </summary>
    protected P002Scenes curGame;
    protected P002Scenes.E_P002State curState;

    /// <summary>
    /// 保存所有的托盘容器
    /// </summary>
    protected List<PFTrayContainer> mTrayContainer = new List<PFTrayContainer>();
    /// <summary>
    /// 存放被选中的托盘容器的索引
    /// </summary>
    protected List<int> seleList = new List<int>();

    /// <summary>
    /// Position in selectedTrayIndexLis of the current step. Only TrayMoveOut increments it, so
    /// after a move-out it already points at the tray that should come in next.
    /// </summary>
    protected int curIndex;

    /// <summary>
    /// Cleared by TrayMoveOut and restored by OnChangeToCanOut one second later, so a second
    /// move-out within that second does nothing and curIndex is not advanced twice.
    /// </summary>
    protected bool canOut = true;
    /// <summary>
    /// Threshold that milk03's alpha must drop below to end the milk step; set from the role skin
    /// in Awake.
    /// </summary>
    protected float milkAlpha;
    /// <summary>
    /// Set false on the first qualifying milk hit, so the rotate-then-fade sequence in the tray's
    /// OnMovingMilk starts only once.
    /// </summary>
    private bool canMilk = true;

    #region ToolsWork 用法,但进行隔离,防止相互有干扰或修改
    /// <summary>
    /// 当前激活托盘
    /// </summary>
    [HideInInspector]
    public PFTrayContainer curTrayContainer;

    /// <summary>
    /// 手指和托盘的父容器
    /// </summary>
    protected GameObject mToolsWork;
    /// <summary>
    /// 存储所有工具托盘GameObject
    /// </summary>
    [HideInInspector]
    public Dictionary<string, GameObject> mToolsWorkDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Children of ToolsWork in child order. Handlers index it directly, and the index matches the
    /// tray position: 1 ice, 2 needle, 4 stone, 5 attar, 6 oil canvas, 8 milk. mToolsWorkDic holds
    /// the same objects keyed by name.
    /// </summary>
    protected List<GameObject> toolsWorkList = new List<GameObject>();
    /// <summary>
    /// 带手指QTE的脚本
    /// </summary>
    protected FingerToolsWork mFingerToolsWork;
    /// <summary>
    /// 保存所有的碎片脚本
    /// </summary>
    protected List<IceInformation> iceList = new List<IceInformation>();
    /// <summary>
    /// 用于保存针灸的图片
    /// </summary>
    protected List<GameObject> needleList = new List<GameObject>();
    /// <summary>
    /// 用于保存石头的信息脚本
    /// </summary>
    protected List<StoneInformation> stoneList = new List<StoneInformation>();
    /// <summary>
    /// 保存魔法水的图片
    /// </summary>
    protected UISprite attar01;
    /// <summary>
    /// attar01 is child 0 of tool 5 and attar02/attar03 are children 1 and 2; OnMovingAttar
    /// cross-fades the three in turn.
    /// </summary>
    protected UITexture attar02;
    protected UITexture attar03;
    /// <summary>
    /// 保存卸妆油的图片
    /// </summary>
    protected UITexture oil01;
    protected UITexture oil02;
    protected UITexture oil03;
    /// <summary>
    /// Canvas found under tool 6 and shared by the oil tray and the clean tray, which both draw on
    /// it.
    /// </summary>
    protected XMCanvas oilCanvas;
    /// <summary>
    /// Becomes true on the first oil touch end; after that, each oil touch begin copies oilTexture
    /// back into the canvas material before clearing the draw render, so painting continues from
    /// the saved result.
    /// </summary>
    protected bool oilIsSave = false;
    /// <summary>
    /// Allocated in InitToolsWork with the width and height of the canvas material's main texture;
    /// filled by SaveResultToTexture on each oil touch end.
    /// </summary>
    protected Texture2D oilTexture;
    /// <summary>
    /// 保存营养精油的图片
    /// </summary>
    protected UITexture milk01;
    /// <summary>
    /// milk01 to milk03 are children 0 to 2 of tool 8 and are cross-faded by the DragObject
    /// OnMovingMilk.
    /// </summary>
    protected UITexture milk02;
    protected UITexture milk03;

    /// <summary>
    /// Zero-based indexes into mTrayContainer in the order trays are shown; rebuilt by
    /// SelectedTrayContainer and always ending with 8, the milk tray.
    /// </summary>
    protected List<int> selectedTrayIndexLis = new List<int>();

    /// <summary>
    /// 毛巾图片保存
    /// </summary>
    protected bool IsTowelFirst = false;

    #endregion ToolsWork 用法
    #endregion Property

    /// <summary>
    /// 用于保存当前的序号
    /// </summary>
    protected int mCurIndex = 0;
    /// <summary>
    /// 保存图片初始值
    /// </summary>
    protected float mAlpha = 0;
    /// <summary>
    /// 保存手指容器移动的初始点
    /// </summary>
    protected Vector3 towelStartPoint = Vector3.zero;
    /// <summary>
    /// Current touch position in screen pixels; compared with towelStartPoint against a 60-pixel
    /// threshold on either axis.
    /// </summary>
    protected Vector3 towelEndPoint = Vector3.zero;
    /// <summary>
    /// 用于确保毛巾音效只播放一次
    /// </summary>
    protected bool towelPlay01 = false;
    /// <summary>
    /// Same role as towelPlay01 for the second towel stage's sound.
    /// </summary>
    protected bool towelPlay02 = false;

    /// <summary>
    /// Resources folder prefix; texture names such as "towel002" or "oil002" are appended and
    /// loaded with Resources.Load.
    /// </summary>
    protected string spaTexturePath = "Entities/Item/Texture/Spa/";

    #region Unity Function
    /// <summary>
    /// The order matters. Trays are collected first, then InitToolsWork fills toolsWorkList and the
    /// piece lists the handlers use, then InitTaryContainer binds the handlers, and only then is
    /// the step order built.
    /// </summary>
    protected void Awake()
    {
        UI_Root = GameObject.Find("UI Root");
        curGame = GetComponent<P002Scenes>();

        // i runs from 1 to 9, giving nine trays. mTrayContainer[0] is TrayContainer_1 with key
        // "p002tray01", and mTrayContainer[8] is TrayContainer_9 with key "p002tray09". tray.index
        // stays 1-based while the list position is 0-based.
        for (int i = 1; i < 10; i++)
        {
            // The result is dereferenced at once, so every TrayContainer_1 to TrayContainer_9 must
            // exist under UI Root.
            PFTrayContainer tray = WJUtils.FindComponent<PFTrayContainer>(UI_Root, "TrayContainer_" + i);
            tray.index = i;
            tray.key = "p002tray0" + i;
            mTrayContainer.Add(tray);
        }

        InitToolsWork();
        InitTaryContainer();
        SelectedTrayContainer();

        string curSkinStr = Singleton<GameProgressData>.Instance.GetRoleSkin().ToString();
        // The skin id is compared as a string. Skins "1" and "2" use 0.4, so milk03 needs to fade
        // less before the milk step ends; every other skin uses 0.2.
        if (curSkinStr == "1" || curSkinStr == "2")
        {
            milkAlpha = 0.4f;
        }
        else
        {
            milkAlpha = 0.2f;
        }
    }
    #endregion Unity Function

    /// <summary>
    /// 初始化托盘容器大部分组件和绑定方法
    /// </summary>
    protected void InitTaryContainer()
    {
        // List positions map to tools: 0 towel, 1 ice, 2 needle, 3 pimple oil, 4 stone, 5 attar, 6
        // oil, 7 clean, 8 milk. Only ice and stone subscribe to OnMoveEnd; every tray shares
        // OnDragOutCommon.
        mTrayContainer[0].OnTouchBegin += OnTouchBeginTowel;
        mTrayContainer[0].OnTouchEnd += OnTouchEndTowel;
        mTrayContainer[0].OnDragOut += OnDragOutCommon;
        mTrayContainer[0].OnMoving += OnMovingTowel;
        mTrayContainer[0].OnReturnBack += OnGoBackTowel;

        mTrayContainer[1].OnTouchBegin += OnTouchBeginIce;
        mTrayContainer[1].OnTouchEnd += OnTouchEndIce;
        mTrayContainer[1].OnMoving += OnMovingIce;
        mTrayContainer[1].OnMoveEnd += OnMoveEndIce;
        mTrayContainer[1].OnReturnBack += OnGoBackIce;
        mTrayContainer[1].OnDragOut += OnDragOutCommon;

        mTrayContainer[2].OnTouchBegin += OnTouchBeginNeedle;
        mTrayContainer[2].OnTouchEnd += OnTouchEndNeedle;
        mTrayContainer[2].OnMoving += OnMovingNeedle;
        mTrayContainer[2].OnReturnBack += OnGoBackNeedle;
        mTrayContainer[2].OnDragOut += OnDragOutCommon;

        mTrayContainer[3].OnTouchBegin += OnTouchBeginPimpleoil;
        mTrayContainer[3].OnTouchEnd += OnTouchEndPimpleoil;
        mTrayContainer[3].OnMoving += OnMovingPimpleoil;
        mTrayContainer[3].OnReturnBack += OnGoBackPimpleoil;
        mTrayContainer[3].OnDragOut += OnDragOutCommon;

        mTrayContainer[4].OnTouchBegin += OnTouchBeginStone;
        mTrayContainer[4].OnTouchEnd += OnTouchEndStone;
        mTrayContainer[4].OnMoving += OnMovingStone;
        mTrayContainer[4].OnMoveEnd += OnMoveEndStone;
        mTrayContainer[4].OnReturnBack += OnGoBackStone;
        mTrayContainer[4].OnDragOut += OnDragOutCommon;

        mTrayContainer[5].OnTouchBegin += OnTouchBeginAttar;
        mTrayContainer[5].OnTouchEnd += OnTouchEndAttar;
        mTrayContainer[5].OnMoving += OnMovingAttar;
        mTrayContainer[5].OnReturnBack += OnGoBackAttar;
        mTrayContainer[5].OnDragOut += OnDragOutCommon;

        mTrayContainer[6].OnTouchBegin += OnTouchBeginOil;
        mTrayContainer[6].OnTouchEnd += OnTouchEndOil;
        mTrayContainer[6].OnMoving += OnMovingOil;
        mTrayContainer[6].OnReturnBack += OnGoBackOil;
        mTrayContainer[6].OnDragOut += OnDragOutCommon;

        mTrayContainer[7].OnTouchBegin += OnTouchBeginClean;
        mTrayContainer[7].OnTouchEnd += OnTouchEndClean;
        mTrayContainer[7].OnMoving += OnMovingClean;
        mTrayContainer[7].OnReturnBack += OnGoBackClean;
        mTrayContainer[7].OnDragOut += OnDragOutCommon;

        mTrayContainer[8].OnTouchBegin += OnTouchBeginMilk;
        mTrayContainer[8].OnTouchEnd += OnTouchEndMilk;
        mTrayContainer[8].OnMoving += OnMovingMilk;
        mTrayContainer[8].OnReturnBack += OnGoBackMilk;
        mTrayContainer[8].OnDragOut += OnDragOutCommon;
    }

    /// <summary>
    /// Every tray plays this same sound when dragged out of its slot.
    /// </summary>
    protected void OnDragOutCommon(PFTrayContainer sender)
    {
        Common.PlaySoundEffect("Common:003");
    }

    #region PFTrayContainer Event

    /// <summary>
    /// Touch-begin pattern used by most trays: hide the finger hint and stop the idle float while
    /// the icon is held.
    /// </summary>
    protected void OnTouchBeginTowel(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        sender.SetFloat(false);
    }

    protected void OnTouchEndTowel(PFTrayContainer sender)
    {
    }

    /// <summary>
    /// Projects the icon's "Collision" child from the UI camera to screen space and casts a
    /// main-camera ray through that point. Any hit tagged "Player" counts as the towel being
    /// applied: SpaTool01 is shown, CanNext is set and the tray is marked finished.
    /// </summary>
    protected void OnMovingTowel(PFTrayContainer sender, Vector3 delta)
    {
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.mIcon.gameObject, "Collision").transform.position));
        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.tag == "Player")
            {
                mToolsWorkDic["SpaTool01"].SetActive(true);
                CanNext = true;
                sender.mIsFinish = true;
                if (!playTowelSound)
                {
                    Common.PlaySoundEffect("P002:007_1");
                    playTowelSound = true;
                }
            }
        }
        // Once finished, the icon sprite is blanked and its DragObject press is released.
        if (sender.mIsFinish)
        {
            sender.mIcon.spriteName = null;
            sender.mIcon.GetComponent<DragObject>().SetPressFalse();
        }

    }
    /// <summary>
    /// Makes the towel sound in OnMovingTowel play only once, although the hit check runs on every
    /// move.
    /// </summary>
    private bool playTowelSound = false;
    /// <summary>
    /// A finished towel tray leaves and the finger tool is re-enabled for the SpaTool towel drag.
    /// The next tray is not moved in here; the DragObject OnGoBackTowel does that when the towel
    /// reaches "towel003".
    /// </summary>
    protected void OnGoBackTowel(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            sender.mIcon.spriteName = null;
            sender.SetFingerTipEnable(false);
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            TrayMoveOut(sender);
            mFingerToolsWork.Enable = true;
        }
        else
        {
            // Not finished: show the finger hint again so the player retries.
            sender.SetFingerTipEnable(true);
        }
    }

    protected void OnTouchBeginIce(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        sender.SetFloat(false);
    }

    protected void OnTouchEndIce(PFTrayContainer sender)
    {
    }

    protected void OnMovingIce(PFTrayContainer sender, Vector3 delta)
    {
    }

    /// <summary>
    /// Every ice piece within 0.08 world units of the drop point whose texture is not yet "Clean"
    /// is changed, with sound, particles and the collisionIcon hidden. Afterwards the step counts
    /// as done only if every piece reports haveChanged. The method always returns false.
    /// </summary>
    protected bool OnMoveEndIce(PFTrayContainer sender, Vector3 collisionPos)
    {
        foreach (var ice in iceList)
        {
            if (Vector3.Distance(ice.transform.position, collisionPos) < 0.08f)
            {
                if (ice.GetComponent<UITexture>().mainTexture.name != "Clean")
                {
                    Common.PlaySoundEffect("P002:005");
                    ice.ChangeTexture();
                    Common.ShowParticles("Particles/P002/P002_Drafting", ice.gameObject);
                    UISprite collisionIcon = WJUtils.FindComponent<UISprite>(sender.mIcon.gameObject, "collisionIcon");
                    collisionIcon.gameObject.SetActive(false);
                }
            }
        }

        bool finished = true;
        foreach (var ice in iceList)
        {
            if (!ice.haveChanged)
            {
                finished = false;
            }
        }
        // CanNext follows completion exactly, so it goes back to false while any ice piece is
        // unchanged.
        CanNext = finished;

        if (finished)
        {
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            sender.mIsFinish = true;
        }
        return false;
    }

    /// <summary>
    /// Waits 2 s. Then it moves the tray out, which advances curIndex, and at once moves the next
    /// tray in. After a further 0.3 s it hides tools 0 and 1, shows particles and reports the key.
    /// </summary>
    protected void OnGoBackIce(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            sender.SetFingerTipEnable(false);
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            Schedule.scheduleOnce(gameObject, (float _delay) =>
            {
                TrayMoveOut(sender);
                Schedule.scheduleOnce(gameObject, (float delay) =>
                {
                    toolsWorkList[0].SetActive(false);
                    toolsWorkList[1].SetActive(false);
                    Common.ShowParticles("Particles/P007/P007_Down", UI_Root, 3f, false).transform.localPosition = Vector3.zero;
                    curGame.CheckGameFinish(sender.key);
                }, 0.3f);
                // This runs after TrayMoveOut in the same callback, so curIndex already points at
                // the next step.
                TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
            }, 2f);
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }

    }

    protected void OnTouchBeginNeedle(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        sender.SetFloat(false);
    }

    protected void OnTouchEndNeedle(PFTrayContainer sender)
    {
    }

    protected void OnMovingNeedle(PFTrayContainer sender, Vector3 collision)
    {
        // The incoming collision argument is ignored; the icon's "Collision" child's world
        // position is used instead.
        collision = WJUtils.FindGameObjectByName(sender.mIcon.gameObject,"Collision").transform.position;

        // Needle points within 0.05 of the tip switch to "POO2_PR_India01". The result becomes
        // true once every object in needleList shows that texture.
        CanNext = IsTouchTexture(needleList, collision, "POO2_PR_India01", 0.05f);

        if (CanNext)
        {
            sender.mIsFinish = true;
            sender.mIcon.GetComponent<DragObject>().SetPressFalse();
        }

    }

    /// <summary>
    /// Reports finish, then moves out and in. TrayMoveOut's increment happens before TrayMoveIn
    /// reads selectedTrayIndexLis[curIndex].
    /// </summary>
    protected void OnGoBackNeedle(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            sender.SetFingerTipEnable(false);
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            curGame.CheckGameFinish(sender.key);
            TrayMoveOut(sender);
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }
    }

    protected void OnTouchBeginPimpleoil(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        sender.SetFloat(false);
    }

    protected void OnTouchEndPimpleoil(PFTrayContainer sender)
    {
        // Removes the particle that OnMovingPimpleoil spawned on the icon, so the effect ends when
        // the finger lifts.
        GameObject findObj =  WJUtils.FindGameObjectByName(sender.mIcon.gameObject, "P002_Pimpleoil(Clone)");
        if (findObj != null)
        {
            Destroy(findObj);
        }
    }

    protected void OnMovingPimpleoil(PFTrayContainer sender, Vector3 collision)
    {
        // The particle is spawned only if none exists yet, so one effect is attached per drag
        // instead of one per move event.
        if (WJUtils.FindGameObjectByNameInAllChildren(sender.mIcon.gameObject, "P002_Pimpleoil(Clone)") == null)
        {
            ParticleSystem p = Common.ShowParticles("Particles/P002/P002_Pimpleoil", sender.mIcon.gameObject, -1f, false);
        }
        collision = WJUtils.FindGameObjectByName(sender.mIcon.gameObject, "Collision").transform.position;
        // Reuses needleList with the "Clean" texture and a wider 0.15 radius, so this step clears
        // the same points that the needle step marked.
        CanNext = IsTouchTexture(needleList, collision, "Clean", 0.15f);
        if (CanNext)
        {
            sender.mIsFinish = true;
            sender.mIcon.GetComponent<DragObject>().SetPressFalse();
        }
    }

    protected void OnGoBackPimpleoil(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            sender.SetFingerTipEnable(false);
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            curGame.CheckGameFinish(sender.key);
            TrayMoveOut(sender);
            // Hides the needle and pimple tool groups now that both steps of this pair are done.
            toolsWorkList[2].SetActive(false);
            toolsWorkList[3].SetActive(false);
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }
    }

    /// <summary>
    /// On the first touch, adds a "cloneIcon" sprite under mBgRoot copying the icon's atlas,
    /// sprite, size and position, which leaves a copy in place on the tray background while the
    /// icon is dragged. Later touches find the copy and skip this.
    /// </summary>
    protected void OnTouchBeginStone(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);

        UISprite cloneIcon = WJUtils.FindComponent<UISprite>(sender.mBgRoot,"cloneIcon");
        if (cloneIcon == null)
        {
            cloneIcon = NGUITools.AddChild<UISprite>(sender.mBgRoot);
            cloneIcon.name = "cloneIcon";
            cloneIcon.atlas = sender.mIcon.atlas;
            cloneIcon.spriteName = sender.mIcon.spriteName;
            cloneIcon.SetDimensions((int)sender.mIcon.localSize.x, (int)sender.mIcon.localSize.y);
            cloneIcon.transform.position = sender.mIcon.transform.position;
        }
        
        sender.SetFloat(false);
    }

    protected void OnTouchEndStone(PFTrayContainer sender)
    {
    }

    protected void OnMovingStone(PFTrayContainer sender, Vector3 delta)
    {
    }
    /// <summary>
    /// Running count of stone textures changed across every move end; the stone step finishes when
    /// it reaches 6.
    /// </summary>
    int changedStone = 0;
    /// <summary>
    /// Converts the drop point to screen space and back into a UI-camera ray, then checks every
    /// collider hit. Each collider whose name starts with "stone" and whose texture is not "Clean"
    /// is changed and counted. If one ray passes through two such stones, changedStone rises by 2.
    /// </summary>
    protected bool OnMoveEndStone(PFTrayContainer sender, Vector3 collisionPos)
    {
        Vector3 screenPos = Vector3.zero;

        screenPos = UICamera.mainCamera.WorldToScreenPoint(collisionPos);
        Ray ray = UICamera.mainCamera.ScreenPointToRay(screenPos);
        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name.StartsWith("stone"))
            {
                if (hits[i].collider.GetComponent<UITexture>().mainTexture.name != "Clean")
                {
                    StoneInformation curSta = hits[i].collider.GetComponent<StoneInformation>();
                    Common.PlaySoundEffect("P002:005");
                    curSta.ChangeTexture();
                    Common.ShowParticles("Particles/P002/P002_DraftingH", curSta.gameObject);
                    UISprite collisionIcon = WJUtils.FindComponent<UISprite>(sender.mIcon.gameObject, "collisionIcon");
                    collisionIcon.gameObject.SetActive(false);
                    changedStone += 1;
                }
            }
        }

        if (changedStone >= 6)
        {
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            CanNext = true;
            sender.mIsFinish = true;
        }
        return false;
    }

    protected void OnGoBackStone(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            sender.SetFingerTipEnable(false);
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            curGame.CheckGameFinish(sender.key);
            // Starts the staggered fly-away of all stones before the tray leaves.
            FlyStone();
            TrayMoveOut(sender);
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }
    }

    /// <summary>
    /// Attar, like oil, uses BrushJump instead of SetFloat; BrushJump(false) stops the hint
    /// animation while the icon is held.
    /// </summary>
    protected void OnTouchBeginAttar(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        sender.BrushJump(false);

    }

    protected void OnTouchEndAttar(PFTrayContainer sender)
    {
        // Restarts the hint jump on release unless the step already finished.
        if (!sender.mIsFinish)
        {
           sender.BrushJump();
        }
    }

    /// <summary>
    /// A main-camera ray from the icon's "Collision" child that hits a "Player" collider shows tool
    /// 5, enables its collider and tweens attar01's alpha to 1 over 0.3 s. The sound and the
    /// particle only start when that sound is not already playing.
    /// </summary>
    protected void OnMovingAttar(PFTrayContainer sender, Vector3 delta)
    {

        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.mIcon.gameObject,"Collision").transform.position));
        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.tag == "Player")
            {
                GameObject curGO = toolsWorkList[5];
                curGO.SetActive(true);
                curGO.GetComponent<BoxCollider>().enabled = true;
                DOTween.To(() =>
                {
                    return attar01.alpha;
                },
                (float al) =>
                {
                    attar01.alpha = al;
                },
                1f,
                0.3f);
                CanNext = true;
                if (!Common.IsPlaySoundEffect("P002:006"))
                {
                    Common.PlaySoundEffect("P002:006");
                    Common.ShowParticles("Particles/P002/P002_Right", curGO.transform.GetChild(0).gameObject);
                }
                sender.mIcon.GetComponent<DragObject>().SetPressFalse();
                sender.mIsFinish = true;
            }
        }
    }

    protected void OnGoBackAttar(PFTrayContainer sender)
    {
        // Completion here is judged by attar01's alpha having left zero, the tween having started,
        // not by mIsFinish, which is reset to false. The next tray comes in from the DragObject
        // attar handlers once the fade finishes.
        if (attar01.alpha != 0)
        {
            sender.SetFingerTipEnable(false);

            //goback
            TrayMoveOut(sender);
            sender.mIsFinish = false;
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;

            //刚才从屏幕消失的收集物涂料，手指回到屏幕还能控制
            mFingerToolsWork.Enable = true;
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }
    }

    protected void OnTouchBeginOil(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        // Makes sure the oil canvas tool (index 6) is visible before drawing starts.
        if (!toolsWorkList[6].activeSelf)
        {
            toolsWorkList[6].SetActive(true);
        }
        if (oilIsSave)
        {
            Debug.Log("##");
            oilCanvas.CanvasMaterial.SetTexture("_MainTex", oilTexture);
        }

        // ClearDrawRender runs on every touch begin, after any saved texture has been restored.
        oilCanvas.ClearDrawRender();

        sender.BrushJump(false);

    }

    protected void OnTouchEndOil(PFTrayContainer sender)
    {
        oilIsSave = true;
        // The canvas result is saved on every release, so the next touch begin can restore it.
        oilCanvas.SaveResultToTexture(ref oilTexture);
        if (!sender.mIsFinish)
        {
            sender.BrushJump();
        }
    }

    protected void OnMovingOil(PFTrayContainer sender, Vector3 delta)
    {
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.mIcon.gameObject,"Collision").transform.position));
        // Paints along a UI-camera ray through the icon's "Collision" child with brush size (1.2,
        // 4). The sound plays while DrawPoint reports movement and the sound is idle.
        bool isMove = oilCanvas.DrawPoint(ray, Color.red, new Vector2(1.2f, 4));
        if (isMove & !Common.IsPlaySoundEffect("P002:003"))
        {
            Common.PlaySoundEffect("P002:003");
        }
        // IsFinishDraw(0.7) ends the step; the mIsFinish check makes the press release happen only
        // once.
        if (oilCanvas.IsFinishDraw(0.7f) & !sender.mIsFinish)
        {
            sender.mIsFinish = true;
            sender.mIcon.GetComponent<DragObject>().SetPressFalse();
        }
    }

    protected void OnGoBackOil(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            sender.mIcon.GetComponent<BoxCollider>().enabled = false;
            // Resets the shared canvas to "oil002" with "Clean" as its target and clears it. The
            // clean tray (index 7) comes right after oil in each selected pair and draws on this
            // same canvas.
            oilCanvas.CanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>(spaTexturePath + "oil002"));
            oilCanvas.SetTargetTexture("Entities/Character/Texture/Clean");
            oilCanvas.Clear();
            TrayMoveOut(sender);
            // The finish report and the next tray's move-in are delayed 0.5 s behind the move-out.
            Schedule.scheduleOnce(gameObject, (float delay) =>
            {
                curGame.CheckGameFinish("oilDrag");
                TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
            }, 0.5f);
            sender.SetFingerTipEnable(false);
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }
    }

    protected void OnTouchBeginClean(PFTrayContainer sender)
    {

        sender.SetFingerTipEnable(false);
        sender.SetFloat(false);
    }

    protected void OnTouchEndClean(PFTrayContainer sender)
    {
        GameObject findObj = WJUtils.FindGameObjectByNameInAllChildren(sender.mIcon.gameObject,"P002_Clean(Clone)");
        if (findObj != null)
        {
            // The particle is stopped, not destroyed, so OnMovingClean can Play the same instance
            // on the next stroke.
            findObj.GetComponent<ParticleSystem>().Stop();
        }
    }

    protected void OnMovingClean(PFTrayContainer sender, Vector3 delta)
    {
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.mIcon.gameObject,"Collision").transform.position));
        // Draws on the same oilCanvas as the oil tray and finishes on the same IsFinishDraw(0.7)
        // test.
        bool isMove = oilCanvas.DrawPoint(ray, Color.red, new Vector2(1.2f, 4));
        if (isMove)
        {
            if (!Common.IsPlaySoundEffect("P003:002"))
            {
                Common.PlaySoundEffect("P003:002");
            }
            GameObject findObj = WJUtils.FindGameObjectByNameInAllChildren(sender.mIcon.gameObject, "P002_Clean(Clone)");
            if (findObj == null)
            {
                Common.ShowParticles("Particles/P002/P002_Clean", sender.mIcon.gameObject, -1f, false);
            }
            else
            {
                findObj.GetComponent<ParticleSystem>().Play();
            }
        }
        if (oilCanvas.IsFinishDraw(0.7f) & !sender.mIsFinish)
        {
            sender.mIsFinish = true;
            sender.mIcon.GetComponent<DragObject>().SetPressFalse();
        }
    }

    protected void OnGoBackClean(PFTrayContainer sender)
    {
            if (sender.mIsFinish)
            {
                sender.SetFingerTipEnable(false);
                sender.mIcon.GetComponent<BoxCollider>().enabled = false;
                curGame.CheckGameFinish(sender.key);
                // The shared canvas tool is hidden only after the clean step, since both the oil
                // and clean steps use it.
                toolsWorkList[6].gameObject.SetActive(false);
                TrayMoveOut(sender);
                TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
            }
            else
            {
                sender.SetFingerTipEnable(true);
            }
    }

    protected void OnTouchBeginMilk(PFTrayContainer sender)
    {
        sender.SetFingerTipEnable(false);
        sender.SetFloat(false);
    }

    protected void OnTouchEndMilk(PFTrayContainer sender)
    {
    }

    /// <summary>
    /// A "Player" hit starts the milk sequence only while milk01 is fully transparent (alpha below
    /// 0.001) and canMilk is still true.
    /// </summary>
    protected void OnMovingMilk(PFTrayContainer sender, Vector3 delta)
    {
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.mIcon.gameObject,"Collision").transform.position));
        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.tag == "Player" & milk01.alpha < 0.001f && canMilk)
            {
                canMilk = false;
                Common.PlaySoundEffect("P002:006");
                // Tilts the icon 45 degrees over 0.5 s. When that ends, it fades milk01 in over
                // 0.3 s, marks the tray finished and enables the collider on milk01's parent, the
                // milk tool, so its DragObject handlers can take over.
                sender.mIcon.transform.DOLocalRotate(new Vector3(0, 0, 45), 0.5f, RotateMode.Fast).OnComplete(() =>
                {
                    DOTween.To(() =>
                    {
                        return milk01.alpha;
                    },
                    (float al) =>
                    {
                        milk01.alpha = al;
                    },
                    1f,
                    0.3f);
                    sender.mIsFinish = true;
                    sender.mIcon.GetComponent<DragObject>().SetPressFalse();
                    milk01.transform.parent.GetComponent<BoxCollider>().enabled = true;
                });
            }
        }
    }

    /// <summary>
    /// Moves the finished tray out and re-enables the finger tool for the milk DragObject rub; the
    /// milk step's report comes from those handlers.
    /// </summary>
    protected void OnGoBackMilk(PFTrayContainer sender)
    {
        if (sender.mIsFinish)
        {
            TrayMoveOut(sender);
            sender.SetFingerTipEnable(false);
            mFingerToolsWork.Enable = true;
        }
        else
        {
            sender.SetFingerTipEnable(true);
        }
    }
    #endregion PFTrayContainer Event

    #region Tools Function
    /// <summary>
    /// 检测是否划到了相应位置并且是否改变了材质
    /// </summary>
    /// <param name="list"></param>
    /// <param name="touchPosition"></param>
    /// <param name="textureName"></param>
    protected bool IsTouchTexture(List<GameObject> list, Vector3 touchPosition, string textureName, float diatance = 0.1f)
    {
        foreach (var g in list)
        {
            if (Vector3.Distance(g.transform.position, touchPosition) < diatance)
            {
                if (g.GetComponent<UITexture>().mainTexture.name != textureName)
                {
                    if (textureName != "Clean")
                    {
                        Common.PlaySoundEffect("P002:004");
                        Common.ShowParticles("Particles/P002/P002_Needle", g.gameObject, 5f, false);
                    }
                    else
                    {
                        Common.PlaySoundEffect("P002:002");
                        Common.ShowParticles("Particles/P002/P002_Right", g.gameObject, 5f, true);
                    }
                }
                g.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>(spaTexturePath + textureName);
                g.GetComponent<UITexture>().MakePixelPerfect();
            }
        }

        bool changed = true;
        foreach (var g in list)
        {
            if (g.GetComponent<UITexture>().mainTexture.name != textureName)
            {
                changed = false;
            }
        }
        return changed;
    }

    /// <summary>
    /// 切换到下一个
    /// </summary>
    public void ChangeState(float delay = 0f)
    {
        if (curIndex != 0)
        {
            mTrayContainer[selectedTrayIndexLis[curIndex]].MoveOut(() =>
            {
                mTrayContainer[selectedTrayIndexLis[curIndex]].MoveIn(null, 1.2f);
            }, delay);
        }
        else
        {
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[0]]);
        }
    }

    /// <summary>
    /// Shows the tool group whose toolsWorkList index equals the current tray's index, for trays 1,
    /// 2, 4, 5, 6 and 8. The needle group (2) appears after 0.8 s. Trays 5 and 6 also start their
    /// hint jump.
    /// </summary>
    protected void OnStateEnter()
    {
        //激活对应的试图道具组
        if (selectedTrayIndexLis[curIndex] == 1 | selectedTrayIndexLis[curIndex] == 2 |
           selectedTrayIndexLis[curIndex] == 4 | selectedTrayIndexLis[curIndex] == 5 |
            selectedTrayIndexLis[curIndex] == 6 | selectedTrayIndexLis[curIndex] == 8)
        {
            if (selectedTrayIndexLis[curIndex] == 2)
            {
                Schedule.scheduleOnce(gameObject, (float delay) =>
                {
                    // selectedTrayIndexLis[curIndex] is read when the 0.8 s callback fires, not
                    // when it is scheduled.
                    toolsWorkList[selectedTrayIndexLis[curIndex]].SetActive(true);
                }, 0.8f);
            }
            else
            {
                toolsWorkList[selectedTrayIndexLis[curIndex]].SetActive(true);
            }
        }
        else if (selectedTrayIndexLis[curIndex] == 5)
        {
            toolsWorkList[4].gameObject.SetActive(false);
        }

        if (selectedTrayIndexLis[curIndex] == 5 | selectedTrayIndexLis[curIndex] == 6)
        {
            mTrayContainer[selectedTrayIndexLis[curIndex]].BrushJump();
        }
    }

    #region 对GameObject的操作
    /// <summary>
    /// 托盘再次移入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delay"></param>
    protected void TrayMoveIn(PFTrayContainer sender, float delay = 1.5f)
    {
        // Records the active tray, then calls OnStateEnter. OnStateEnter reads curIndex, so
        // callers must already have curIndex pointing at sender's position.
        curTrayContainer = sender;
        sender.MoveIn(null, delay);
        OnStateEnter();
        Debug.Log("TrayMoveIn: " + sender.key);
    }

    /// <summary>
    /// 托盘移出
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delay"></param>
    protected void TrayMoveOut(PFTrayContainer sender, float delay = 0f)
    {
        Debug.Log("TrayMoveOut: " + sender.key);
        // While canOut is false the whole call is skipped, including the curIndex increment.
        if (canOut)
        {
            sender.MoveOut(() =>
            {
            }, delay);
            curIndex++;
            Debug.Log("curIndex: " + curIndex);
            canOut = false;
            // Cancelling first keeps only one pending reset, so the one-second lockout always
            // counts from the latest move-out.
            CancelInvoke("OnChangeToCanOut");
            Invoke("OnChangeToCanOut", 1f);

        }
    }
    protected void OnChangeToCanOut()
    {
        canOut = true;
    }
    #endregion


    #endregion Tools Function

    #region ToolsWork 用法, 进行隔离,防止相互有干扰或修改帧
    #region Logical区
    /// <summary>
    /// 初始化工具托盘
    /// </summary>
    protected void InitToolsWork()
    {
        //获取父容器和对应的组件
        mToolsWork = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ToolsWork");
        // The finger QTE tool is looked up by the child name "finger" inside ToolsWork.
        mFingerToolsWork = WJUtils.FindComponent<FingerToolsWork>(mToolsWork, "finger");

        //获取各个工具托盘
        for (int i = 0; i < mToolsWork.transform.childCount; i++)
        {
            GameObject go = mToolsWork.transform.GetChild(i).gameObject;
            mToolsWorkDic.Add(go.name, go);
            toolsWorkList.Add(go);

            //获取所需组件和绑定其方法
            if (i == 0 && go.GetComponent<DragObject>())
            {
                DragObject tmp = go.GetComponent<DragObject>();
                tmp.OnTouchBegin += OnTouchBeginTowel;
                tmp.OnMoving += OnMovingTowel;
                tmp.OnTouchEnd += OnTouchEndTowel;
                tmp.OnGoBack += OnGoBackTowel;
            }
            else if (i == 1)
            {
                foreach (Transform child in go.transform)
                {
                    iceList.Add(child.GetComponent<IceInformation>());
                }
            }
            else if (i == 2)
            {
                foreach (Transform child in go.transform)
                {
                    needleList.Add(child.gameObject);
                }
            }
            else if (i == 4)
            {
                foreach (Transform child in go.transform)
                {
                    stoneList.Add(child.GetComponent<StoneInformation>());
                }
            }
            else if (i == 5)
            {
                go.GetComponent<DragObject>().OnMoving += OnMovingAttar;
                go.GetComponent<DragObject>().OnMoveEnd += OnMoveEndAttar;
                attar01 = go.transform.GetChild(0).GetComponent<UISprite>();
                attar02 = go.transform.GetChild(1).GetComponent<UITexture>();
                attar03 = go.transform.GetChild(2).GetComponent<UITexture>();
            }
            else if (i == 6)
            {
                oilCanvas = go.GetComponentInChildren<XMCanvas>();
                oilCanvas.SetDefaultCanvasMaterial();
            }
            else if (i == 8)
            {
                go.GetComponent<DragObject>().OnMoving += OnMovingMilk;
                go.GetComponent<DragObject>().OnMoveEnd += OnMoveEndMilk;
                milk01 = go.transform.GetChild(0).GetComponent<UITexture>();
                milk02 = go.transform.GetChild(1).GetComponent<UITexture>();
                milk03 = go.transform.GetChild(2).GetComponent<UITexture>();
            }
        }

        // oilTexture is created at the main texture's width and height so later saves into it use
        // those dimensions.
        Texture mainTex = oilCanvas.CanvasMaterial.GetTexture("_MainTex");
        oilTexture = new Texture2D(mainTex.width, mainTex.height);
    }

    /// <summary>
    /// 获取需要进行的步骤并进行赋值
    /// </summary>
    protected void SelectedTrayContainer()
    {
        List<int> tmp = new List<int>();
        for (int i = 0; i < curGame.chooseList.Count - 1; i++)
        {
            // This local curIndex shadows the field and does not touch the step position.
            int curIndex = 2 * (curGame.chooseList[i] - 1);
            tmp.Add(curIndex);
            tmp.Add(curIndex + 1);
        }
        tmp.Add(8);

        selectedTrayIndexLis = tmp;
        Debug.Log(">>>>>: " + selectedTrayIndexLis[0]);
    }
    #endregion Logical区

    #region ToolsWork Tools's Operation Event

    protected bool OnTouchBeginTowel(DragObject sender)
    {
        // Disables the finger tool while the towel is held and records the start touch in screen
        // pixels.
        mFingerToolsWork.Enable = false;
        towelStartPoint = UICamera.currentTouch.pos;
        return false;
    }

    /// <summary>
    /// Compares the current touch with the start touch. Past 60 px on either axis, the first stage
    /// swaps in "towel002" at 268x233 and sets IsTowelFirst 0.5 s later. While still past 60 px
    /// after that, the second stage swaps in "towel003" at 297x347. Example: dragging 80 px right
    /// gives towel002, and holding past 60 px for half a second gives towel003.
    /// </summary>
    protected bool OnMovingTowel(DragObject sender, Vector2 delta)
    {
        towelEndPoint = UICamera.currentTouch.pos;

        if ((Mathf.Abs(towelEndPoint.y - towelStartPoint.y) > 60 | Mathf.Abs(towelEndPoint.x - towelStartPoint.x) > 60) & !IsTowelFirst)
        {
            if (!towelPlay01)
            {
                towelPlay01 = true;
                Common.PlaySoundEffect("P002:007_1");
            }
            Texture curTowelTexture = Resources.Load<Texture>(spaTexturePath + "towel002");
            sender.GetComponent<UITexture>().mainTexture = curTowelTexture;
            sender.GetComponent<UITexture>().SetDimensions(268, 233);
            Schedule.scheduleOnce(gameObject, (float delay) =>
            {
                IsTowelFirst = true;
            }, 0.5f);
        }
        else if ((Mathf.Abs(towelEndPoint.y - towelStartPoint.y) > 60 | Mathf.Abs(towelEndPoint.x - towelStartPoint.x) > 60) & IsTowelFirst)
        {
            if (!towelPlay02)
            {
                towelPlay02 = true;
                Common.PlaySoundEffect("P002:008");
            }
            Texture curTowelTexture = Resources.Load<Texture>(spaTexturePath + "towel003");
            sender.GetComponent<UITexture>().mainTexture = curTowelTexture;
            sender.GetComponent<UITexture>().SetDimensions(297, 347);
        }

        // The towel is pinned to local (-73, -120), so it changes texture in place instead of
        // following the finger.
        sender.transform.localPosition = new Vector3(-73, -120f, 0f);
        return false;
    }

    protected bool OnTouchEndTowel(DragObject sender)
    {
        sender.transform.localPosition = new Vector3(-73, -120f, 0f);
        return false;
    }

    protected bool OnGoBackTowel(DragObject sender)
    {
        // The step is done only when the texture name is "towel003", the final stage set in
        // OnMovingTowel.
        string curName = sender.GetComponent<UITexture>().mainTexture.name;
        if (curName == "towel003")
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            mToolsWorkDic["SpaTool02"].SetActive(true);
            CanNext = false;
            curGame.CheckGameFinish("TowelDrag");
            mFingerToolsWork.Enable = false;
            // Moves the next tray in with MoveIn directly, so OnStateEnter does not run and
            // curTrayContainer is not updated. curIndex was already advanced by the tray's
            // OnGoBackTowel.
            mTrayContainer[selectedTrayIndexLis[curIndex]].MoveIn(null, 1.2f);
            sender.transform.localPosition = new Vector3(-73, -120f, 0f);
        }
        else
        {
            mFingerToolsWork.Enable = true;
        }

        return false;
    }

    /// <summary>
    /// Stone i starts after 0.2·i s, removes its sparkle particle, slides to local x 700 over 0.8
    /// s, then is hidden. With six stones the last starts at 1.0 s and ends at 1.8 s. go is
    /// declared inside the loop, so each closure keeps its own stone.
    /// </summary>
    protected void FlyStone()
    {
        for (int i = 0; i < stoneList.Count; i++)
        {
            var go = stoneList[i].gameObject;
            Schedule.scheduleOnce(gameObject, (float delay) =>
            {
                GameObject sparkle = WJUtils.FindGameObjectByName(go, "P002_DraftingH(Clone)");
                if (sparkle != null)
                {
                    Destroy(sparkle);
                }
                go.transform.DOLocalMoveX(700, 0.8f, false).OnComplete(() =>
                {
                    go.SetActive(false);
                });
            }, 0.2f * i);
        }
    }

    /// <summary>
    /// 魔法水从黑白变成原色
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnMovingAttar(DragObject sender, Vector2 delta)
    {
        mFingerToolsWork.Enable = false;
        if (!Common.IsPlaySoundEffect("P002:003"))
        {
            Common.PlaySoundEffect("P002:003");
        }
        // Each move event adds 0.01 to mAlpha, which the attar, oil and milk handlers share. From
        // 0 to 1 attar01 fades out as attar02 fades in; from 1 to 2 attar01 is hidden as attar02
        // fades out and attar03 fades in; from 2 to 3 attar02 is hidden and attar03 fades out.
        // Example: at mAlpha 1.5 attar02 and attar03 are both 0.5.
        mAlpha += 0.01f;

        if (mAlpha <= 1f)
        {
            attar01.alpha = 1f - mAlpha;
            attar02.alpha = mAlpha;
        }
        else if (mAlpha > 1f & mAlpha <= 2f)
        {
            attar01.gameObject.SetActive(false);
            attar02.alpha = 2f - mAlpha;
            attar03.alpha = mAlpha - 1f;
        }
        else if (mAlpha > 2f & mAlpha <= 3f)
        {
            attar02.gameObject.SetActive(false);
            attar03.alpha = 3f - mAlpha;
        }

        // Completion needs both earlier layers hidden and attar03 nearly transparent, roughly 300
        // move events from 0. mAlpha is reset so the next fading step starts fresh.
        if (!attar01.gameObject.activeSelf & !attar02.gameObject.activeSelf & attar03.alpha < 0.01)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            sender.SetPressFalse();
            mToolsWorkDic["SpaTool06"].SetActive(false);
            mAlpha = 0;
            curGame.CheckGameFinish("attarDrag");
            // curIndex was already advanced by the tray's OnGoBackAttar move-out, so this brings
            // in the following step.
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
            mFingerToolsWork.Enable = false;
        }

        return false;
    }

    /// <summary>
    /// On release, it finishes under the same test as OnMovingAttar; otherwise it re-enables the
    /// finger tool so the player can continue rubbing.
    /// </summary>
    protected bool OnMoveEndAttar(DragObject sender)
    {
        if (!attar01.gameObject.activeSelf & !attar02.gameObject.activeSelf & attar03.alpha < 0.01)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            mToolsWorkDic["SpaTool06"].SetActive(false);
            mAlpha = 0;
            curGame.CheckGameFinish("attarDrag");
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
            mFingerToolsWork.Enable = false;
        }
        else
        {
            mFingerToolsWork.Enable = true;
        }
        return false;
    }

    /// <summary>
    /// 营养精华液
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    protected bool OnMovingOil(DragObject sender, Vector2 delta)
    {
        mFingerToolsWork.Enable = false;
        if (!Common.IsPlaySoundEffect("P002:003"))
        {
            Common.PlaySoundEffect("P002:003");
        }
        // Same phased cross-fade as attar, but only two phases: oil01 to oil02, then oil02 to
        // oil03.
        mAlpha += 0.01f;

        if (mAlpha <= 1f)
        {
            oil01.alpha = 1f - mAlpha;
            oil02.alpha = mAlpha;
        }
        else if (mAlpha > 1f & mAlpha <= 2f)
        {
            oil01.gameObject.SetActive(false);
            oil02.alpha = 2f - mAlpha;
            oil03.alpha = mAlpha - 1f;
        }

        return false;
    }

    protected bool OnMoveEndOil(DragObject sender)
    {
        // Finishes when oil01 and oil02 are nearly invisible and oil03 is above 0.9, which at 0.01
        // per move means mAlpha above 1.9.
        if (oil01.alpha < 0.01 & oil02.alpha < 0.01 & oil03.alpha > 0.9)
        {
            oil02.gameObject.SetActive(false);
            sender.GetComponent<BoxCollider>().enabled = false;
            mAlpha = 0;
            mFingerToolsWork.Enable = false;
            curGame.CheckGameFinish("oilDrag");
            TrayMoveIn(mTrayContainer[selectedTrayIndexLis[curIndex]]);
        }
        else
        {
            mFingerToolsWork.Enable = true;
        }
        return false;
    }

    protected bool OnMovingMilk(DragObject sender, Vector2 delta)
    {
        // Finds or creates the "P002_Finger(Clone)" particle under UI Root and places it at the
        // touch position converted to world space through the UI camera.
        ParticleSystem handParticle = WJUtils.FindComponent<ParticleSystem>(UI_Root, "P002_Finger(Clone)");
        if (handParticle == null)
        {
            handParticle = Common.ShowParticles("Particles/P002/P002_Finger", UI_Root, -1f, false);
        }

        Vector3 touchPos = UICamera.currentTouch.pos;
        handParticle.transform.position = UICamera.mainCamera.ScreenToWorldPoint(touchPos);
        mFingerToolsWork.Enable = false;
        if (!Common.IsPlaySoundEffect("P002:003"))
        {
            Common.PlaySoundEffect("P002:003");
        }
        mAlpha += 0.01f;

        // Three-phase cross-fade as in OnMovingAttar, across milk01, milk02 and milk03.
        if (mAlpha <= 1f)
        {
            milk01.alpha = 1f - mAlpha;
            milk02.alpha = mAlpha;
        }
        else if (mAlpha > 1f & mAlpha <= 2f)
        {
            milk01.gameObject.SetActive(false);
            milk02.alpha = 2f - mAlpha;
            milk03.alpha = mAlpha - 1f;
        }
        else if (mAlpha > 2f & mAlpha <= 3f)
        {
            milk02.gameObject.SetActive(false);
            milk03.alpha = 3f - mAlpha;
        }

        // Ends once milk03's alpha, 3 minus mAlpha, drops below milkAlpha. With milkAlpha 0.4 that
        // needs mAlpha above 2.6, about 260 move events from 0; with 0.2 it needs mAlpha above
        // 2.8.
        if (!milk01.gameObject.activeSelf & !milk02.gameObject.activeSelf & milk03.alpha < milkAlpha)
        {
            milk01.transform.parent.GetComponent<BoxCollider>().enabled = false;
            sender.SetPressFalse();
            mFingerToolsWork.Enable = false;
            sender.GetComponent<BoxCollider>().enabled = false;
            curGame.CheckGameFinish("milkDrag");
            Destroy(handParticle.gameObject);
        }
        return false;
    }

    /// <summary>
    /// On release it always removes the finger particle, then either completes the milk step or
    /// hands control back to the finger tool.
    /// </summary>
    protected bool OnMoveEndMilk(DragObject sender)
    {
        ParticleSystem handParticle = WJUtils.FindComponent<ParticleSystem>(UI_Root, "P002_Finger(Clone)");
        if (handParticle != null)
        {
            Destroy(handParticle.gameObject);
        }

        if (!milk01.gameObject.activeSelf & !milk02.gameObject.activeSelf & milk03.alpha < milkAlpha)
        {
            Debug.Log("MilkEnd");
            milk01.transform.parent.GetComponent<BoxCollider>().enabled = false;
            mFingerToolsWork.Enable = false;
            sender.GetComponent<BoxCollider>().enabled = false;
            curGame.CheckGameFinish("milkDrag");

        }
        else
        {
            mFingerToolsWork.Enable = true;
        }
        return false;
    }
    #endregion ToolsWork Tools's Operation Event

    #endregion ToolsWork 用法
    /// <summary>
    /// Static, so it is shared by every instance and readable without a reference. Tray handlers
    /// set it when a goal is met, the ice handler recomputes it on each move end, and the towel
    /// DragObject clears it.
    /// </summary>
    public static bool CanNext = false;
}
