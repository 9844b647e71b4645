/*
 * Runs a dress-up mini game in which the player picks clothing items from a scroll container and
 * the role puts them on. Initialize wires the scene objects and event handlers at awake, and
 * OnLoaded then slides the container and the role into view. Until the heart bar finishes, each
 * item key used for the first time adds 0.1 to the bar. When the bar raises its finish event, the
 * scene records progress and flies a star toward the back button. A returning player then gets the
 * next button and a bubble, while a first run plays a two-line scripted talk and loads the Main
 * scene.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class P004Scenes : PMiniGame {

    /// <summary>
    /// Raises the item click, drag, type-change and query events handled below; its local position
    /// is tweened between mEnterPos and mExitPos.
    /// </summary>
    protected ScrollContainer mScrollContainer;
    protected P004Role mRole;
    protected FingerTip mFingerTip;

    protected ParticleSystem bgParticle = null;

    protected RandomIdleController randomIdleController;

    /// <summary>
    /// Keys already counted toward progress, so putting the same item on again never moves the
    /// heart bar twice.
    /// </summary>
    protected List<string> mUsedScrollItemNameList;

    /// <summary>
    /// Set by the heart bar's finish handler; after that, CheckGameFinish still records keys but
    /// stops raising progress.
    /// </summary>
    protected bool mIsOkBtnShow = false;

    protected HeartProgressBar mHeartProgressBar;
    /// <summary>
    /// Grows by 0.1 per new item key and is clamped to 0..1 before it reaches the bar, so about ten
    /// distinct items fill it.
    /// </summary>
    protected float progress = 0;

    protected SpeakWindow speakWindow;

    // To support scenes without main camera, we decided to separate UI and Art scene.
    protected GameObject Art_Root;
    protected GameObject UI_Root;

    /// <summary>
    /// Captured from the container's layout position in Initialize; mExitPos lies 550 units to the
    /// right, where the container waits hidden.
    /// </summary>
    protected Vector3 mEnterPos = Vector3.zero;
    protected Vector3 mExitPos = Vector3.zero;

    /// <summary>
    /// Its collider is disabled while a show or hide runs and re-enabled in the completion
    /// callback, so a second tap cannot start an overlapping move.
    /// </summary>
    protected UIButton mBackTickBtn;
    /// <summary>
    /// Input gate: cleared after every handled item tap and restored 0.4 seconds later by
    /// OnChangeToCanMakeup.
    /// </summary>
    protected bool mCanMakeUp = true;

    /// <summary>
    /// Whether the container is in, or is moving in; the take-back button uses it to choose between
    /// hiding and showing.
    /// </summary>
    protected bool IsShow;
    /// <summary>
    /// Counts item applications; at three or more, a prompt sound plays if neither that sound nor a
    /// guide sound is already playing, and the count resets to zero.
    /// </summary>
    protected int playFinishSoundCount;
    protected NextBubble nextBubble;
    protected CheckPlayGuideSound mCheckPlayGuideSound;

    protected override PageNumber GetPageNum() {
        return PageNumber.P004;
    }

    /// <summary>
    /// Initialize runs here, so every lookup and handler exists before SuperStart and OnLoaded use
    /// them.
    /// </summary>
    protected override void SuperAwake() {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart() {
        base.SuperStart();

        AutoInitRightTopButton();
        AddNextBtnFinger();
        AutoInitFrameNews();
    }

    /// <summary>
    /// Starts the intro sound, then the delayed slide-in of the container and role; the scene's
    /// frame news is shown with no callback and no delay.
    /// </summary>
    protected override void OnLoaded() {
        base.OnLoaded();
        Common.PlaySoundEffect("P004:001");

        ScrollContainerMoveIn();
        ShowFrameNews(null, 0f);
    }

    protected override void OnExit() {
        base.OnExit();
    }

    protected override void SuperDestroy() {
        base.SuperDestroy();
    }

    private void Initialize() {

        // The role component is added at run time to the scene object named Quee; the later role
        // calls depend on this lookup succeeding.
        mRole = GameObject.Find("Quee").AddComponent<P004Role>();

        UI_Root = GameObject.Find("UI Root");
        Art_Root = GameObject.Find("Art");

        mCheckPlayGuideSound = gameObject.AddComponent<CheckPlayGuideSound>();

        nextBubble = WJUtils.FindComponent<NextBubble>(UI_Root, "nextBubble");

        speakWindow = WJUtils.FindComponent<SpeakWindow>(UI_Root, "SpeakWindow");
        // Must follow the speakWindow lookup, because ResetDressUp searches inside that window.
        ResetDressUp();
        speakWindow.gameObject.SetActive(true);

        mHeartProgressBar = WJUtils.FindComponent<HeartProgressBar>(UI_Root, "HeartProgressBar");
        // Finish handler: reports the event, flies the star, swaps the prompt sound for the finish
        // sound, updates the stored counts, score, hearts and progress values, and then branches
        // on whether this is a first run.
        mHeartProgressBar.AddFinish += delegate {
            WJUtils.UmengEvent("gameFinishFree", new string[] { "P004" });
            GameFinishFlyStar();
            Common.PlaySoundEffect("Common:004");
            if (Common.IsPlaySoundEffect("Common:015")) {
                Common.StopSoundEffect("Common:015");
            }
            Debug.Log(string.Format("收集了一颗星"));
            Singleton<GameProgressData>.Instance.AddEnterP004SceneCount();
            Singleton<GameProgressData>.Instance.AddEnterP004Score();

            // Blocks further progress and replaces the finger hint with the next button.
            mIsOkBtnShow = true;
            nextButton.SetActive(true);
            mFingerTip.gameObject.SetActive(false);
            mFingerTip.EnableTip = false;

            // Returning players get the next-button finger and a bubble whose click goes to
            // OnClickNextBtn; a first run goes straight to the scripted talk in FirstEnter.
            if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
                SetNextBtnFinger(true);
                nextBubble.gameObject.SetActive(true);
                nextBubble.ShowBubble();
                nextBubble.Click += OnClickNextBtn;
            }
            else {
                FirstEnter();
            }
            Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
            Singleton<GameProgressData>.Instance.SaveAddInfection(1);
            Singleton<GameProgressData>.Instance.SaveInfection(20);
        };

        mScrollContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "DressUpScrollContainer").GetComponent<ScrollContainer>();
        // Any touch on an item switches the finger hint off; OnTypeChange switches it back on.
        mScrollContainer.OnItemTouchBegin += delegate {
            mFingerTip.EnableTip = false;
        };

        mScrollContainer.OnItemTouchEnd += delegate (ScrollItem sender) {
        };
        mScrollContainer.OnItemClick += OnSelectedItem;
        mScrollContainer.OnItemDragOut += OnDragOutItem;
        mScrollContainer.OnQueryItem += QueryScrollItemKeyByType;
        mScrollContainer.OnTypeChange += OnTypeChange;
        mScrollContainer.ResolveDifferentType += OnLoadDifferentType;
        mScrollContainer.OnTypeScrollView += OnChangeTypeScrollView;

        mBackTickBtn = WJUtils.FindComponent<UIButton>(mScrollContainer.gameObject, "button_takeback");
        mBackTickBtn.GetComponent<BoxCollider>().enabled = false;
        // The collider is disabled at once and re-enabled only in the show or hide callback, so
        // rapid taps are ignored until the move ends.
        mBackTickBtn.onClick.Add(new EventDelegate(
            () => {
                mBackTickBtn.GetComponent<BoxCollider>().enabled = false;
                if (IsShow) {
                    ScrollMoveOut();
                }
                else {
                    ScrollMoveIn();
                }
            }));
        // The container is parked at the exit position right away, so the first frame shows it off
        // screen until ScrollContainerMoveIn runs.
        mEnterPos = mScrollContainer.transform.localPosition;
        mExitPos = mEnterPos + new Vector3(550f, 0, 0);
        mScrollContainer.transform.localPosition = mExitPos;

        mFingerTip = WJUtils.FindGameObjectByNameInAllChildren(mScrollContainer.gameObject, "finger").GetComponent<FingerTip>();
        // Fetched rather than added, so a RandomIdleController must already be on this object; its
        // trigger drives RandomAnimation.
        randomIdleController = gameObject.GetComponent<RandomIdleController>();

        randomIdleController.OnTrigger += RandomAnimation;
        randomIdleController.isEnable = true;

        mUsedScrollItemNameList = new List<string>();
    }

    /// <summary>
    /// Tweens the container's local position to mEnterPos through a getter and setter over 0.3
    /// seconds, after a 0.6 second delay. On completion it enables the take-back button, marks the
    /// container shown, and runs OnTypeChange for the current tab so the finger, look-at and ads
    /// match it. The role moves from 0.4 to 0.7 seconds, so it is still settling when the container
    /// starts at 0.6 seconds.
    /// </summary>
    private void ScrollContainerMoveIn() {
        Tween an = DOTween.To(() => {
            return mScrollContainer.transform.localPosition;
        }, pos => {
            mScrollContainer.transform.localPosition = pos;
        }, mEnterPos, 0.3f).
        SetEase(Ease.OutSine).
        SetDelay(0.6f).
        OnStart(() => {
            Common.PlaySoundEffect("Common:14");
        }).
        OnComplete(() => {
            mBackTickBtn.GetComponent<BoxCollider>().enabled = true;
            IsShow = true;
            mScrollContainer.MoveComplete();
            OnTypeChange(mScrollContainer.CurItemType);
            mFingerTip.EnableTip = true;
            mRole.SetActiveTrueArrow();
        });

        an = mRole.transform.DOMove(new Vector3(-0.28f, 0.14f, 0.975f), 0.3f).SetDelay(0.4f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// IsShow is set before the animation starts, so a toggle reads the target state even while the
    /// move is still running.
    /// </summary>
    protected void ScrollMoveIn() {
        IsShow = true;
        mScrollContainer.Show(() => {
            mBackTickBtn.GetComponent<BoxCollider>().enabled = true;
        });
    }

    protected void ScrollMoveOut() {
        IsShow = false;
        mScrollContainer.Hide(() => {
            mBackTickBtn.GetComponent<BoxCollider>().enabled = true;
        });
    }

    /// <summary>
    /// Acts on a tapped or dragged item according to its state, then locks input for 0.4 seconds
    /// whatever the state was. A Normal or New item is put on the role, with an animation, a
    /// particle, sounds and progress. A Selected item is taken off unless it is a paintbrush, a
    /// Locked item opens the costume store, and a GetFree item starts a reward video.
    /// </summary>
    protected void OnSelectedItem(ScrollItem sender) {
        string itemTypeStr = sender.Template.Type;
        if (mCanMakeUp) {
            switch (sender.CurState) {
                case ScrollItem.State.Normal:
                case ScrollItem.State.New:
                    // Example: the third item put on plays the prompt sound when nothing else is
                    // playing, stopping the intro sound first if needed, and the count restarts
                    // from zero.
                    playFinishSoundCount++;
                    if (playFinishSoundCount >= 3 && !Common.IsPlaySoundEffect("Common:015") && !mCheckPlayGuideSound.IsPlayGuideSound()) {
                        if (Common.IsPlaySoundEffect("P004:001")) {
                            Common.StopSoundEffect("P004:001");
                        }
                        Common.PlaySoundEffect("Common:015");
                        playFinishSoundCount = 0;
                    }

                    mScrollContainer.RefreshCurScrollList();
                    // The type string is converted to the role's enum, and the item key is put on
                    // with the final argument set to true.
                    QueenRole.E_DressUpTye eDressUpTye = QueenRole.ConversionDressUpToEnum(itemTypeStr);
                    mRole.PutonDress(eDressUpTye, sender.Template.key, true);
                    //随机播表演动画
                    if (itemTypeStr == "Clothes" || itemTypeStr == "Dress" || itemTypeStr == "Floral") {
                        // Random.Range with integer bounds excludes the upper bound, so tops play
                        // Show_01 or Show_02 and lower-body items play Show_03 or Show_04.
                        // GoBackNormalIdle is subscribed only when PlayAnimation reports success.
                        string animationName = "Show_0" + Random.Range(1, 3);
                        bool isPlaySuccess = mRole.OldAnimatorEntity.PlayAnimation(animationName, 0.1f, 1, 1, false);
                        if (isPlaySuccess) {
                            mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
                        }
                    }
                    else if (itemTypeStr == "Skirt" || itemTypeStr == "Socks" || itemTypeStr == "Shoes") {
                        string animationName = "Show_0" + Random.Range(3, 5);
                        bool isPlaySuccess = mRole.OldAnimatorEntity.PlayAnimation(animationName, 0.1f, 1, 1, false);
                        if (isPlaySuccess) {
                            mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
                        }
                    }
                    // The drop particle is parented to the role and removed after 5 seconds by
                    // WJAutoDestroy.
                    Transform trans = WJUtils.InstantiatePrefab("Particles/P004/P004_Down", mRole.gameObject).transform;
                    trans.gameObject.AddComponent<WJAutoDestroy>().Delay = 5.0f;

                    Common.PlaySoundEffect("Common:003");

                    Common.PlaySoundEffect("Common:025");

                    // Idle tricks stay off while a show animation plays; GoBackNormalIdle switches
                    // them back on when it completes.
                    randomIdleController.isEnable = false;
                    CheckGameFinish(sender.Template.key);
                    break;
                case ScrollItem.State.Selected:
                    mScrollContainer.RefreshCurScrollList();
                    // Paintbrush items are not removed on a second tap; only the list is
                    // refreshed.
                    if (!sender.Template.IsPaintbrush) {
                        mRole.TakeoffDress(itemTypeStr);
                    }
                    break;
                case ScrollItem.State.Locked:
                    Store.ShowMiniStore(Store.StoreType.Costumes);
                    break;
                case ScrollItem.State.GetFree:
                    // The item is marked locked before the reward video starts; the video call
                    // receives the item's free key.
                    sender.isLockState = true;
                    WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, true);
                    break;
                case ScrollItem.State.Costed:
                    break;
                case ScrollItem.State.LevelLimit:
                    break;
            }

            mCanMakeUp = false;
            // CancelInvoke drops any pending unlock, so only one OnChangeToCanMakeup is ever
            // queued and the lock always lasts the full 0.4 seconds from the last handled tap.
            CancelInvoke("OnChangeToCanMakeup");
            Invoke("OnChangeToCanMakeup", 0.4f);
        }
    }

    protected void OnChangeToCanMakeup() {
        mCanMakeUp = true;
    }

    /// <summary>
    /// Dragging an item out of the list counts as a tap, including the input lock.
    /// </summary>
    protected void OnDragOutItem(ScrollItem sender) {
        OnSelectedItem(sender);
    }

    /// <summary>
    /// Switches the finger hint off and back on, so it ends up enabled for the new tab, and turns
    /// the role back to its starting angle. Ads are hidden only while the Shoes tab is open.
    /// </summary>
    protected void OnTypeChange(string typeString) {
        mFingerTip.EnableTip = false;
        mFingerTip.EnableTip = true;
        mRole.ResetLookAt();
        if (typeString == "Shoes") {
            HideAds();
        }
        else {
            ShowAds();
        }
    }


    /// <summary>
    /// Lays out a list cell when it loads. Only Dress items with a non-empty PropIcon show the prop
    /// sprite. Keys Dress_28 to Dress_40 get hand-set icon offsets and prop sizes, and most of them
    /// also get an OnResetScale handler that resizes the icon. Any other dress with a prop keeps
    /// its icon 5 units up and has its prop size halved.
    /// </summary>
    protected void OnLoadDifferentType(ScrollItem sender) {

        var iconGo = WJUtils.FindGameObjectByName(sender.gameObject, "Icon");
        var tPropSprite = WJUtils.FindGameObjectByName(sender.gameObject, "prop").GetComponent<UISprite>();
        var itemKey = sender.Template.key;

        if (sender.Template.Type == "Dress" && sender.Template.PropIcon != string.Empty) {
            tPropSprite.gameObject.SetActive(true);
            tPropSprite.spriteName = sender.Template.PropIcon;
            tPropSprite.MakePixelPerfect();
            Debug.Log("<color=yellow>   itemKey ===11111====  </color>" + itemKey);
            switch (itemKey) {
                case "Dress_28":
                case "Dress_29":
                    iconGo.transform.localPosition = new Vector3(0.000f, 15.46f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(50, 50);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0.0f, -17, 0f);
                    tPropSprite.width = 50;
                    tPropSprite.height = 47;
                    break;
                case "Dress_30":
                    iconGo.transform.localPosition = new Vector3(0f, 5f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(61, 61);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -17, 0f);
                    tPropSprite.width = 46;
                    tPropSprite.height = 43;
                    break;
                case "Dress_31":
                    iconGo.transform.localPosition = new Vector3(0f, 6.05f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(59, 59);
                    };
                    tPropSprite.transform.localPosition = new Vector3(-0.84f, -12.23f, 0f);
                    tPropSprite.width = 42;
                    tPropSprite.height = 40;
                    break;
                case "Dress_32":
                    iconGo.transform.localPosition = new Vector3(0f, 11.98f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(47, 47);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -11.64f, 0f);
                    tPropSprite.width = 44;
                    tPropSprite.height = 41;
                    break;
                case "Dress_33":
                    iconGo.transform.localPosition = new Vector3(0f, 16.34f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(41, 41);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -15.7f, 0f);
                    tPropSprite.width = 44;
                    tPropSprite.height = 41;
                    break;
                case "Dress_34":
                    iconGo.transform.localPosition = new Vector3(0f, 16.45f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(40, 40);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -15.24f, 0f);
                    tPropSprite.width = 46;
                    tPropSprite.height = 43;
                    break;
                case "Dress_35":
                    iconGo.transform.localPosition = new Vector3(0f, 19.2f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(40, 40);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -11.7f, 0f);
                    tPropSprite.width = 44;
                    tPropSprite.height = 41;
                    break;
                case "Dress_36":
                    // Dress_36 keeps its icon position and size; only the prop sprite is moved and
                    // resized.
                    tPropSprite.transform.localPosition = new Vector3(0f, -17f, 0);
                    tPropSprite.width = 41;
                    tPropSprite.height = 39;
                    break;
                case "Dress_37":
                    iconGo.transform.localPosition = new Vector3(0f, 6.39f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(56, 56);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -12.35f, 0f);
                    tPropSprite.width = 46;
                    tPropSprite.height = 43;
                    break;
                case "Dress_38":
                    iconGo.transform.localPosition = new Vector3(0f, 20f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(30, 30);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -12.15f, 0f);
                    tPropSprite.width = 43;
                    tPropSprite.height = 39;
                    break;
                case "Dress_39":
                    iconGo.transform.localPosition = new Vector3(0f, 5f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(60, 60);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -17f, 0f);
                    tPropSprite.width = 42;
                    tPropSprite.height = 40;
                    break;
                case "Dress_40":
                    iconGo.transform.localPosition = new Vector3(0f, 19.68f, 0f);
                    sender.OnResetScale += a => {
                        iconGo.GetComponent<UISprite>().SetDimensions(35, 35);
                    };
                    tPropSprite.transform.localPosition = new Vector3(0f, -14.48f, 0f);
                    tPropSprite.width = 41;
                    tPropSprite.height = 39;
                    break;
                default:
                    iconGo.transform.localPosition = new Vector3(0f, 5f, 0f);
                    // The int cast truncates, so a prop of 45 by 41 becomes 22 by 20.
                    tPropSprite.width = (int)(tPropSprite.width * 0.5f);
                    tPropSprite.height = (int)(tPropSprite.height * 0.5f);
                    break;
            }
        }
        else {
            tPropSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Springs the newly selected tab page to a fixed position with strength 3, but only when that
    /// page already carries a SpringPanel.
    /// </summary>
    protected void OnChangeTypeScrollView(ScrollCheckBox scrollCheckBox) {
        GameObject page = scrollCheckBox.TargetPage;
        if (page.GetComponent<SpringPanel>() != null) {
            SpringPanel.Begin(page, new Vector3(17f, 307f, 0f), 3.0f);
            page.GetComponent<SpringPanel>().enabled = true;
        }
    }

    /// <summary>
    /// Returns the key stored in progress data for this role and item type, so the container can
    /// tell which item is currently worn.
    /// </summary>
    protected string QueryScrollItemKeyByType(string itemTypeStr) {
        return Singleton<GameProgressData>.Instance.QueryDress(mRole.RoleKey, itemTypeStr);
    }

    /// <summary>
    /// Example: at progress 0.3, a first use of Dress_28 stores the key and sets the bar to 0.4;
    /// using Dress_28 again changes nothing.
    /// </summary>
    protected void CheckGameFinish(string scrollItemKey) {
        if (!mUsedScrollItemNameList.Contains(scrollItemKey)) {
            mUsedScrollItemNameList.Add(scrollItemKey);

            if (!mIsOkBtnShow) {
                progress += .1f;
                mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0, 1));
                if (mHeartProgressBar.GetCurProgressBarValue() >= .7f) {

                }
            }
        }
    }

    /// <summary>
    /// Staged reward animation run through Schedule. At 2.6 seconds the star appears, and at 2.9
    /// seconds it flies to the Goback button over one second while the second sprite appears. The
    /// second sprite's move is scheduled at 3.4 seconds with a further 0.5 second delay, so it
    /// starts at about 3.9 seconds.
    /// </summary>
    protected void GameFinishFlyStar() {
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "general_GameStar_flyout").SetActive(true);
        GameObject star = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly");
        GameObject fly_01 = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly_1");
        GameObject home = WJUtils.FindGameObjectByName(mGameMenu, "Goback");
        Common.PlaySoundEffect("Common:031");
        Schedule.scheduleOnce(gameObject, a => {
            star.SetActive(true);
            Schedule.scheduleOnce(gameObject, c => {
                star.transform.DOMove(home.transform.position, 1.0f).SetEase(Ease.Linear);
                fly_01.SetActive(true);
                Schedule.scheduleOnce(gameObject, b => {
                    fly_01.transform.DOMove(home.transform.position, 1.0f).SetEase(Ease.Linear).SetDelay(0.5f);
                }, 0.5f);
            }, 0.3f);
        }, 2.6f);
    }

    /// <summary>
    /// The background particle plays at the touch point, converted from screen to world space
    /// through the UI camera, and follows it in OnTouchBgMoving until OnTouchBgEnd stops it.
    /// </summary>
    protected void OnTouchBgBegin(NGUIEventDelegate eventDelegate) {
        bgParticle.Play();
        bgParticle.transform.position = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
    }

    protected void OnTouchBgMoving(NGUIEventDelegate eventDelegate) {
        bgParticle.transform.position = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
    }

    protected void OnTouchBgEnd(NGUIEventDelegate eventDelegate) {
        bgParticle.Stop();
    }

    /// <summary>
    /// Random tricks run only while Idle is playing on layer 0; Random.Range(1, 4) picks Spec_01,
    /// Spec_02 or Spec_03.
    /// </summary>
    protected void RandomAnimation() {
        if (mRole.OldAnimatorEntity.IsPlaying("Idle", 0)) {
            string animationName = "Spec_0" + Random.Range(1, 4);
            mRole.OldAnimatorEntity.PlayAnimation(animationName, 0.1f, 1, 1, true);
            mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
        }
    }

    protected void GoBackNormalIdle() {
        // Unsubscribing first means each subscription fires once, so completed animations never
        // stack up repeated idle calls.
        mRole.OldAnimatorEntity.OnAnimationCompleted -= GoBackNormalIdle;
        mRole.OldAnimatorEntity.PlayAnimation("Idle", 0.1f, 1, 1, true);
        randomIdleController.isEnable = true;
    }

    /// <summary>
    /// During a first run the next button does nothing, because the scripted talk loads the next
    /// scene itself.
    /// </summary>
    protected override void OnClickNextBtn() {
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {

        }
        else {
            base.OnClickNextBtn();
        }
    }

    /// <summary>
    /// 0 while the first line is shown and 1 once the second line is; OnClickSpeakWindow reads it
    /// to decide what a tap does.
    /// </summary>
    int talkIndex = 0;
    /// <summary>
    /// First-run timeline: hides the arrow and the container, opens the speak window and turns the
    /// light. At 3 seconds it enables the mouth and starts the voice, and at 12 seconds it switches
    /// to the second line. About 9 seconds after that, roughly 21 seconds in, it sets FirstTime to
    /// 4 and loads Main through the loading scene.
    /// </summary>
    protected void FirstEnter() {
        mRole.arrow.gameObject.SetActive(false);
        ScrollMoveOut();
        PrefabSingleton<GameUtils>.Instance.invokEvent("ShowSpeakWindow");
        WJUtils.FindGameObjectByName(Art_Root, "Directional light").transform.localEulerAngles = new Vector3(17.25f, -41.72f, -102.2f);
        speakWindow.AddCallBack(OnClickSpeakWindow);
        Schedule.scheduleOnce(gameObject, delegate (float obj) {
            speakWindow.GetComponentInChildren<MouthTip>().CanSpeak = true;
            Common.PlaySoundEffect("P000:003");
        }, 3.0f);

        speakWindow.Talk("talk_003");
        Schedule.scheduleOnce(gameObject, obj => {
            talkIndex++;
            Common.StopSoundEffect("P000:003");
            Common.PlaySoundEffect("P000:004");
            speakWindow.Talk("talk_004");
            Schedule.scheduleOnce(gameObject, obj2 => {

                GameProgressData.FirstTime = 4;
                GotoScene("Main", "LoadingScene");
            }, 9.0f);
        }, 12f);
    }

    public void OnClickSpeakWindow() {
        Common.PlaySoundEffect("Common:003");
        // Cancels every pending step of the timeline before acting, so a tap never lets the old
        // timers fire as well.
        Schedule.stopAllSchedule(gameObject);
        // A tap on the first line jumps to the second line with its own 9 second timer; a tap on
        // the second line hides the window and loads Main at once.
        if (talkIndex == 0) {
            talkIndex = 1;
            speakWindow.Talk("talk_004");

            Common.StopSoundEffect("P000:003");
            Common.PlaySoundEffect("P000:004");

            Schedule.scheduleOnce(gameObject, obj2 => {
                Common.StopSoundEffect("P000:004");
                speakWindow.Hide(() => {

                    GameProgressData.FirstTime = 4;
                    GotoScene("Main", "LoadingScene");
                }, true);
            }, 9.0f);
        }
        else if (talkIndex == 1) {
            Common.StopSoundEffect("P000:004");
            speakWindow.Hide(() => {
                GameProgressData.FirstTime = 4;
                GotoScene("Main", "LoadingScene");
            }, true);
        }
    }

    /// <summary>
    /// Replaces the Quee model inside the speak window with a fresh prefab instance at the old
    /// local position and scale. It then gives the new instance the speaking animator controller
    /// and adds the role, animator, floral and mouth components that the talk uses.
    /// </summary>
    protected void ResetDressUp() {

        GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(speakWindow.gameObject, "Quee");
        Debug.Log(" <color=yellow> OnEnable  </color> ");

        Vector3 pos = obj.transform.localPosition;
        Vector3 scale = obj.transform.localScale;
        Destroy(obj);

        GameObject newObj = WJUtils.InstantiatePrefab("Entities/Character/Prefab/Quee", WJUtils.FindGameObjectByName(speakWindow.gameObject, "content"));
        newObj.transform.localPosition = pos;
        newObj.transform.localScale = scale;
        newObj.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Entities/Character/Animation/p001/SpeakRole");
        newObj.AddComponent<QueenRole>();
        newObj.AddComponent<CustomAnimator>();
        newObj.AddComponent<HandFloral>();
        newObj.AddComponent<MouthTip>();

    }

}
