/*
 * A dance scene with two phases. In ARRANGE the player fills the display bar with action icons
 * from p001ScrollLayer by clicking or dragging. The Next button appears once enough slots are
 * filled. OnClickNext switches to DANCE, which computes the action kinds and per-slot times,
 * starts the dance and removes the arranging UI. Events registered through GameUtils then drive
 * the rest. "autoDance" slides in the container and progress bar and hands danceTimeDic to
 * ProgressTime subscribers. "DanceEnd" saves, awards fans by P001Scenes.gameIndex and opens the
 * phone window. JumpDance skips to that end, and PauseDance toggles playback.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneManual_ : SceneBase_
{
    public enum DanceState
    {
        ARRANGE,
        DANCE
    }
    
    protected DirectorManual_ roleController;

    public ScrollLayer p001ScrollLayer;
    public ScrollLayer container;
    public DisplayBar bar;

    protected DanceState state;

    protected FingerTip mFingerTip;
    protected FingerTip mFingerTip_01;

    /// <summary>
    /// Formation used when durations are looked up. ChangeState flips it between Formation1 and
    /// Formation2 while CalculateActionTime walks the slots.
    /// </summary>
    private AnimationManager.TeamType mState = AnimationManager.TeamType.Formation1;

    private int kindNum;

    protected bool pause;

    private ScrollItem lastScrollItem;

    /// <summary>
    /// Overwritten in ARRANGE by switchNextButton with 8 or 4, depending on the purchase check.
    /// </summary>
    public int enableNextNum = 4;

    [HideInInspector]
    public Dictionary<int, float> danceTimeDic = new Dictionary<int, float>();

    protected BarItem data;

    public int KindNum
    {
        get { return kindNum; }
        set { kindNum = value; }
    }
    
    public override void Start()
    {
        GameUtils.ASSERT(p001ScrollLayer != null, "P001ScrollLayer null");
        GameUtils.ASSERT(container != null, "container null");
        GameUtils.ASSERT(bar != null, "bar null");

        // These lookups run before base.Start(), so roleController and both finger tips are
        // assigned before the base class starts.
        roleController = gameObject.GetComponent<DirectorManual_>();
        mFingerTip = WJUtils.FindComponent<FingerTip>(container.gameObject, "finger");
        mFingerTip_01 = WJUtils.FindComponent<FingerTip>(p001ScrollLayer.gameObject, "finger");
        base.Start();

    }

    
    protected override void Init()
    {
        base.Init();
        
		// sideEvent wires the bar and scroll layers, then addEvent registers the named game
		// events.
		sideEvent();

        addEvent();

        roleController.mRole.LoadDiffenertDree();

    }

    protected void addEvent()
    {
        // "enableScroll" and "disableScroll" are registered with empty handlers.
        PrefabSingleton<GameUtils>.Instance.addEvent("enableScroll", delegate ()
        {

        });
        PrefabSingleton<GameUtils>.Instance.addEvent("disableScroll", delegate ()
        {
            
        });
        PrefabSingleton<GameUtils>.Instance.addEvent("showNextButton", delegate ()
        {
            switchNextButton();
        });

        PrefabSingleton<GameUtils>.Instance.addEvent("autoDance", delegate ()
        {

            roleController.autoDance();

            // The jump button is offered only when this is not the first run of the main scene.
            if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
            {
                pbase.GetComponent<P001Base>().ShowJumpDanceNextBtn();
            }

            Singleton<GameProgressData>.Instance.SetDress("1001", "GymEffect", string.Empty);

            container.gameObject.SetActive(true);
            Common.PlaySoundEffect("Common:14");

            var container00 = container.gameObject.GetComponent<KeepSideWidget>();
            // The finger hint is enabled only once the container has finished sliding in.
            container00.MoveIn(0.5f, DG.Tweening.Ease.InOutBack, delegate {
                mFingerTip.EnableTip = true;
                container.MoveComplete();
            }, 0f);

            danceProgressBar.gameObject.SetActive(true);
            var danceProgress00 = danceProgressBar.GetComponent<KeepSideWidget>();

            // Subscribers receive the slot times before the progress bar slides in.
            if (ProgressTime != null)
            {
                ProgressTime(danceTimeDic);
            }
            danceProgress00.MoveIn(0.5f, DG.Tweening.Ease.InOutBack, delegate { }, 0f);
            
        });

        PrefabSingleton<GameUtils>.Instance.addEvent("DanceEnd", delegate ()
        {
            Debug.Log("结束了");
            GameObject UIRoot =GameObject.Find("UI Root");
            ParticleSystem m001cheerParticleSystem = WJUtils.FindComponent<ParticleSystem>(UIRoot, "P001_Cheer");
            m001cheerParticleSystem.Play();
            roleController.saveData();
            pbase.GetComponent<P001Base>().HideBox();
            
            var danceProgress00 = danceProgressBar.GetComponent<KeepSideWidget>();
            // The offset is zeroed before MoveOut.
            danceProgress00.offset = Vector2.zero;
            danceProgress00.MoveOut(0.5f, DG.Tweening.Ease.InOutBack, delegate {
                Common.PlaySoundEffect("P001:003");
                // Two timers start after the progress bar leaves: an empty one at 2s, and the
                // phone window at 3s.
                Schedule.scheduleOnce(gameObject, delegate (float a) {
                    
                }, 2f);


                Schedule.scheduleOnce(gameObject, delegate (float a) {
                    PhoneWindow.ShowPhoneWindow(pbase, delegate (int b) {});

                }, 3f);
            }, 0f);
            // Scores immediately, without waiting for the slide-out.
            AddScore();
        });
    }

    protected void sideEvent()
    {
        if (bar == null)
        {
            Debug.Log("1#");
        }
        if (roleController == null)
        {
            Debug.Log("2#");
        }
        // Every change in the bar is forwarded to roleController.dance.
        bar.changeCallBack += roleController.dance;
        
        p001ScrollLayer.OnItemClick += OnClickItem;
        
        p001ScrollLayer.OnItemDraMove += OnMovingItem;
        p001ScrollLayer.OnItemMoveEnd += OnMoveEnd;
        p001ScrollLayer.OnItemBack += Onback;
        p001ScrollLayer.OnQueryItem += QueryScrollItemKeyByType;

        container.OnItemClick += OnClickItem;
        container.OnQueryItem += QueryScrollItemKeyByType;

        // The bar is placed at the top edge and slides in after 0.5s. The scroll layer follows
        // after 0.4s and is told MoveComplete when its slide ends.
        KeepSideWidget widget = bar.gameObject.GetComponent<KeepSideWidget>();
        if (widget)
        {
            widget.PlaceToSide(UIAnchor.Side.Top, false);
            widget.MoveIn(0.5f, Ease.InOutBack, null, 0.5f);
        }

        widget = p001ScrollLayer.gameObject.GetComponent<KeepSideWidget>();
        widget.MoveIn(0.5f, Ease.InOutBack, delegate (KeepSideWidget a)
        {
            p001ScrollLayer.MoveComplete();
        }, 0.4f);
    }

    protected void danceState()
    {
        List<int> list = new List<int>();
        // The bar order is a list of action indices, one per filled slot, and it feeds both
        // calculations before the dance starts.
        list = bar.getOrder();

        CalculateActionKind(list);
        CalculateActionTime(list);
        isPlaying = true;
        roleController.startDance(list, GameProgressData.CurrentVideoIndex);
        bar.Enabled = false;
        pbase.nextButton.SetActive(false);

        KeepSideWidget widget = bar.gameObject.GetComponent<KeepSideWidget>();
        widget.MoveOut(0.5f, Ease.InOutBack, delegate (KeepSideWidget a) {
            // Once the bar has slid out it is destroyed, and the scroll layer is destroyed after
            // dropping 400 units. The arranging UI is gone after this.
            Destroy(bar.gameObject);
        }, 0.4f);
        bar.stopSliderAnimation();

        p001ScrollLayer.transform.DOLocalMoveY(-400, 0.8f).OnComplete(delegate () {
            Destroy(p001ScrollLayer.gameObject);
        });

    }

    /// <summary>
    /// 切换下一步按钮
    /// </summary>
    protected void switchNextButton()
    {
        switch (state)
        {
            case DanceState.ARRANGE:
                // 8 slots when the purchase check on the Actions and GetAll store items passes,
                // otherwise 4. With 4, for example, Next appears at the fourth filled slot.
                enableNextNum = WJUtils.IsInAppPurchased(StoreTemplate.Tem("Actions").IapId, StoreTemplate.Tem("GetAll").IapId)? 8:4;
                if (bar.getCurrentItemNum() >= enableNextNum)
                {
                    P001Base.isShowNextBtnFirst = true;
                    pbase.nextButton.SetActive(true);
                }
                else
                {
                    pbase.nextButton.SetActive(false);
                }
                break;

            case DanceState.DANCE:
                // During DANCE the button stays visible; OnClickNext then leaves for "Select".
                pbase.nextButton.SetActive(true);
                break;
            default:
                break;

         }
        

    }

    /// <summary>
    /// Adds the clicked action to the bar only while it has room, then resets the role animations.
    /// The previously clicked icon's tween is killed and its scale restored. A newly clicked icon
    /// pops to 1.2× and back (two 0.2s yoyo loops), while a repeat click gets no pop. The role
    /// preview dance is scheduled a moment later.
    /// </summary>
    private void ClickLayer(ScrollLayer layer, ScrollItem sender)
    {
         layer.RefreshCurScrollList();
         if (!bar.isFull())
        {
            Common.PlaySoundEffect("Common:001");
            bar.currentSliderDuration = roleController.getAnimationDuration(sender.index);
            bar.changeItemClick(sender.CloneIcon().gameObject, sender.index);
            switchNextButton();
        }
         roleController.mRole.AllRestartAnimation();
        roleController.mRole.ResetIdle();
        if (lastScrollItem != null)
        {
            DOTween.Kill(lastScrollItem.transform);
            lastScrollItem.transform.localScale =Vector3.one;
        }
        if(lastScrollItem != sender)
        {
            DOTween.Kill(sender.transform);
            DOTween.To(delegate () {
                return sender.transform.localScale;
            }, delegate (Vector3  sc) {
                sender.transform.localScale = sc;
            }, 1.2f * Vector3.one, 0.2f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo).SetTarget(sender.transform);
        }
        lastScrollItem = sender;
        Schedule.scheduleOnce(gameObject, delegate (float a) {
            roleController.dance(sender.index, true);
        }, 0.001f);
    }

    private void ClickContainer(ScrollLayer layer, ScrollItem sender)
    {
        // In DANCE a click hides the finger hint and only plays the particle for the item's key.
        mFingerTip.EnableTip = false;

        container.RefreshCurScrollList();
        roleController.playParticle(sender.key);

        

    }

    //点击想要放置的动作图标
    private void OnClickItem(ScrollItem sender)
    {
        // New, Normal and Selected items are usable. GetFree starts a reward video for the item,
        // and Locked opens the actions store.
        if (sender.CurState == ScrollItem.State.New || sender.CurState == ScrollItem.State.Normal || sender.CurState == ScrollItem.State.Selected)
        {
            // The choice is stored as the first role's dress for this item type before dispatching
            // by phase.
            Singleton<GameProgressData>.Instance.SetDress(roleController.mRole.mFirstRole.GetComponent<QueenRole>().RoleKey, sender.Template.Type.ToString(), sender.Template.key);
            p001ScrollLayer.SetIsNewSign(sender.Template.key, false);

            switch (state)
            {
                case DanceState.ARRANGE:
                    ClickLayer(p001ScrollLayer, sender);
                    break;

                case DanceState.DANCE:
                    ClickContainer(container, sender);
                    break;
                default:
                    break;
            }
        }
        else if (sender.CurState == ScrollItem.State.GetFree)
        {
            sender.isLockState = true;
            WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey,true);
        }
        else if (sender.CurState == ScrollItem.State.Locked)
        {
            Store.ShowMiniStore(Store.StoreType.Actions);
        }
    }
        
    //拖拽到底部一瞬间
    private void OnMovingItem(ScrollItem sender, Vector3 collisionPos)
    {
        if (sender.CurState == ScrollItem.State.New || sender.CurState == ScrollItem.State.Normal)
        {
            p001ScrollLayer.SetIsNewSign(sender.Template.key, false);
        }
        // Remembers which bar slot, if any, the dragged icon currently overlaps.
        data = bar.isCollided();
    }

    //拖拽结束
    private bool OnMoveEnd(ScrollItem sender, Vector3 collisionPos)
    {
        // The drag counts as a drop only when a slot was hit in OnMovingItem.
        return data != null;
    }

    //拖拽放回原处
    private void Onback(ScrollItem sender)
    {
        
        // With a hit slot, its icon, index and slider duration are replaced by the dragged item.
        if (data)
        {
            bar.changeItem(sender.mIcon.gameObject, data, sender.index);
            bar.currentSliderDuration = roleController.getAnimationDuration(sender.index);
            sender.CloneIcon(true);
        }

        switchNextButton();
    }

    protected string QueryScrollItemKeyByType(string itemTypeStr)
    {
       // The current selection per type is read from the first role's saved dress.
       return Singleton<GameProgressData>.Instance.QueryDress(roleController.mRole.mFirstRole.GetComponent<QueenRole>().RoleKey, itemTypeStr);
 
    }
    public void OnClickNext()
    {
        switch (state)
        {
            case DanceState.ARRANGE:
                
                state = DanceState.DANCE;
                danceState();
                break;
            case DanceState.DANCE:
                
                pbase.GotoScene("Select", "LoadingScene");
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// 2、分数更新系统：选好每个小孩的动作，在视频播放完毕后，手机弹屏
    /// </summary>
    protected void AddScore()
    {
        // gameIndex 1 gives 1000–1299 fans, 2 gives 3000–3299, and 3 gives 10000 or 10001 (the
        // upper bound is excluded). Any other value leaves score at 0, and nothing is saved.
        int chooseNum = P001Scenes.gameIndex;
        int score = 0;
        if (chooseNum.Equals(1))
        {
            score = UnityEngine.Random.Range(1000, 1300);
            Singleton<GameProgressData>.Instance.AddEnterP001_001Score();
        }
        else if (chooseNum.Equals(2))
        {
            score = UnityEngine.Random.Range(3000, 3300);
            Singleton<GameProgressData>.Instance.AddEnterP001_002Score();
        }
        else if (chooseNum.Equals(3))
        {
            score = UnityEngine.Random.Range(10000, 10002);
            Singleton<GameProgressData>.Instance.AddEnterP001_003Score();
        }
        if(score!=0)
        {
            Singleton<GameProgressData>.Instance.SaveFans(score);
        }
      }

    /// <summary>
    /// Action indices fall into groups: below 5 is group 1, 5–11 is group 2, 12–13 is group 3, and
    /// 14 or more belongs to none. KindNum grows by the number of distinct groups used, e.g.
    /// [2,7,3,12] adds 3. It adds to the current value rather than resetting it.
    /// </summary>
    protected void CalculateActionKind(List<int> reArrange)
    {

        Dictionary<int, bool> actionDic = new Dictionary<int, bool>();

        for (int i = 1; i < 4; i++)
        {
            actionDic.Add(i, false);
        }

        for (int i = 0; i < reArrange.Count; i++)
        {
            if (reArrange[i] < 5)
            {
                actionDic[1] = true;
            }
            else if (reArrange[i] < 12)
            {
                actionDic[2] = true;
            }
            else if (reArrange[i] < 14)
            {
                actionDic[3] = true;
            }
        }

        for (int i = 1; i < 4; i++)
        {
            if (actionDic[i])
            {
                KindNum++;
            }
        }
        P001Base.aniKindNum = KindNum;

    }

   

    /// <summary>
    /// Slots 0–3 are always timed, which needs at least four entries. Slots 4–7 are timed when more
    /// than four are present, which then needs eight. The formation flips after slots 1 and 5.
    /// Slots 2 and 6 use va=2 and get 2.75s extra; e.g. with all indices under 12, slot 2 gets its
    /// duration plus 2.75s and slot 3 gets its plain duration.
    /// </summary>
    protected void CalculateActionTime(List<int> reArrange)
    {

        for (int i = 0; i < 2; i++)
        {
            GetDuration(reArrange, i, 1);
        }
        ChangeState();
        for (int i = 2; i < 4; i++)
        {
            if (i == 2)
            {
                GetDuration(reArrange, i, 2);
            }
            else
            {
                GetDuration(reArrange, i, 1);
            }
        }

        if (reArrange.Count > 4)
        {
            for (int i = 4; i < 6; i++)
            {
                GetDuration(reArrange, i, 1);
            }
            ChangeState();
            for (int i = 6; i < 8; i++)
            {
                if (i == 6)
                {
                    GetDuration(reArrange, i, 2);
                }
                else
                {
                    GetDuration(reArrange, i, 1);
                }
            }
        }
    }

    private void GetDuration(List<int> reArrange, int i, int va = 1)
    {

        // An index above 11 met while in Formation1 first flips to Formation2 and adds 2.75s × va
        // (2.75 or 5.5). Otherwise the extra is 2.75s × (va − 1).
        if (reArrange[i] > 11 && mState == AnimationManager.TeamType.Formation1)
        {
            ChangeState();
            danceTimeDic.Add(i, roleController.mRole.GetAnimationDuration(reArrange[i], mState) + 2.75f * va);
        }
        else
        {
            danceTimeDic.Add(i, roleController.mRole.GetAnimationDuration(reArrange[i], mState) + 2.75f * (va - 1));
        }
    }

    protected void ChangeState()
    {
        mState = (mState == AnimationManager.TeamType.Formation1) ? AnimationManager.TeamType.Formation2 : AnimationManager.TeamType.Formation1;
    }

    /// <summary>
    /// Raised in "autoDance" with danceTimeDic so listeners can build the progress display.
    /// </summary>
    public event EventTimeDic ProgressTime;

    public delegate void EventTimeDic(Dictionary<int, float> danceTimeDic);
    /// <summary>
    /// jump dance
    /// </summary>
    public void JumpDance()
    {
        pbase.GetComponent<P001Base>().HideJumpDanceNextBtn();

        // Saves the shot if the role controller has not saved yet.
        if (!roleController.haveSave)
        {
            roleController.SaveShoot();
        }

        // The container and progress bar are removed only on the object named "SceneManual".
        if (gameObject.name == "SceneManual")
        {
            container.enabled = false;
            var container00 = container.gameObject.GetComponent<KeepSideWidget>();
            container00.MoveOut(0.5f, Ease.InOutBack, delegate {
                Destroy(container.gameObject);
            }, 0f);

            var danceProgress00 = danceProgressBar.GetComponent<KeepSideWidget>();
            danceProgress00.offset = Vector2.zero;
            danceProgress00.MoveOut(0.5f, Ease.InOutBack, delegate { }, 0f);

        }

        roleController.mRole.PauseAllAnimation(false);
        roleController.mRole.TeamEnd();
        roleController.camManager.Play(6);
        // After 3s the particles stop and "DanceEnd" fires, so skipping ends through the same
        // scoring and phone-window path.
        Schedule.scheduleOnce(gameObject, delegate (float a) {
            roleController.StopParticle();
            PrefabSingleton<GameUtils>.Instance.invokEvent("DanceEnd");
        }, 3f);
    }

    public void PauseDance()
    {
        // Only acts during a dance. Each call flips pause for the roles, the progress bar and
        // every schedule on this object.
        if (isPlaying)
        {
            pause = !pause;
            roleController.PauseDance(pause);
            danceProgressBar.PauseBar(pause);

            if (pause)
            {
                Schedule.pauseAllSchedule(gameObject);
            }
            else
            {
                Schedule.resumeAllAction(gameObject);
            }
        }

    }
    /// <summary>
    /// Static; danceState sets it true and nothing in this class sets it back.
    /// </summary>
    public static bool isPlaying = false;
}
