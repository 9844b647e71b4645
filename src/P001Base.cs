/*
 * Runs a dance mini-game scene. On start it finds UI and art objects by name, then picks a locked
 * state, a rank-video state, or the manual or auto mode panel, based on
 * GameProgressData.CurrentVideoIndex and P001Scenes.isLock. Closing the score window leads either
 * to the love-letter view or straight to the closing dialogue. The closing dialogue schedules
 * voice lines on this object, and both its tutorial and normal paths end in OnClickNextBtn, whose
 * later call leaves for the main scene. Screenshot hooks pause scheduled callbacks, the current
 * voice and the dance or letter, then restore them when the snapshot closes.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using DG.Tweening;

public abstract class P001Base : PMiniGame
{

    /// <summary>
    /// Inverts GameStart's choice: with it on, a fresh start (index -1) opens the auto panel and a
    /// returning run opens the manual panel.
    /// </summary>
    public bool debugMode;//开启跳转输入次数
    /// <summary>
    /// Stays true until 2 seconds after the first OnClickNextBtn; while true, that method advances
    /// the guided step instead of leaving the scene.
    /// </summary>
    protected bool isFirstClick = true;//首次点击下一步 
    /// <summary>
    /// Set when the snapshot hides the speak window, so closing the snapshot shows it again and
    /// clears the flag.
    /// </summary>
    protected bool isRecover;
    public  static bool isShowNextBtnFirst;
    /// <summary>
    /// Static, so it keeps its value after this scene unloads; set true only when OnClickNextBtn
    /// leaves the scene.
    /// </summary>
    public static bool isFinishGuide = false;
    [HideInInspector]
    public GameObject Art_Root;
    [HideInInspector]
    public GameObject UI_Root;
    [HideInInspector]
    public SpeakWindow speakWindow;
    protected ScoreWindow scoreWindow;
    public GameObject autoMode;
    public GameObject manualMode;
    protected ScrollLayer mScrollLayer;
    protected UIButton nextBtn_01;//跳舞界面的

    [HideInInspector]
    public static int aniKindNum;//第几段动画

    protected GameObject mLoveLrtter;
    protected GameObject mtalkLove;
    protected GameObject mFormation;
    protected GameObject letterCamera; //发给王子的镜头

    //事件定义
    public delegate void EventPause(bool pause);
    /// <summary>
    /// Raised with true before a snapshot and with false after it, only in manual mode while the
    /// love letter has not been shown.
    /// </summary>
    public event EventPause OnPause;

    protected AnimationManager mAnimationManager;
    /// <summary>
    /// Static and assigned in Init, so the static PlaySceneParticle works only after an instance
    /// has run Init.
    /// </summary>
    protected static GameObject particBox;
     
    /// <summary>
    /// Voice key picked at random in LoveTalkEnd; OnClickSpeakWindow stops it when the player taps
    /// through.
    /// </summary>
    protected string soundKey;
    /// <summary>
    /// Set once the love-letter view opens; from then on snapshots pause the letter instead of the
    /// dance.
    /// </summary>
    protected bool haveSendLetter;

    /// <summary>
    /// PauseGame pauses and resumes whichever key is stored here.
    /// </summary>
    protected string curSoundKey;//当前播放的语音KEY
    /// <summary>
    /// True only when PauseGame actually paused a playing sound, so resuming never restarts a voice
    /// that had already ended.
    /// </summary>
    protected bool isHaveSoundPlaying;//当前是否有语音在播放

    protected override void SuperAwake()
    {
        base.SuperAwake();

        // UI_Root must be found here, before Start, because Init and JudgeBegin rely on it.
        UI_Root = GameObject.Find("UI Root");

        mScrollLayer = WJUtils.FindComponent<ScrollLayer>(UI_Root, "P001ScrollLayer");
        // Each scroll item that loads passes through OnLoadChangeItem to show its background
        // variant.
        mScrollLayer.ResolveDifferentType += OnLoadChangeItem;
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        JudgeBegin();
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
    }

    protected override void OnExit()
    {
        base.OnExit();

        //if 有可跳转场景的情况下
        if (!P001Scenes.isLock)
        {
            // The analytics event is sent only when the scene is unlocked.
            WJUtils.UmengEvent("gameBackFree", "P001");
        }
    }

    /// <summary>
    /// Init runs first in every case. Index -1 means a fresh start. Below -100 only the
    /// PlayRankVideo object is shown and no mode panel opens. Any other value, e.g. 5, goes to
    /// GameStart, which opens the auto panel when debugMode is off.
    /// </summary>
    protected void JudgeBegin()
    {
        Init();

        //如果是第一次（最原始开始的） 
        if (GameProgressData.CurrentVideoIndex == -1)
        {
            AutoInitRightTopButton(); //新建角色按钮

            AddNextBtnFinger();


            if (!P001Scenes.isLock)
            {
                GameStart();
            }
            else
            {
                // When locked, the scene only loads the outfits; Init has already opened the
                // locked dialogue.
                mAnimationManager.LoadDiffenertDree();
            }
        }
        //停止在最后一页则会继续进入被锁状态（除非更换关卡）
        else if (GameProgressData.CurrentVideoIndex < -100)
        {
            WJUtils.FindGameObjectByNameInAllChildren(gameObject, "PlayRankVideo").SetActive(true);

        }
        else
        {
            GameStart();
        }
    }

    /// <summary>
    /// Needs SuperAwake to have set UI_Root and mScrollLayer.
    /// </summary>
    protected virtual void Init()
    {
        Art_Root = GameObject.Find("Art");
        speakWindow = WJUtils.FindComponent<SpeakWindow>(UI_Root, "SpeakWindow");
        speakWindow.gameObject.SetActive(true);

        scoreWindow = WJUtils.FindComponent<ScoreWindow>(UI_Root, "ScoreWindow");
        scoreWindow.gameObject.SetActive(true);

        mLoveLrtter = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "LoveLrtter");
        mtalkLove = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "frame_lovetalk");
        mFormation = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "Formation");
        letterCamera = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "lrtterCamera");
        mAnimationManager = mFormation.GetComponent<AnimationManager>();
        particBox = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "box");
        // The handler is bound by the string "OnClickBox", so renaming that method silently breaks
        // the box tap; the same holds for "ClickJumpDance" below.
        particBox.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickBox"));
        // Slides the scroll layer to local Y -400 over 0.8 seconds.
        mScrollLayer.transform.DOLocalMoveY(-400, 0.8f);

        nextBtn_01 = WJUtils.FindComponent<UIButton>(UI_Root, "NextSceneBtn_01");
        nextBtn_01.onClick.Add(new EventDelegate(this, "ClickJumpDance"));

        //如果被锁则直接切状态
        if (P001Scenes.isLock)
        {
            PrefabSingleton<GameUtils>.Instance.invokEvent("ShowSpeakWindow");
            // speakLabelNum 2 selects talk_031; any other value selects talk_030.
            var str = P001Scenes.speakLabelNum == 2 ? "talk_031" : "talk_030";
            speakWindow.Talk(str);
        }

    }

    public void GameStart()
    {
        //debug开启，直跳检查步骤用
        if (debugMode)
        {
            //如果不是第一次运行
            if (GameProgressData.CurrentVideoIndex != -1)
            {
                manualMode.gameObject.SetActive(true);
                WJUtils.UmengEvent("gameInFree", "P001");
            }
            else
            {
                // Moves the index off -1 so later runs are treated as returning ones.
                GameProgressData.CurrentVideoIndex = 0; //给索引初始化
                autoMode.gameObject.SetActive(true);
            }
        }
        else
        {
            //如果是第一次运行
            if (GameProgressData.CurrentVideoIndex == -1)
            {
                manualMode.gameObject.SetActive(true);
                //开启手动界面，开启所有事件
                if (P001Scenes.gameIndex != 0)
                {
                    // Builds the key from 34 plus the game index, e.g. gameIndex 1 gives
                    // "P001:035"; index 0 plays no voice.
                    var soundsKey = "P001:0" + (34 + P001Scenes.gameIndex);
                    Common.PlaySoundEffect(soundsKey);
                }

            }
            else
            {
                autoMode.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 教程完成后关闭窗口，进行跳舞动画显示，语音相关播放等
    /// </summary>
    public void CloseScoreWindow()
    {
        //如果获得过情书,则有惊喜环节
        if (Singleton<GameDataPerson>.Instance.HaveLovelrtter())
        {
            // After 1 second, hides the camera container and dancers, shows the letter, its talk
            // frame and the photo button, and marks the letter as sent for the snapshot hooks.
            Schedule.scheduleOnce(this.gameObject, (A) =>
            {
                WJUtils.FindGameObjectByName(Art_Root, "cameraContainer").SetActive(false);
                mFormation.SetActive(false);

                mLoveLrtter.SetActive(true);
                mtalkLove.SetActive(true);

                NoClickPhoto(true);
                haveSendLetter = true;

            }, 1);

        }
        //如果是没有情书界面不会跳闪光，则直接进入下一个关卡,
        else
        {
            LoveTalkEnd();
        }
    }

    /// <summary>
    /// 可能阅读情书，可能直接跳下一页
    /// </summary>
    public void LoveTalkEnd()
    {
        // Returns to normal play and starts the closing dialogue; it runs either directly from
        // CloseScoreWindow or after the letter view.
        WJUtils.UmengEvent("gameFinishFree", "P001");
        if (Singleton<GameDataPerson>.Instance.HaveLovelrtter())
        {
            // If a letter is still held, after 2 seconds it is cleared with SaveLovelrtter(0),
            // cheer particles play for 4 seconds, and the dancers and main camera return in place
            // of the letter view.
            Schedule.scheduleOnce(this.gameObject, (A) =>
            {
                Singleton<GameDataPerson>.Instance.SaveLovelrtter(0);
                Common.ShowParticles("Particles/P001/P001_Cheer", UI_Root, 4f, false);
                mFormation.SetActive(true);
                mAnimationManager.ResetEndDancePos();
                mLoveLrtter.SetActive(false);
                mtalkLove.SetActive(false);

                WJUtils.FindGameObjectByName(Art_Root, "Camera").SetActive(true);
                letterCamera.SetActive(false);

            }, 2);
        }
        else
        {
            WJUtils.UmengEvent("gameFinishSpec", "spec_");

        }

        PrefabSingleton<GameUtils>.Instance.invokEvent("ShowSpeakWindow");

        // Tapping the speak window calls OnClickSpeakWindow, which cancels these timers and
        // advances at once.
        speakWindow.AddCallBack(OnClickSpeakWindow);


        Schedule.scheduleOnce(this.gameObject, (A) =>
        {
            // The mouth tip becomes usable only after 4 seconds.
            speakWindow.GetComponentInChildren<MouthTip>().CanSpeak = true;
        }, 4);


        //如果是在教学引导过来的内容的话
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            // Tutorial timeline: talk_006 appears now and its voice starts at 3 s. At 10 s,
            // talk_007 and its voice replace it. At 21 s, OnClickNextBtn fires unless a tap has
            // already cancelled these schedules.
            Schedule.scheduleOnce(this.gameObject, (A) =>
            {
                Common.PlaySoundEffect("P000:006");
                curSoundKey = "P000:006";
            }, 3);
            speakWindow.Talk("talk_006");

            Schedule.scheduleOnce(this.gameObject, (A) =>
            {
                // Moves talkIndex to 1 so a later tap on the window takes the second-stage branch
                // instead of replaying talk_007.
                talkIndex++;

                Common.StopSoundEffect("P000:006");

                Common.PlaySoundEffect("P000:007");
                curSoundKey = "P000:007";

                speakWindow.Talk("talk_007");//继续播放第二段教学

                Schedule.scheduleOnce(this.gameObject, (B) =>
                {
                    //直接跳到下个场景
                    OnClickNextBtn();

                }, 11);

            }, 10);
        }
        //如果用户自己操作关卡来的情况（用于在关卡中有第三段剧情对话的）
        else
        {
            // Selects the variant number shared by the voice key and the talk key. For example,
            // index 1 with aniKindNum 3 gives "P001:032_1" and "talk_010", while index 2 otherwise
            // gives "P001:033_2" and "talk_013".
            var index = (WJUtils.RandomInt(2) + 1);

            float delayTime = 0;

            if (aniKindNum == 3)
            {
                soundKey = "P001:032_" + index;
                speakWindow.Talk("talk_0" + (9 + index));

                delayTime = 4.5f;//繁体和英文时间配置
            }
            else
            {
                soundKey = "P001:033_" + index;
                speakWindow.Talk("talk_0" + (11 + index));
                delayTime = 4f;

                // That variant's Chinese voice is longer, so the wait rises from 4 to 7 seconds.
                if (index == 2 && GameUtils.IsChinese())
                {
                    delayTime = 7;
                }
            }

            // The voice starts at 3 s, and OnClickSpeakWindow runs delayTime after that, e.g. at 7
            // s for a 4-second delay.
            Schedule.scheduleOnce(this.gameObject, (A) =>
            {
                Common.PlaySoundEffect(soundKey);
                curSoundKey = soundKey;

                Schedule.scheduleOnce(gameObject, (B) =>
                {
                    //直接跳到下个场景
                    OnClickSpeakWindow();
                }, delayTime);


            }, 3);//放在气泡展开后再执行

        }

    }

    /// <summary>
    /// 0 means the first tutorial line is showing and 1 means the second; only the tutorial path
    /// reads it.
    /// </summary>
    int talkIndex;
    public void OnClickSpeakWindow()
    {
        //停止每一个按计划执行的监视
        Schedule.stopAllSchedule(this.gameObject);

        //如果是在教学引导过来的内容的话

        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            //第一个阶段
            if (talkIndex == 0)
            {
                // At the first stage a tap skips straight to talk_007; the window then hides and
                // the scene advances 11 seconds later.
                talkIndex = 1;
                speakWindow.Talk("talk_007");//继续播放第二段教学  
                Common.StopSoundEffect("P000:006");
                Common.PlaySoundEffect("P000:007");
                curSoundKey = "P000:007";

                Schedule.scheduleOnce(this.gameObject, (B) =>
                {
                    Common.StopSoundEffect("P000:007");

                    //收起对话框
                    speakWindow.Hide(()=> {//直接跳到下个场景
                        OnClickNextBtn();
                    }, true);
                }, 11);
            }
            else if (talkIndex == 1)
            {

                Common.StopSoundEffect("P000:007");
                //收起对话框
                speakWindow.Hide(() => {//直接跳到下个场景
                    OnClickNextBtn();
                }, true);
            }

        }
        else
        {
            // Outside the tutorial, a tap stops the random voice and advances immediately.
            Common.StopSoundEffect(this.soundKey);

            //点击则以为人物已经播放完
            OnClickNextBtn();
        }

    }

    /**
     * 翻箱倒柜拿出粒子
     */
    public static void PlaySceneParticle(int num, bool isStopAll = false)
    {
        //先清空之前的
        foreach (Transform child in particBox.transform)
        {
            if (child != particBox.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        if (!isStopAll)
        {
            var prefsName = "Particles/P001/P001_Popularity_0" + num;

            Common.ShowParticles(prefsName, particBox, -1f, false);

            //如果  出现的下去大招
            if (num != 1)
            {
                // Cancelling earlier return timers first keeps repeated box taps from stacking
                // several pending returns.
                Schedule.stopAllSchedule(particBox);

                Schedule.scheduleOnce(particBox, (A) =>
                {
                    PlaySceneParticle(1, false);

                }, 3.5f);
            }
        }
    }

    /**
     * 隐藏并移除粒子盒子
     */
    public void HideBox()
    {
        // Hides every child, slides the box to local X -100 over 0.5 s, then destroys it.
        for (int i = 0; i < particBox.transform.childCount; i++)
        {
            particBox.transform.GetChild(i).gameObject.SetActive(false);
        }

        particBox.transform.DOLocalMoveX(-100, 0.5f).OnComplete(() =>
        {
            Destroy(particBox.gameObject);
        });

    }

    ///<summary>
    ///不让摸照片
    ///</summary>
    public void NoClickPhoto(bool open)
    {
        // true enables the photo button at alpha 1; false disables it and sets alpha 0.
        int num = 0;
        if (open)
        {
            num = 1;
        }
        UIButton mButton = WJUtils.FindComponent<UIButton>(UI_Root, "Photo");
        mButton.enabled = open;
        mButton.GetComponent<UISprite>().alpha = num;
    }

    //下一步进行拍照操作
    protected override void OnClickNextBtn()
    {

        // The first call plays the click, advances the manual scene and slides the box in, then
        // starts the looping effect 1. For 2 seconds isFirstClick stays true, so a repeat call in
        // that window takes this branch again.
        if (isFirstClick)
        {
            Common.PlaySoundEffect("Common:001");
            manualMode.GetComponent<SceneManual_>().OnClickNext();

            Schedule.scheduleOnce(this.gameObject, (A) =>
            {
                isFirstClick = false;
            }, 2);

            isShowNextBtnFirst = false;

            //配饰需要插入.播放动画
            var sideWidget = particBox.GetComponent<KeepSideWidget>();

            sideWidget.MoveIn(0.5f, Ease.OutSine, (sidekWidget) =>
            {
                PlaySceneParticle(1, false);

            }, 0.3f);

        }
        else
        {

            // The leaving branch cancels all timers before the scene change so none fire during
            // loading.
            Schedule.stopAllSchedule(this.gameObject);

            isFinishGuide = true;

            GameProgressData.P013PlayParticle = true;

            //P001直接跳转
            if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
            {
                // The tutorial exit costs 2 hearts and marks the game as no longer on its first
                // run; other exits ask the main scene to play the Rank video.
                Singleton<GameProgressData>.Instance.ChangeCollectHeart(-2);//扣除2颗爱心
                GameProgressData.FirstTime = 1; //设定为非第一次运行
            }
            else
            {
                GameProgressData.PlayVedioScene = "Rank";
            }
            GotoScene(PageNumber.Main.ToString(), "LoadingScene");
        }
    }
    protected override void OnClickGoback()
    {
        base.OnClickGoback();
        //清空process
        GameProgressData.CurrentVideoIndex = -1;
    }


    protected override void OnNotifySnapshotBefore()
    {
        base.OnNotifySnapshotBefore();

        // Hides the dialogue so it is left out of the capture; isRecover restores it afterwards.
        if (speakWindow.gameObject.activeSelf)
        {
            speakWindow.gameObject.SetActive(false);
            isRecover = true;
        }

        // In manual mode, pauses the letter or the dance (whichever is active), schedules and the
        // current voice, and hides the guide finger.
        if (manualMode.activeSelf)
        {
            if (haveSendLetter)
            {
                mLoveLrtter.GetComponent<LoveLrtterShow>().PauseLoveLetter(true);
            }
            else
            {
                manualMode.GetComponent<SceneManual_>().PauseDance();
                if (OnPause != null)
                {
                    OnPause(true);
                }
            }
            PauseGame(true);

            GameObject EffectScrollLayer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "P001EffectScrollLayer");
            WJUtils.FindGameObjectByNameInAllChildren(EffectScrollLayer, "finger").SetActive(false);
        }
    } 

    protected override void DoSnapshot()  
    {
        // The pre-snapshot hook is called here itself, before the capture.
        OnNotifySnapshotBefore();
        Common.PlaySoundEffect("Common:009");
        // Sets the watermark texture and captures the main camera into captureTex before the menu
        // is hidden.
        WJUtils.FindComponent<UITexture>(mSnapshotWaterMark, "waterTex").mainTexture = Resources.Load<Texture2D>(texturePath); captureTex = WJUtils.CaptureScreen(Camera.main, false);

        mGameMenu.gameObject.SetActive(false);


        WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (tex2d) =>
        {
            

            LBSnapshot.Current.ShowSnapshot(captureTex);

            OnNotifySnapshotAfter();

            // The menu comes back only in manual mode.
            if (manualMode.activeSelf)
            {
                mGameMenu.gameObject.SetActive(true);
            }

            WJUtils.UmengEvent("useCamera");

        }); 
    }

    protected override void OnNotifySnapshotClose()
    {
        WJUtils.ReleaseLastScreenshot();


        // A banner ad is shown at its last position except on the listed pages.
        if (GetPageNum() != PageNumber.Main && GetPageNum() != PageNumber.P021 && GetPageNum() != PageNumber.P013 && GetPageNum() != PageNumber.P001_1 && GetPageNum() != PageNumber.P001_2 && GetPageNum() != PageNumber.P001_3 && GetPageNum() != PageNumber.P001_4 &&
            GetPageNum() != PageNumber.P009 && GetPageNum() != PageNumber.P025
            )
        {
            Common.ShowAdsLastPos();
        }

        if (isRecover)
        {
            isRecover = false;
            speakWindow.gameObject.SetActive(true);
        }
        // Undoes the manual-mode pause from OnNotifySnapshotBefore. PauseDance is called here with
        // no argument, the same call made before the snapshot.
        if (manualMode.activeSelf)
        {
            if (haveSendLetter)
            {
                mLoveLrtter.GetComponent<LoveLrtterShow>().PauseLoveLetter(false);
            }
            else
            {
                manualMode.GetComponent<SceneManual_>().PauseDance();
                if (OnPause != null)
                {
                    OnPause(false);
                }
            }
            PauseGame(false);

            GameObject EffectScrollLayer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "P001EffectScrollLayer");
            WJUtils.FindGameObjectByNameInAllChildren(EffectScrollLayer, "finger").SetActive(true);
        }

        if (GetPageNum() != PageNumber.P008)
        {
            // Chartboost is shown on every page except P008.
            Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.Default);
        }
    }

    //滚动，界面移出
    public void ScrollLayerMoveOut()
    {
        Debug.Log("ScrollLayer Hide");

        KeepSideWidget keepSidePanel = mScrollLayer.GetComponent<KeepSideWidget>();

        // Slides the scroll layer out over 0.5 s with an InOutBack ease.
        keepSidePanel.MoveOut(0.5f, Ease.InOutBack, null);
    }

    //滚动，界面移入
    public void ScrollLayerMoveIn()
    {
        Debug.Log("ScrollLayer Show");

        Common.PlaySoundEffect("Common:14");
        KeepSideWidget keepSidePanel = mScrollLayer.GetComponent<KeepSideWidget>();

        keepSidePanel.MoveIn(0.5f, Ease.InOutBack, null);
    }

    /// <summary>
    /// 点击直接跳舞
    /// </summary>
    protected void ClickJumpDance()
    {
        Common.PlaySoundEffect("Common:001");

        // Skips straight to the dance in the manual panel.
        manualMode.GetComponent<SceneManual_>().JumpDance();
    }

    /// <summary>
    /// 显示点击直接跳舞
    /// </summary>
    public void ShowJumpDanceNextBtn()
    {
        nextBtn_01.gameObject.SetActive(true);
    }

    /// <summary>
    /// 不显示点击直接跳舞
    /// </summary>
    public void HideJumpDanceNextBtn()
    {
        nextBtn_01.gameObject.SetActive(false);
    }


    /// <summary>
    /// Activates the child of the item's "Bg" object whose position matches the item index, e.g.
    /// item 2 shows the third child; Bg needs more children than the highest index.
    /// </summary>
    protected void OnLoadChangeItem(ScrollItem sender)
    {
        var index = sender.index;

        var bg = WJUtils.FindGameObjectByName(sender.gameObject, "Bg");

        //默认入口
        bg.transform.GetChild(index).gameObject.SetActive(true);
    }

    public void OnClickBox()
    {
        Common.PlaySoundEffect("Common:003");

        // The box voice starts only if it is not already playing, so rapid taps do not overlap it.
        if (!Common.IsPlaySoundEffect("P001:003"))
        {
            Common.PlaySoundEffect("P001:003");
        }

        // Unity's integer Random.Range excludes the upper bound, so this plays burst 2 or 3.
        PlaySceneParticle(UnityEngine.Random.Range(2, 4));
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    protected void PauseGame(bool pause)
    {
        if (pause)
        {
            // Pausing stops this object's schedules and pauses the current voice only if it is
            // still playing.
            Schedule.pauseAllSchedule(this.gameObject);

            if (curSoundKey != null && Common.IsPlaySoundEffect(curSoundKey))
            {
                Common.PauseEffect(curSoundKey);
                isHaveSoundPlaying = true;
            }
        }
        else
        {
            // Resuming restarts the schedules and resumes only a voice that this method paused.
            Schedule.resumeAllAction(this.gameObject);

            if (isHaveSoundPlaying)
            {
                isHaveSoundPlaying = false;
                Common.ResumeEffect(curSoundKey);
            }
        }

    }

    public void OpenWindow(bool isHave)
    {
        UIPanel Panel = mGameMenu.GetComponent<UIPanel>();
        if (isHave)
        {
            // The menu panel's starting render queue is set to 300 when isHave is true and 4200
            // when false, which changes how NGUI orders it against other panels.
            Panel.startingRenderQueue = 300;
        }
        else
        {
            Panel.startingRenderQueue = 4200;
        }
    }



}
