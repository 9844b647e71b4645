/*
 * Runs the main hub scene: a 3D carousel of mini-game slots, the top buttons, the scene locks, a
 * first-run guided tour with a talking character, and the flight of reward hearts into the star
 * bar. SuperAwake gathers the UI references and the lock state. SuperStart then runs either the
 * normal carousel intro (InitScroll3D then Scroll) or the guide (BeginGuide), and OnLoaded reopens
 * any window that persisted flags ask for. GameProgressData.FirstTime, SceneIndex and the pending
 * reward hearts decide which path runs. Touch is switched off on load and turned back on inside
 * tween, schedule or animation callbacks. Carousel slot numbers, not scene numbers, index
 * scroll.objs and spineTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Hub page built on PMiniGame; every scene change it starts goes through GotoScene with
/// "LoadingScene".
/// </summary>
public class P000Scenes : PMiniGame {

    protected UIButton testBtn;

    /// <summary>
    /// 点心便笺和活动树洞按钮
    /// </summary>
    [HideInInspector]
    public MainButton mMainButton;

    /// <summary>
    /// 3d栏滚动对象
    /// </summary>
	public ScrollView3D scroll;

    /// <summary>
    /// 创建星星粒子动画
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// 收集星星条
    /// </summary>
    protected StarBar mStarBar;

    /// <summary>
    /// 星星创建的位置
    /// </summary>
    protected GameObject starBarPos;

    /// <summary>
    /// 判断是否在点击屏幕提示
    /// </summary>
    protected float tip;

    /// <summary>
    /// 场景疑问粒子创建
    /// </summary>
    protected P000Role mRole;

    /// <summary>
    /// 界面显示信息按钮
    /// </summary>
    protected UIButton[] buttonArr;

    /// <summary>
    /// 设置底图场景
    /// </summary>
    protected GameObject Art_Root;

    /// <summary>
    /// 设置界面场景
    /// </summary>
    protected GameObject UI_Root;

    /// <summary>
    /// 栗子台词对话UI控件
    /// </summary>
    protected SpeakWindow speakWindow;

    //lock---------
    protected GameObject lock02, lock08, lock07;

    /// <summary>
    /// 粒子解锁播放顺序
    /// </summary>
    protected int talkSound;

    /// <summary>
    /// 栗子对话语音第几个
    /// </summary>
    private int talkIndex;

    /// <summary>
    /// Set by the first DelayGotoScene call so that only one scene change is scheduled. Nothing in
    /// this class clears it, so later carousel taps only replay the click animation.
    /// </summary>
    private bool click;

    /// <summary>
    /// Set after reward hearts finish flying during the first run. It tells InitGuide to skip the
    /// intro slide once, and InitGuide clears it.
    /// </summary>
    protected bool isFlyHeart;

    /// <summary>
    /// Toggle for the debug container in OnClickTest; while true, the next Test tap shows the
    /// container and wires its buttons.
    /// </summary>
    public bool isGUI = true;

    /// <summary>
    /// 设置玩家进入游戏第一次玩的状态
    /// </summary>
    protected GameObject guide,guide_;
    /// <summary>
    /// Finger of the main guide; its touch end goes to OnTouchEndGuideFinger, as does the finger
    /// under guide_.
    /// </summary>
    protected NGUIEventDelegate guideFinger;
    /// <summary>
    /// Delay in seconds between a slot tap and the scene change, indexed by carousel slot 0 to 8
    /// (not by scene number). For example, slot 0 waits 3.567 s before P002 loads.
    /// </summary>
    protected float[] spineTime = { 3.567f, 0.967f, 1.033f, 2.167f, 1.033f, 1.000f, 1.033f, 0.967f, 1.167f };
    //我更多的游戏
    protected GameObject moreGamesLabel;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.Main;
    }

    /// <summary>
    /// Init must run before JudgeLock and BaseDatePlayParticle, because both search under Art_Root,
    /// which Init assigns. The phone coroutine started first waits one frame, so it sees the button
    /// layout InitStoreBtn has already set.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        ResetInitPhoneWindow();
        Init();
        JudgeLock();
        BaseDatePlayParticle();
        chooseNextNum = 0;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        Common.ShowMoreGameButton();
        // A returning player gets the carousel intro, and a first run hands control to the guide.
        // InitScroll3D is not called on the first run, so carousel slot taps are not wired to
        // ClickEvent during the guide.
        if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            InitScroll3D();
            // The age dialog shows at most once per AppraiseStart == 2 state: it is set to 1 right
            // after, so the next entry skips it.
            if (!Singleton<GameProgressData>.Instance.IsShowedAgeDialog() && GameProgressData.AppraiseStart == 2)
            {
                YourAge.ShowDialog(null);
                GameProgressData.AppraiseStart = 1;
            }
        }
        else
        {
            BeginGuide();
        }
        // Counts every entry into the main scene, whichever branch ran.
        GameProgressData.EnterMainScence++;
        InitPopuoMenu();
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();

        // Touch stays off until a scroll, the guide timeline or the heart animation re-enables it.
        SetSceneTouchEnable(false);
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            SetSceneTouchEnable(false);
        }

        // AppraiseStart -1 means notifications are not registered yet. Moving it to 0 makes
        // registration happen once, and only after the first run is over.
        if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene()
           && GameProgressData.AppraiseStart == -1)
        {
            WJUtils.RegisterNotification();
            Debug.Log("GGPPFF RegisterNotification");
            GameProgressData.AppraiseStart = 0;
        }

        // PlayVedioScene names a window to reopen on return. It is cleared before the window
        // opens, so the reopen happens on one entry only.
        if (GameProgressData.PlayVedioScene == "Play")
        {
            GameProgressData.PlayVedioScene = string.Empty;
            PhoneWindow.ShowPhoneWindow(this, null);
        }
        else if (GameProgressData.PlayVedioScene == "Rank")
        {
            GameProgressData.PlayVedioScene = string.Empty;
            RankWindow.ShowWindow(this, null);
        }
        // One-shot flag: the role info window opens and the flag is reset, so it won't reopen on
        // the next entry.
        if (GameDataPerson.fromMainToP022)
        {
            RoleInfo.ShowRoleInfo(this, null);
            GameDataPerson.fromMainToP022 = false;
        }
    }

    protected override void OnExit()
    {
        base.OnExit();
        // Undoes Common.ShowMoreGameButton from SuperStart when the page exits; SuperDestroy does
        // the same.
        WJUtils.HideMoreGameButton();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        WJUtils.HideMoreGameButton();
    }

    protected override void AutoInitLeftTopButton()
    {
        CreatePopupMenu();
    }

    /// <summary>
    /// 初始化场景主要UI
    /// </summary>
    protected void Init()
    {
        // Both roots are found by name, so every later lookup in this class depends on objects
        // named "Art" and "UI Root" existing.
        Art_Root = GameObject.Find("Art");
        UI_Root = GameObject.Find("UI Root");
        testBtn = WJUtils.FindComponent<UIButton>(UI_Root, "Test");
        testBtn.onClick.Add(new EventDelegate(this, "OnClickTest"));
        mMainButton = WJUtils.FindComponent<MainButton>(UI_Root, "mainBtn");
        mMainButton.UpdateInfo();
        mStarBar = WJUtils.FindComponent<StarBar>(UI_Root, "StarBar");
        starBarPos = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "starPos");
        GameObject btnTrans = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "mainBtn");
        // Every UIButton under mainBtn, nested ones included; CleanScreneTopButtonClickIcon and
        // ClickButton iterate this array, so it must be set before either runs.
        buttonArr = btnTrans.GetComponentsInChildren<UIButton>();
        CleanScreneTopButtonClickIcon();
        //创建场景界面按钮点击后粒子
        mRole = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Quee").AddComponent<P000Role>();
        speakWindow = WJUtils.FindComponent<SpeakWindow>(UI_Root, "SpeakWindow");
        speakWindow.gameObject.SetActive(true);
        //初始化是否点心便签
        InitStoreBtn();
    }

    /// <summary>
    /// 判断是否点心便签并初始化位置，是否显示
    /// </summary>
    protected void InitStoreBtn()
    {
        // Once any purchase exists, the store button is hidden and the diary button moves into its
        // spot. OnNotityStoreClose does the same with an animation when the store closes.
        if (Common.IsInAppPurchased())
        {
            Transform tran = mMainButton.storeInfo.transform;
            mMainButton.diaryInfo.transform.localPosition = tran.localPosition;
            tran.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 清除场景按钮点击图标
    /// </summary>
    public void CleanScreneTopButtonClickIcon()
    {
        // Buttons without a "click" child are skipped, so an empty or partial highlight set does
        // no harm.
        for (int i = 0; i < buttonArr.Length; i++)
        {
            GameObject _tran = WJUtils.FindGameObjectByName(buttonArr[i].gameObject, "click");
            if (_tran != null)
            {
                _tran.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 判断解锁关卡
    /// </summary>
    protected void JudgeLock()
    {
        lock02 = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "P002_Lock");
        lock08 = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "P008_Lock");
        lock07 = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "P007_Lock");
        // Each scene unlocks with its own pack or with the GetAll pack.
        bool spa_isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem("Spa").IapId, StoreTemplate.Tem("GetAll").IapId);
        bool studio_isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem("Studio").IapId, StoreTemplate.Tem("GetAll").IapId);
        bool nail_isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem("Nail").IapId, StoreTemplate.Tem("GetAll").IapId); ;
        bool isVideo = Common.IsEnableVideoGetFree();
        // When video rewards are enabled, a scene freed through GetFreePanel also drops its lock.
        // For example, Studio not bought but P008 unlocked by video still hides lock08.
        if (spa_isPurchased || (isVideo && GetFreePanel.IsUnlock("P002")))
        {
            lock02.SetActive(false);
        }
        if (studio_isPurchased || (isVideo && GetFreePanel.IsUnlock("P008")))
        {
            lock08.SetActive(false);
        }
        if (nail_isPurchased || (isVideo && GetFreePanel.IsUnlock("P007")))
        {
            lock07.SetActive(false);
        }
    }

    protected override void OnNotityPurchased()
    {
        // Rechecked after a purchase. The null and activeSelf checks skip locks that were not
        // found or are already hidden.
        if (Common.IsSpaPurchased() && lock02 != null && lock02.activeSelf)
        {
            lock02.SetActive(false);
        }
        if (Common.IsStudioPurchased() && lock08 != null && lock08.activeSelf)
        {
            lock08.SetActive(false);
        }
        if (Common.IsNailPurchased() && lock07 != null && lock07.activeSelf)
        {
            lock07.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化滚动页
    /// </summary>
    protected void InitScroll3D()
    {
        // Carousel taps reach ClickEvent with the slot index; Scroll then plays either the heart
        // return or the slide intro.
        scroll.clickEvent += ClickEvent;
        scroll.currentEvent += CurrentEvent;
        scroll.touchEvent += () =>
        {
        };
        Scroll();
    }

    /// <summary>
    /// 界面右上角按钮响应
    /// </summary>
    private void InitPopuoMenu()
    {
    }

    /// <summary>
    /// 点击底图图标显示对应界面
    /// </summary>
    protected void ClickPopuoMenu()
    {
        // The menu item is identified by the name of the button's first child, not by the button's
        // own name.
        UIButton btn = UIButton.current;
        GameObject but_Cache = btn.transform.GetChild(0).gameObject;
        string popuoMenu_ = but_Cache.name;
        if (popuoMenu_ == "but_mgame")
        {
            Common.PlaySoundEffect("Common:001");
            WJUtils.ShowMoreGameDialog("20180321cs", "market://search?q=lorvaria&c=apps");
        }
        else if (popuoMenu_ == "but_info")
        {
            InfoDialog.ShowDialog();
        }
    }

    /// <summary>
    /// 场景底图当天日期尾数换颜色
    /// </summary>
    protected void BaseDatePlayParticle()
    {
        GameObject Camera = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "Camera");
        string today = WJUtils.GetSystemYMD();
        int now = int.Parse(today.Substring(today.Length - 1));
    }

    #region 初始化新手引导栗子
    /// <summary>
    /// 初始化引导
    /// </summary>
    protected void BeginGuide()
    {
        // Both guide roots are looked up on each call. Either finger's touch end goes to
        // OnTouchEndGuideFinger, which picks its action from FirstTime, not from which finger was
        // tapped.
        guide = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Guide");
        guide_ = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Guide_");
        guideFinger = WJUtils.FindComponent<NGUIEventDelegate>(guide, "finger");
        guideFinger.OnTouchEnd += OnTouchEndGuideFinger;
        NGUIEventDelegate guideFinger_ = WJUtils.FindComponent<NGUIEventDelegate>(guide_, "finger");
        guideFinger_.OnTouchEnd += OnTouchEndGuideFinger;
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            Debug.Log("@@: " + GameProgressData.FirstTime);
            // Pending hearts past step 0 with SceneIndex below 10 fly first. When CreateHeart
            // runs, it zeroes the stored hearts and, in the first run, calls BeginGuide again from
            // its completion, which then takes one of the other branches.
            if (Singleton<GameProgressData>.Instance.GetRewardHeart() != 0
                && GameProgressData.FirstTime != 0 && GameProgressData.SceneIndex < 10)
            {
                SetSceneTouchEnable(false);
                Debug.Log("@@: " + GameProgressData.FirstTime);
                Scroll();
            }
            else if (GameProgressData.FirstTime == 0 || GameProgressData.FirstTime == 7)
            {
                SetSceneTouchEnable(false);
                InitSpeakWindow();
                speakWindow.AddCallBack(ChangeSpeaking);
            }
            else
            {
                InitGuide();
            }
        }
    }

    /// <summary>
    /// 创建栗子
    /// </summary>
    protected void InitSpeakWindow()
    {
        // The role is hidden while the character talks.
        mRole.gameObject.SetActive(false);
        PrefabSingleton<GameUtils>.Instance.invokEvent("ShowSpeakWindow");
        Schedule.scheduleOnce(gameObject, (time) =>
        {
            // The mouth animation may start talking only after 4 s.
            speakWindow.GetComponentInChildren<MouthTip>().CanSpeak = true;
        }, 4);
        // Step 0 timeline, in seconds from now: talk_001 at once; touch on and voice 001 at 3;
        // talk_002 and voice 002 at 9; the finger at (29, 161) and the window hidden at 15.
        // talkIndex moves to 1 at 9, so ChangeSpeaking knows the second line is playing.
        if (GameProgressData.FirstTime == 0)
        {
            // For step 0, InitGuide only slides the carousel to -1.52 and shows no finger; this
            // timeline shows it.
            InitGuide();
            Schedule.scheduleOnce(gameObject, (i) =>
            {
                SetSceneTouchEnable(true);
                Common.PlaySoundEffect("P000:001");
            }, 3);
            speakWindow.Talk("talk_001");
            Schedule.scheduleOnce(gameObject, (i) =>
            {
                talkIndex++;
                speakWindow.Talk("talk_002");
                Common.PlaySoundEffect("P000:002");
                Schedule.scheduleOnce(gameObject, (j) =>
                {
                    guide.transform.localPosition = new Vector3(29, 161, 0);
                    guide.SetActive(true);
                    SetSceneTouchEnable(true);
                    speakWindow.Hide(() =>
                    {
                    }, true);
                }, 6);
            }, 9);
        }
        else
        {
            // Step 7 timeline: talk_009 at once, touch on and voice 009 at 3 s, the guide_ finger
            // at 12 s.
            Schedule.scheduleOnce(gameObject, (i) =>
            {
                SetSceneTouchEnable(true);
                Common.PlaySoundEffect("P000:009");
            }, 3);
            speakWindow.Talk("talk_009");
            Schedule.scheduleOnce(gameObject, (i) =>
            {
                guide_.SetActive(true);
                SetSceneTouchEnable(true);
                speakWindow.Hide(() =>
                {
                }, true);
            }, 4 + 8);
        }
    }

    /// <summary>
    /// 点击界面让栗子说话
    /// </summary>
    protected void ChangeSpeaking()
    {
        Debug.Log("ClickSpeaking");
        // Cancels every pending scheduleOnce on this object, including the rest of the
        // InitSpeakWindow timeline and its 4 s mouth callback, so the tap replaces the timeline
        // instead of running beside it.
        Schedule.stopAllSchedule(gameObject);
        if (GameProgressData.FirstTime == 0)
        {
            // First tap, during talk_001: jump to talk_002 and restart a 6 s wait before the
            // finger. Second tap, during talk_002: stop the voice and show the finger once the
            // window finishes hiding.
            if (talkIndex == 0)
            {
                talkIndex = 1;
                speakWindow.Talk("talk_002");
                Common.StopSoundEffect("P000:001");
                Common.PlaySoundEffect("P000:002");
                Schedule.scheduleOnce(gameObject, (i) =>
                {
                    Common.StopSoundEffect("P000:002");
                    guide.transform.localPosition = new Vector3(29, 161, 0);
                    guide.SetActive(true);
                    SetSceneTouchEnable(true);
                    speakWindow.Hide(() =>
                    {
                        mRole.gameObject.SetActive(false);
                    }, true);
                }, 6);
            }
            else if (talkIndex == 1)
            {
                Common.StopSoundEffect("P000:002");
                speakWindow.Hide(() =>
                {
                    mRole.gameObject.SetActive(false);
                    guide.transform.localPosition = new Vector3(29, 161, 0);
                    guide.SetActive(true);
                    SetSceneTouchEnable(true);
                }, true);
            }
        }
        else
        {
            // Step 7 shows the guide_ finger at once and turns touch back on.
            Common.StopSoundEffect("P000:009");
            guide_.SetActive(true);
            SetSceneTouchEnable(true);
            speakWindow.Hide(() =>
            {
            }, true);
        }
    }
    #endregion

    #region 相机拍照
    /// <summary>
    /// 点相机角色隐藏
    /// </summary>
    protected override void DoSnapshot()
    {
        OnNotifySnapshotBefore();
        Common.PlaySoundEffect("Common:009");
        // The watermark texture is reloaded from texturePath on every snapshot.
        WJUtils.FindComponent<UITexture>(mSnapshotWaterMark, "waterTex").mainTexture = Resources.Load<Texture2D>(texturePath);
        GameObject uiQuee = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Quee");
        // The capture happens before Quee is hidden, so the character is in the picture. It is
        // hidden only once the watermarked image is on screen, and OnNotifySnapshotClose shows it
        // again.
        captureTex = WJUtils.CaptureScreen(Camera.main, false, -1);
        WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark,
                 (Texture2D tex2d) =>
                 {
                     LBSnapshot.Current.ShowSnapshot(captureTex);
                     uiQuee.gameObject.SetActive(false);
                     OnNotifySnapshotAfter();
                     WJUtils.UmengEvent("useCamera");
                 }, 0.1f, -10);
    }

    /// <summary>
    /// 关闭相机后角色显示
    /// </summary>
    protected override void OnNotifySnapshotClose()
    {
        base.OnNotifySnapshotClose();
        GameObject Animal_002 = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Quee");
        Animal_002.SetActive(true);
    }
    #endregion

    /// <summary>
    /// 商店界面按钮关闭粒子显示
    /// </summary>
    protected override void OnNotityStoreClose()
    {
        // After any purchase, the store button shrinks to zero over 0.3 s. The diary button then
        // slides into its place over 0.5 s and the store button is hidden, which is the animated
        // form of InitStoreBtn.
        CleanScreneTopButtonClickIcon();
        if (Common.IsInAppPurchased())
        {
            Transform tran = mMainButton.storeInfo.transform;
            Common.ShowParticles("Particles/general/general_Unlock", tran.gameObject, -1, false);
            DG.Tweening.Core.TweenerCore<Vector3, Vector3, DG.Tweening.Plugins.Options.VectorOptions> vector = DG.Tweening.DOTween.To(
                () => tran.localScale,
                sc => tran.localScale = sc,
                Vector3.zero, 0.3f).
                OnComplete(() =>
                {
                    mMainButton.diaryInfo.transform.DOLocalMove(tran.localPosition, 0.5f);
                    tran.gameObject.SetActive(false);
                });
        }
    }

    #region 界面滚动右移
    /// <summary>
    /// callBack is passed only to MoveTo; the slide branch ends without calling it.
    /// </summary>
    private void Scroll(ED_Void callBack = null)
    {
        // Touch and dragging stay off for the whole move. The slide path turns them back on at its
        // end; the heart path does so in CreateHeart's overCall.
        SetSceneTouchEnable(false);
        scroll.canScroll = false;
        int index = GameProgressData.SceneIndex;
        // SceneIndex is a scene number and does not match the carousel slot (for example, scene 1
        // maps to slot 5). Both 3 and 11 map to slot 1. Other indices take the slide intro
        // instead, and the hearts stay pending.
        if (Singleton<GameProgressData>.Instance.GetRewardHeart() != 0 && (index <= 9 || index == 11))
        {
            // Each case's slot is the one ClickEvent maps to the same scene, for example scene 5
            // to slot 2 to P005, so the hearts start from the slot of scene SceneIndex.
            switch (index)
            {
                case 1:
                    scroll.MoveTo(5, 0, new Vector3(), callBack);
                    CreateHeart(5);
                    break;
                case 2:
                    scroll.MoveTo(0, 0, new Vector3(-0.9f, 0, 0), callBack);
                    CreateHeart(0);
                    break;
                case 3:
                case 11:
                    scroll.MoveTo(1, 0, new Vector3(), callBack);
                    CreateHeart(1);
                    break;
                case 4:
                    scroll.MoveTo(4, 0, new Vector3(), callBack);
                    CreateHeart(4);
                    break;
                case 5:
                    scroll.MoveTo(2, 0, new Vector3(), callBack);
                    CreateHeart(2);
                    break;
                case 6:
                    scroll.MoveTo(7, 0, new Vector3(), callBack);
                    CreateHeart(7);
                    break;
                case 7:
                    scroll.MoveTo(3, 0, new Vector3(), callBack);
                    CreateHeart(3);
                    break;
                case 8:
                    scroll.MoveTo(8, 0, new Vector3(1f, 0, 0), callBack);
                    CreateHeart(8);
                    break;
                case 9:
                    scroll.MoveTo(6, 0, new Vector3(0, 0, 0), callBack);
                    CreateHeart(6);
                    break;
            }
        }
        else
        {
            Debug.Log("3#");
            // Intro slide: to x -4.15 over 2 s, then back to -1.56 over 1.6 s, after which touch
            // and dragging return.
            scroll.transform.DOMoveX(-4.15F, 2f).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                scroll.transform.DOMoveX(-1.56F, 1.6f).SetEase(Ease.InOutSine).OnComplete(() =>
                {
                    SetSceneTouchEnable(true);
                    scroll.canScroll = true;
                });
            });
        }
    }
    #endregion

    /// <summary>
    /// 点击界面按钮显示对应内容并粒子显示
    /// </summary>
    public void OnButtonClick()
    {
        // Dispatches on the clicked button's GameObject name; any other name does nothing.
        switch (UIButton.current.name)
        {
            case "roleInfo":
                RoleInfo.ShowRoleInfo(this, null);
                break;
            case "rankInfo":
                // The rank particle flag is cleared before the rank window opens.
                GameProgressData.P013PlayParticle = false;
                RankWindow.ShowWindow(this, null);
                break;
            case "videoInfo":
                PhoneWindow.ShowPhoneWindow(this, null);
                break;
            case "storeInfo":
                Store.ShowMainStore();
                break;
            case "diaryInfo":
                Common.PlaySoundEffect("Common:003");
                WJUtils.UmengEvent("tapInDiary", "Diary_");
                // The diary waits 0.5 s after its sound before loading P014.
                Schedule.scheduleOnce(gameObject, (time) =>
                {
                    GotoScene("P014", "LoadingScene");
                }, 0.5f);
                break;
        }
    }

    /// <summary>
    /// 点击界面按钮响应显示、
    /// </summary>
    /// <param name="btn"></param>
    protected void ClickButton(UIButton btn)
    {
        //显示选中按钮切换
        for (int i = 0; i < buttonArr.Length; i++)
        {
            // Every highlight is cleared first, so at most the one on btn is left showing; btn
            // does not have to be in buttonArr.
            if (WJUtils.FindGameObjectByName(buttonArr[i].gameObject, "click") != null)
            {
                WJUtils.FindGameObjectByName(buttonArr[i].gameObject, "click").SetActive(false);
            }
        }
        if (WJUtils.FindGameObjectByName(btn.gameObject, "click") != null)
        {
            WJUtils.FindGameObjectByName(btn.gameObject, "click").SetActive(true);
        }
    }

    /// <summary>
    /// 点击电话按钮进入界面场景
    /// </summary>
    public void ClickPhoneButton()
    {
        GotoScene("P014", "LoadingScene");
    }

    /// <summary>
    /// 滚动栏点击后场景跳转
    /// </summary>
    /// <param name="index"></param>
    private void ClickEvent(int index)
    {
        // Maps a slot to a scene. It is the inverse of Scroll's scene-to-slot table: slot 5 opens
        // P001, and Scroll sends scene 1 to slot 5. Indices outside 0–8 are ignored.
        switch (index)
        {
            case 0:
                DelayGotoScene("P002", index, "Home:002");
                break;
            case 1:
                DelayGotoScene("P003", index, "Home:003");
                break;
            case 2:
                DelayGotoScene("P005", index, "Home:004");
                break;
            case 3:
                DelayGotoScene("P007", index, "Home:004");
                break;
            case 4:
                DelayGotoScene("P004", index, "Home:004");
                break;
            case 5:
                DelayGotoScene("P001", index, "Home:005");
                break;
            case 6:
                DelayGotoScene("P009", index, "Home:006");
                break;
            case 7:
                DelayGotoScene("P006", index, "Home:004");
                break;
            case 8:
                DelayGotoScene("P008", index, "Home:004");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 滚动栏滚动后场景跳转
    /// </summary>
    /// <param name="index"></param>
    private void CurrentEvent(int index)
    {

    }

    #region 滚动栏跳转场景
    /// <summary>
    /// 滚动栏滚动后场景跳转
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="index"></param>
    private void DelayGotoScene(string sceneName, int index, string soundKey)
    {
        // Runs on every call, even when a scene change is already pending. The tapped slot's
        // collider is switched off, and its click and child animations play. index must be 0–8,
        // since it indexes both scroll.objs and spineTime.
        scroll.objs[index].GetComponent<BoxCollider>().enabled = false;
        scroll.objs[index].PlayClick();

        Animation[] anim = scroll.objs[index].GetComponentsInChildren<Animation>();
        for (int i = 0; i < anim.Length; i++)
        {
            Debug.Log("clickAnimation: " + anim[i].name);
            anim[i].Play();
        }

        // Only the first call schedules GotoScene, after spineTime[index] seconds; for example,
        // slot 7 waits 0.967 s before P006 loads.
        if (!click)
        {
            SetSceneTouchEnable(false);
            click = true;
            Common.PlaySoundEffect("Common:030");
          
            Schedule.scheduleOnce(gameObject, (i) =>
            {
                GotoScene(sceneName, "LoadingScene");
            }, spineTime[index]);
        }
    }
    #endregion

    /// <summary>
    /// 创建星星条
    /// </summary>
    /// <param name="fromIndex"></param>
    protected void CreateHeart(int fromIndex)
    {
        // The stored hearts are zeroed before anything animates. ChangeCollectHeart credits the
        // total at once, while mStarBar shows the gain only when the first particle lands. A count
        // of zero or less stops after the reset.
        int heart = Singleton<GameProgressData>.Instance.GetRewardHeart();
        Debug.Log("CreateHeart" + heart);
        Singleton<GameProgressData>.Instance.SaveRewardHeart(0);
        if (heart > 0)
        {
            Singleton<GameProgressData>.Instance.ChangeCollectHeart(heart);
            //创建星星动画个数为心的个数
            GameObject[] par = new GameObject[heart];
            // One particle per heart, each starting at slot fromIndex and arcing to starBarPos;
            // for example, 3 hearts from slot 2 spawn 3 particles at slot 2's position.
            for (int i = 0; i < heart; i++)
            {
                par[i] = WJUtils.InstantiatePrefab("UI/Prefabs/P021/ParamoveEntity", Art_Root);
                par[i].transform.position = scroll.GetItemPosition(fromIndex);
                par[i].SetActive(true);
                ParabolaMove move = par[i].GetComponent<ParabolaMove>();
                move.targetPosition = starBarPos;
                move.Shoot(starBarPos, 1);

                move.playSound = false;
            }
            // Only the first particle's start and end callbacks drive the carousel and the star
            // bar; the others are visual only.
            ParabolaMove ba = par[0].GetComponent<ParabolaMove>();
            if (ba)
            {
                scroll.canScroll = false;
                ba.startCall += () =>
                {
                    Debug.Log("StarScrollMove");
                    Schedule.scheduleOnce(gameObject, (i) =>
                    {
                        // The duration is the x distance between the source slot and slot 5 minus
                        // 0.5 s; for example, 3.0 units apart gives 2.5 s. The target local x is
                        // -2 in every case.
                        float time = Math.Abs(scroll.GetItemPosition(fromIndex).x - scroll.GetItemPosition(5).x) / 1 - 0.5f;
                        scroll.transform.DOLocalMoveX(-2, time).SetEase(Ease.OutBack).OnComplete(() =>
                        {
                        });
                    }, 0.1f);
                };
                // On landing: restore the scroll origins, allow dragging, add the hearts to the
                // bar, turn touch on and play the gather effect. In the first run, touch goes off
                // again and BeginGuide continues with isFlyHeart set.
                ba.overCall += () =>
                {
                    scroll.ResetOriginsWithMargin();
                    scroll.canScroll = true;
                    mStarBar.ChangeValue(heart);
                    SetSceneTouchEnable(true);
                    Common.ShowParticles("Particles/general/Gather", mStarBar.mStarIcon.gameObject, 5, false);
                    Common.PlaySoundEffect("P007:004");
                    if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
                    {
                        SetSceneTouchEnable(false);
                        isFlyHeart = true;
                        BeginGuide();
                    }
                };
            }
        }
    }

    /// <summary>
    /// 9.10引导页面动画
    /// </summary>
    protected void InitGuide()
    {
        // FirstTime is the guide step: 0, 4, 9, 1, 6, then 7, which is the diary. Each step
        // scrolls to a target x and places the finger over the slot that OnTouchEndGuideFinger
        // opens. When isFlyHeart is set, step 0 does nothing.
        int index = GameProgressData.FirstTime;
        float scrollX = 0;
        // After a heart flight the carousel moves straight to scrollX without the intro slide, and
        // the flag is consumed so that the next call slides again.
        if (isFlyHeart)
        {
            isFlyHeart = false;
            switch (index)
            {
                case 0:
                    break;
                case 4:
                    scrollX = -3.38f;
                    scroll.transform.DOMoveX(scrollX, 1.2f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        guide.transform.localPosition = new Vector3(29, 207, 0);
                        guide.SetActive(true);
                        SetSceneTouchEnable(true);
                    });
                    break;
                case 9:
                    scrollX = -2.21f;
                    scroll.transform.DOMoveX(scrollX, 1.5f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        guide.transform.localPosition = new Vector3(29, -127, 0);
                        guide.SetActive(true);
                        SetSceneTouchEnable(true);
                    });
                    break;
                case 1:
                    scrollX = -4.02f;
                    scroll.transform.DOMoveX(scrollX, 0.8f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        guide.transform.localPosition = new Vector3(144, -29, 0);
                        guide.SetActive(true);
                        SetSceneTouchEnable(true);
                    });
                    break;
                case 6:
                    scrollX = -0.34f;
                    scroll.transform.DOMoveX(scrollX, 1.8f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        guide.transform.localPosition = new Vector3(40, 184, 0);
                        guide.SetActive(true);
                        SetSceneTouchEnable(true);
                    });
                    break;
            }
        }
        else
        {
            // Without a prior heart flight, each step first slides to -4.15 over 2 s and then to
            // scrollX. Step 0 shows no finger here, since InitSpeakWindow handles it.
            switch (index)
            {
                case 0:
                    scrollX = -1.52f;
                    scroll.transform.DOMoveX(-4.15F, 2f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        scroll.transform.DOMoveX(scrollX, 1.8f).SetEase(Ease.InOutSine).OnComplete(() =>
                        {
                        });
                    });
                    break;
                case 4:
                    scrollX = -3.38f;
                    scroll.transform.DOMoveX(-4.15F, 2f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        scroll.transform.DOMoveX(scrollX, 1.2f).SetEase(Ease.InOutSine).OnComplete(() =>
                        {
                            guide.transform.localPosition = new Vector3(29, 207, 0);
                            guide.SetActive(true);
                            SetSceneTouchEnable(true);
                        });
                    });

                    break;
                case 9:
                    scrollX = -2.21f;
                    scroll.transform.DOMoveX(-4.15F, 2f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        scroll.transform.DOMoveX(scrollX, 1.5f).SetEase(Ease.InOutSine).OnComplete(() =>
                        {
                            guide.transform.localPosition = new Vector3(29, -127, 0);
                            guide.SetActive(true);
                            SetSceneTouchEnable(true);
                        });
                    });
                    break;
                case 1:
                    scrollX = -4.02f;
                    scroll.transform.DOMoveX(-4.15F, 2f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        scroll.transform.DOMoveX(scrollX, 0.8f).SetEase(Ease.InOutSine).OnComplete(() =>
                        {
                            guide.transform.localPosition = new Vector3(144, -29, 0);
                            guide.SetActive(true);
                            SetSceneTouchEnable(true);
                        });
                    });
                    break;
                case 6:
                    scrollX = -0.34f;
                    scroll.transform.DOMoveX(-4.15F, 2f).SetEase(Ease.InOutSine).OnComplete(() =>
                    {
                        scroll.transform.DOMoveX(scrollX, 1.8f).SetEase(Ease.InOutSine).OnComplete(() =>
                        {
                            guide.transform.localPosition = new Vector3(40, 184, 0);
                            guide.SetActive(true);
                            SetSceneTouchEnable(true);
                        });
                    });
                    break;
            }
        }
    }

    protected void OnTouchEndGuideFinger(NGUIEventDelegate sender)
    {
        // Each step hides the finger by setting its skeleton alpha to 0, then opens the slot the
        // matching InitGuide case pointed at; for example, step 4 opens slot 6, and P009 loads
        // after 1.033 s.
        switch (GameProgressData.FirstTime)
        {
            case 0:
                sender.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.A = 0;
                DelayGotoScene("P004", 4, "");
                break;
            case 4:
                sender.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.A = 0;
                DelayGotoScene("P009", 6, "");
                break;
            case 9:
                sender.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.A = 0;
                DelayGotoScene("P001", 5, "");
                break;
            case 1:
                sender.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.A = 0;
                DelayGotoScene("P006", 7, "");
                break;
            case 6:
                sender.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.A = 0;
                DelayGotoScene("P007", 3, "");
                break;
            case 7:
                // Step 7 goes straight to the diary without DelayGotoScene, and plays its sound
                // only if it is not already playing.
                if (!Common.IsPlaySoundEffect("Common:003"))
                {
                    Common.PlaySoundEffect("Common:003");
                }
                sender.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.A = 0;
                GotoScene("P014", "LoadingScene");
                break;
        }
    }
    #region  10.24.景区
    //大厅电话界面初始化数
    public static List<Texture2D> phoneTextureList = new List<Texture2D>();
    /// <summary>
    /// Filled by InitPhoneWindowInfo. The three lists run in parallel: entry k holds a saved
    /// video's thumbnail, its duration and its original slot number. They are static, so other code
    /// can read them by class name.
    /// </summary>
    public static List<float> phoneTimeList = new List<float>();
    public static List<int> phoneIndexList = new List<int>();
    /// <summary>
    /// Total number of video slots recorded, including slots skipped for having no photo.
    /// </summary>
    public static int maxVedioNum;

    /// <summary>
    /// 进入主场景进行信息初始化【电话界面（视频）】
    /// </summary>
    public void ResetInitPhoneWindow()
    {
        // Runs on every entry from SuperAwake, so the lists are rebuilt each time.
        StartCoroutine(InitPhoneWindowInfo());
    }

    /// <summary>
    /// 携程-----【电话界面（视频）初始化】
    /// </summary>
    /// <returns></returns>
    IEnumerator<GameObject> InitPhoneWindowInfo()
    {
        // Waits one frame before reading, so it runs after SuperAwake has finished Init and
        // InitStoreBtn.
        yield return null;
        //约定化初始化
        phoneTextureList = new List<Texture2D>();
        // New lists on each run, so videos from an earlier visit are not listed twice.
        phoneTimeList = new List<float>();
        phoneIndexList = new List<int>();
        //场景开始时读取保存视频存入phoneTextureList
        for (int i = 0; i < GameProgressData.VideoIndex; i++)
        {
            //读取有照片的视频
            if (PlayerPrefs.GetInt(GameProgressData.PhotoData + i) == 1)
            {
                // Only slots whose PhotoData flag is 1 are loaded; for example, VideoIndex 3 with
                // flags 1, 0, 1 gives two entries and phoneIndexList [0, 2].
                Debug.Log("读取视频:" + i);
                phoneTextureList.Add(GameUtils.GetTextureFrom(GameProgressData.VideoName + i));
                phoneTimeList.Add(PlayerPrefs.GetFloat("VideoTime" + i));
                phoneIndexList.Add(i);
            }

        }
        //隐藏视频入口
        CheckIsShowVideoBtn(phoneIndexList.Count);
        maxVedioNum = GameProgressData.VideoIndex;
    }

    /// <summary>
    /// 检查视频点击入口是否显示
    /// </summary>
    /// <param name="count"></param>
    protected void CheckIsShowVideoBtn(int count)
    {
        // With no saved videos, the video button is hidden and the store and diary buttons each
        // move one place into the freed spots. If the store button is already hidden, the diary
        // takes the video spot directly.
        if (count == 0)
        {
            // This local UI_Root hides the field of the same name; both come from the same lookup
            // by name.
            GameObject UI_Root = GameObject.Find("UI Root");
            GameObject videoBtn = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "videoInfo");
            GameObject storyBtn = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "storeInfo");
            GameObject diaryBtn = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "diaryInfo");
            videoBtn.SetActive(false);
            Vector3 storePostion = storyBtn.transform.localPosition;
            storyBtn.transform.localPosition = videoBtn.transform.localPosition;
            diaryBtn.transform.localPosition = storePostion;
            if (!storyBtn.activeSelf)
            {
                // 自动移位
                diaryBtn.transform.localPosition = videoBtn.transform.localPosition;
            }
        }
    }
    #endregion

    #region  隐藏按钮测试结束放开
    #region  隐藏电话 防止进入游戏也进入游戏中心
    public void OnClickTest()
    {

        // Shared handler for the Test button and the debug buttons it wires; it dispatches on the
        // clicked button's name.
        switch (UIButton.current.name)
        {
            case "Test":
                GameObject Test = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "container");
                Test.SetActive(isGUI);
                if (isGUI)
                {
                    // Test_7 to Test_15 are labelled P001 to P009 (i - 6); Test_16 and Test_17 get
                    // P014 and P025.
                    for (int i = 7; i < 16; i++)
                    {
                        UIButton Test_ = WJUtils.FindComponent<UIButton>(Test, "Test_" + i);
                        Test_.onClick.Add(new EventDelegate(this, "OnClickTest"));
                        UILabel Text_ = Test_.GetComponentInChildren<UILabel>();
                        Text_.text = "P00" + (i - 6).ToString();
                    }
                    UIButton _Test_17 = WJUtils.FindComponent<UIButton>(Test, "Test_16");
                    _Test_17.onClick.Add(new EventDelegate(this, "OnClickTest"));
                    UILabel _Text_17 = _Test_17.GetComponentInChildren<UILabel>();
                    _Text_17.text = ("P014").ToString();

                    UIButton _Test_18 = WJUtils.FindComponent<UIButton>(Test, "Test_17");
                    _Test_18.onClick.Add(new EventDelegate(this, "OnClickTest"));
                    UILabel _Text_18 = _Test_18.GetComponentInChildren<UILabel>();
                    _Text_18.text = ("P025").ToString();
                }
                // Flipped after each tap, so the container alternates between shown and hidden.
                isGUI = !isGUI;
                break;

            #region 结束-清空星星
            //结束-清空星星
            case "Test_1":
                // Marks the GetAll pack as bought and ads as removed; JudgeLock then opens every
                // lock on the next entry.
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("GetAll").IapId, true);
                WJUtils.SetAdsRemoved(true);
                break;

            case "Test_2":
                // Wipes all PlayerPrefs, including the video flags and durations that
                // InitPhoneWindowInfo reads.
                PlayerPrefs.DeleteAll();
                break;
            #endregion

            #region 结束-第一次进游戏
            //结束-第一次进游戏
            case "Test_3":
                Singleton<GameProgressData>.Instance.DisenableFirstRunMainScene();
                break;
            #endregion

            #region  【缝隙框】
            case "Test_8":
            case "Test_9":
            case "Test_10":
                {
                    // The button number minus 6 gives the scene number; for example, Test_9 loads
                    // P003.
                    int index = int.Parse(UIButton.current.name.Split('_')[1]) - 6;
                    GotoScene("P00" + index, "LoadingScene");
                }
                break;
            #endregion
            case "Test_7":
            case "Test_11":
            case "Test_12":
            case "Test_13":
            case "Test_14":
            case "Test_15":
                {
                    // Same rule as above; for example, Test_15 loads P009 and Test_7 loads P001.
                    GotoScene("P00" + (int.Parse(UIButton.current.name.Split('_')[1]) - 6), "LoadingScene");
                }
                break;
            #region  【照片回忆录日记。挑战】
            case "Test_16":
                GotoScene("P014", "LoadingScene");
                break;

            case "Test_17":
                GotoScene("P025", "LoadingScene");
                break;

                #endregion
        }

    }
    #endregion
    #endregion
}
