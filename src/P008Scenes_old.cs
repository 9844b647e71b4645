/*
 * Runs a photo-studio mini game: a scroll list of poses drives the role's animations, and a camera
 * button captures the screen into a temporary texture that then flies into one of the album slots
 * found under PictureShow. After the fourth shot the panels slide away and the finished photos sit
 * on a shelf, where tapping one enlarges it. Init must run first, because every other method uses
 * the objects it finds. Show registers the camera click and slides the panels in. DoSnapshot,
 * SaveAndReadTexture2D and FlyPicture then share num, curTexture and temporaryTexture, and num
 * picks both the saved file name and the target slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

public class P008Scenes_old : PMiniGame
{
    private bool isCanTakePhoto = false;
    /// <summary>
    /// Setting this also turns the camera button's BoxCollider on or off, so the flag and the
    /// button's clickability never drift apart; mPhoto must already be found by Init before the
    /// first assignment.
    /// </summary>
    protected bool IsCanTakePhoto
    {
        get { return isCanTakePhoto; }
        set
        {
            isCanTakePhoto = value;
            mPhoto.GetComponent<BoxCollider>().enabled = isCanTakePhoto;
        }
    }
    #region 变量

    protected GameObject mMagazineContainer;

    protected GameObject Art_Root;

    protected P008Role mRole;

    protected GameObject UI_Root;

    protected ScrollLayer mScrollLayer;

    protected FingerTip mFingerTip;

    public List<AnimationClip> actionList = new List<AnimationClip>();

    protected RandomIdleController randomIdleController;
    #endregion

    #region 图片展示层
    protected UITexture temporaryTexture;
    /// <summary>
    /// Index of the next album slot to fill and suffix of the saved file name; FlyPicture raises it
    /// only after its tween ends, and the photo stage ends once it passes 3.
    /// </summary>
    protected int num = 0;
    protected Transform mPictureShow;
    protected List<GameObject> albumList = new List<GameObject>();

    protected List<string> mUsedScrollItemNameList = new List<string>();

    /// <summary>
    /// Panel positions computed in Init: the exit points are the panels' layout positions, and the
    /// enter points are offsets from them used by Show.
    /// </summary>
    protected Vector3 mEnterPointLeft = Vector3.zero;
    protected Vector3 mEnterPointRight = Vector3.zero;
    protected Vector3 mExitPointLeft = Vector3.zero;
    protected Vector3 mExitPointRight = Vector3.zero;

    /// <summary>
    /// Throttle for scroll-item clicks; OnClickItem clears it and OnChangeToCanPlay restores it 0.3
    /// seconds later.
    /// </summary>
    protected bool canPlay = true;
    protected bool canTakePhoto = true;
    #endregion

    protected GameObject mPhoto;

    protected List<Texture> texturePhoto = new List<Texture>();

    protected GameObject mProductionShow;
    #region 生成大照片层
    /// <summary>
    /// The album picture currently enlarged at the temporary texture's spot; FlyEffect sets it, and
    /// OnClickPictures resets it before enlarging another.
    /// </summary>
    protected GameObject customPciture;
    protected FingerTip mFingerShow;
    /// <summary>
    /// Chooses the fan reward in FlyPicture: 1 gives 1000, 2 gives 1700, and any other value gives
    /// 2800.
    /// </summary>
    protected int backNum = 0;
    #endregion
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P008;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Init();
    }
    protected override void SuperStart()
    {
        base.SuperStart();
        AutoInitRightTopButton();
        AddNextBtnFinger();
        AutoInitFrameNews();

		Schedule.scheduleOnce(gameObject,(float a)=> {
        },2f);
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
        // One second after loading, delaySceneLockPanel checks whether this scene is unlocked.
        ShowFrameNews(null, 0);
        this.Invoke("delaySceneLockPanel", 1);
    }

    protected void delaySceneLockPanel()
    {
        // The scene counts as unlocked if the studio is purchased or P008 was unlocked for free;
        // otherwise the lock panel pops up and the analytics event is not sent.
        bool isUnlock = Common.IsStudioPurchased() || GetFreePanel.IsUnlock("P008");

        if (!isUnlock)
        {
            SceneLockPanel.Popup("P008", Store.StoreType.Studio);
        }
        else
        {
            WJUtils.UmengEvent("gameIn_pay", new string[] { QueryCurrentPage() });
        }
    }

    protected override void OnExit()
    {
        base.OnExit();
        // Same unlock test as on entry, so the exit analytics event is sent only for unlocked
        // play.
        bool isUnlock = Common.IsStudioPurchased() || GetFreePanel.IsUnlock("P008");

        if (isUnlock)
        {
            WJUtils.UmengEvent("gameBack_pay", new string[] { QueryCurrentPage() });
        }
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
	}

    private void LateUpdate()
    {
        // Runs every frame after Update so the watermark step can run after the frame's normal
        // updates.
        Screenshot.LateUpdateAppendWatermark();
    }

    protected override void OnClickNextBtn()
    {
        // The last screenshot is saved to the system album before the base class handles leaving
        // the scene.
        Screenshot.SaveLastScreenshotToSystemAlbum("Cheerleader Superstar");
        base.OnClickNextBtn();
    }

    #region 游戏微框架接口
    protected void Init()
    {
        Art_Root = GameObject.Find("Art");
        UI_Root = GameObject.Find("UI Root");
        mRole = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "Quee").AddComponent<P008Role>();

        // lang is read from the settings asset but not used in the rest of this method.
        string lang = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();

        #region 图片展示层

        temporaryTexture = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "TemporaryTexture").GetComponent<UITexture>();
        mPictureShow = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "PictureShow").transform;
        mFingerShow = WJUtils.FindComponent<FingerTip>(mPictureShow.gameObject, "finger");
        Debug.Log("<color=yellow>mPictureShow.childCount  ====== </color>" + mPictureShow.childCount);
        // One album slot per PictureShow child, in child order; that order is the order in which
        // FlyPicture fills the slots.
        for (int i = 0; i < mPictureShow.childCount; i++)
        {
            albumList.Add(WJUtils.FindGameObjectByName(mPictureShow.GetChild(i).gameObject, "Picture"));
        }
        Debug.Log("<color=green>albumList.Count  ====== </color>" + albumList.Count);
        foreach (var item in albumList)
        {
            Debug.Log("<color=orange>albumList.item  =========== </color>" + item);
        }

        mScrollLayer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ScrollLayer").GetComponent<ScrollLayer>();
        mScrollLayer.OnItemTouchBegin += OnTouchBeginItem;
        mScrollLayer.OnItemClick += OnClickItem;
        mScrollLayer.OnItemTouchEnd += OnTouchEndItem;
        mScrollLayer.OnQueryItem += OnItemQuery;

        randomIdleController = gameObject.GetComponent<RandomIdleController>();
        randomIdleController.OnTrigger += RandomAnimation;
        randomIdleController.isEnable = true;

        mFingerTip = WJUtils.FindGameObjectByName(mScrollLayer.gameObject, "finger").GetComponent<FingerTip>();

        mExitPointLeft = mPictureShow.localPosition;
        // The picture panel enters 180 units right of its layout position; for example, a layout x
        // of -400 gives an enter x of -220.
        mEnterPointLeft = mExitPointLeft + new Vector3(180f, 0, 0);

        mExitPointRight = mScrollLayer.transform.localPosition;
        // The scroll layer enters 280 units left of its layout position, sliding in from the right
        // edge.
        mEnterPointRight = mExitPointRight - new Vector3(280f, 0, 0);

        mPhoto = GameObject.Find("UI Root/Screen_Bottom/Photo");

        mProductionShow = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ProductionShow");
        #endregion
        // Four 1×1 placeholder textures, one per photo; nothing else in this class reads
        // texturePhoto.
        for (int i = 0; i < 4; i++)
        {
            texturePhoto.Add(new Texture2D(1, 1));
        }
    }
    #endregion

    #region 游戏逻辑相关

    public void Show()
    {
        Common.PlaySoundEffect("Common:016");
        Common.ShowParticles("Particles/P008/p008_Decorate", UI_Root);
        if (mPhoto == null)
        {
            Debug.Log("No photo");
        }
        // Enabling the TweenPosition plays the camera button's own entrance tween; the click
        // handler is added here, so the button does nothing before Show runs.
        mPhoto.GetComponent<TweenPosition>().enabled = true;
        mPhoto.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickTakePhoto"));
        IsCanTakePhoto = true;
        // Both panels are snapped to their exit points before tweening, so calling Show again
        // replays the slide from the same start.
        mScrollLayer.transform.localPosition = mExitPointRight;
        mScrollLayer.transform.DOLocalMove(mEnterPointRight, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f).OnComplete(delegate
        {
            mScrollLayer.MoveComplete();
            mFingerTip.EnableTip = true;
            mScrollLayer.enabled = false;
        });

        mPictureShow.localPosition = mExitPointLeft;
        mPictureShow.DOLocalMove(mEnterPointLeft, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f);
        //处理相册或者新娘的次数
        backNum = 0;
        // The loop assigns 1 and exits on its first pass, so backNum ends as 1 and FlyPicture
        // awards 1000 fans.
        for (int i = 1; i < 4; i++)
        {
            backNum = i;
            break;
        }
    }

    /// <summary>
    /// Slides the scroll layer back out and drops the camera button to world y -150;
    /// productionShowEvent runs only after the button's tween finishes, and a null callback is
    /// skipped.
    /// </summary>
    public void Hide(ED_Void productionShowEvent)
    {
        Common.PlaySoundEffect("Common:015");
        mScrollLayer.transform.DOLocalMove(mExitPointRight, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f).OnComplete(delegate
        {
            mScrollLayer.MoveComplete();
            mFingerTip.EnableTip = false;
            mScrollLayer.enabled = false;
        });
        mPhoto.transform.DOMoveY(-150, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f).OnComplete(delegate
        {
            if (productionShowEvent != null)
            {
                productionShowEvent();
            }
        });
    }

    protected void OnTouchBeginItem(ScrollItem sender)
    {
        mFingerTip.EnableTip = false;
        mScrollLayer.enabled = false;
    }

    protected void OnClickItem(ScrollItem sender)
    {

        string type = sender.Template.Type;

        if (canPlay)
        {
            switch (sender.CurState)
            {
                case ScrollItem.State.Normal:
                case ScrollItem.State.Selected:
                case ScrollItem.State.New:
                    // The voice line plays on average one click in five, if RandomInt(5) yields 0
                    // to 4, and only when it is not already playing, so rapid clicks don't stack
                    // it.
                    if (WJUtils.RandomInt(5) == 0)
                    {
                        if (!Common.IsPlaySoundEffect("P008:005"))
                        {
                            Common.PlaySoundEffect("P008:005");
                        }
                    }
                    mScrollLayer.RefreshCurScrollList();



                    Debug.Log("<color=yellow>mRole === </color>" + mRole);
                    Debug.Log("<color=yellow>actionList[sender.index].name === </color>" + actionList[sender.index].name);
                    // actionList must hold an entry for every scroll index, or this lookup throws;
                    // the pose restarts only if that clip is not already playing.
                    if (!mRole.Ani.IsPlaying(actionList[sender.index].name, 0))
                    {
                        mRole.Ani.PlayAnimation("photo", 100);
                        // Plays the pose selected by sender.index + 1, then returns to animation
                        // 100 when it ends, so the role falls back to the same idle after each
                        // pose.
                        mRole.Ani.PlayAnimation("photo", sender.index + 1, delegate(CustomAnimator a)
                        {
                            mRole.Ani.PlayAnimation("photo", 100);
                        });
                    }
                    // The chosen pose key is saved, and OnItemQuery returns it when the scroll
                    // layer asks which item to mark.
                    Singleton<GameProgressData>.Instance.SavePhotoAni(sender.Template.key);
                    Debug.Log("播动画");
                    break;
                case ScrollItem.State.LevelLimit:
                    break;
                case ScrollItem.State.Locked:
                    Store.ShowMiniStore(Store.StoreType.Studio);
                    break;

                case ScrollItem.State.GetFree:
                    // Marks the item before the reward video starts; how the unlock completes is
                    // handled by the video call.
                    sender.isLockState = true;
                    WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey);
                    break;

                case ScrollItem.State.Costed:
                    break;
            }
            // Every click, whatever its state, blocks further clicks for 0.3 seconds; CancelInvoke
            // stops an earlier pending reset from reopening the window early.
            canPlay = false;
            CancelInvoke("OnChangeToCanPlay");
            Invoke("OnChangeToCanPlay", 0.3f);
        }
    }

    protected void OnChangeToCanPlay()
    {
        canPlay = true;
    }

    protected void OnTouchEndItem(ScrollItem sender)
    {
        mFingerTip.enabled = true;
    }

    protected string OnItemQuery(string sender)
    {
        return Singleton<GameProgressData>.Instance.GetPhotoAni();
    }


    private void RandomAnimation()
    {
    }

    int flyNum = 0;

    /// <summary>
    /// Tapping a shelf picture other than the enlarged one first returns the enlarged one to its
    /// parent's origin with no rotation and unit scale, then flies the tapped one up; tapping the
    /// already enlarged picture does nothing.
    /// </summary>
    public void OnClickPictures(NGUIEventDelegate sender)
    {

        mFingerShow.EnableTip = false;
        if (sender.gameObject != customPciture)
        {
            customPciture.transform.localPosition = Vector3.zero;
            customPciture.transform.localEulerAngles = Vector3.zero;
            customPciture.transform.localScale = Vector3.one;
            temporaryTexture.mainTexture = null;

            FlyEffect(temporaryTexture.transform, sender.transform, sender.transform.parent.gameObject, 600);

        }
    }
    /// <summary>
    /// Moves self toward target's position, converted into selfParent's local space, while growing
    /// it to 500/135 ≈ 3.70 times and spinning it -1080 degrees, three full turns; duration is
    /// distance over speed, so 300 units at 600 takes 0.5 seconds.
    /// </summary>
    protected void FlyEffect(Transform target, Transform self, GameObject selfParent, float speed)
    {
        Vector3 targetPos = selfParent.transform.InverseTransformPoint(target.transform.position);
        float time = (Vector3.Distance(self.localPosition, targetPos) / speed);

        Vector3 originPos = self.localPosition;
        Vector3 originScale = self.localScale;

        ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(self.gameObject, "p008_Fly");

        // Kills tweens still running on self, so a second tap cannot run two flights on one
        // picture at once.
        DOTween.Kill(self);

        Common.PlaySoundEffect("P008:001");

        Sequence s = DOTween.Sequence();
        s.Append(self.DOLocalMove(targetPos, time));
        s.Insert(0f, DOTween.To(() =>
        {
            return self.localScale;
        }, (sc) =>
        {
            self.localScale = sc;
        }, Vector3.one * 500f / 135f, time).SetEase(Ease.Linear));

        s.Insert(0f, DOTween.To(() =>
        {
            return self.localEulerAngles;
        }, (sc) =>
        {
            self.localEulerAngles = sc;
        }, new Vector3(0, 0, -1080f), time));

        s.OnStart(() =>
        {
            ps.Play();
            // Scene touch is off for the whole flight and comes back on completion, so other
            // pictures cannot be tapped mid-flight.
            SetSceneTouchEnable(false);
        });

        s.OnComplete(() =>
        {
            ps.Stop();
            DOTween.Kill(self);
            customPciture = self.gameObject;
            SetSceneTouchEnable(true);
            
            // The first finished enlargement reveals the next button with its finger hint; later
            // ones leave it as it is.
            if (!nextButton.activeSelf)
            {
                nextButton.SetActive(true);
                SetNextBtnFinger(true);
            }
        });
    }

    protected void OnClickTakePhoto()
    {
        // The delay lets the click's particle and sound start before capture; touch stays disabled
        // until the flight ends, and FlyPicture turns the camera back on.
        if (IsCanTakePhoto)
        {
            CancelInvoke("DoSnapshot");
            Invoke("DoSnapshot", 0.15f);
            SetSceneTouchEnable(false);
        }
    }

    protected override void DoSnapshot()
    {
        mSnapshotWaterMark = WJUtils.FindGameObjectByName(UI_Root, "SnapshotWaterMark");
        OnNotifySnapshotBefore();

        Common.PlaySoundEffect("Common:010");
        Common.ShowParticles("Particles/P008/p008_Click", mPhoto, 5);

        // captureTex and mSnapshotWaterMark come from the base class; the capture is shown at once
        // in temporaryTexture, so the player sees the shot before it flies.
        captureTex = Screenshot.CaptureScreen(Camera.main);

        WJUtils.FindGameObjectByNameInAllChildren(mSnapshotWaterMark.gameObject, "waterTex").GetComponent<UITexture>().mainTexture = null;
        Screenshot.AppendWatermarkTemplate(mSnapshotWaterMark, delegate (Texture2D tex2d)
        {
            OnNotifySnapshotAfter();
            Common.ShowParticles("Particles/P008/p008_Shot", UI_Root, 5);

            WJUtils.UmengEvent("useCamera");

        }, 0.1f);

        temporaryTexture.mainTexture = captureTex;
        // Taking photos is blocked until FlyPicture's tween finishes, which also keeps num from
        // changing between save and fly.
        IsCanTakePhoto = false;

        // The coroutine saves the texture a frame later, and FlyPicture runs after 1 second, so
        // curTexture is normally set by the time the flight ends.
        StartCoroutine(SaveAndReadTexture2D());
        Invoke("FlyPicture", 1);

    }
    protected Texture2D curTexture;
    protected void FlyPicture()
    {
        // flyNum counts flights; on the fourth and any later one it fires the star fly-out, one
        // reward heart, and fans chosen by backNum.
        flyNum++;
        if (flyNum > 3)
        {
            GameFinishFlyStar();
            Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
            //根据区分有没有奖励相册和
            if (backNum == 1)
            {
                Singleton<GameProgressData>.Instance.SaveFans(1000);
            }
            else if (backNum == 2)
            {
                Singleton<GameProgressData>.Instance.SaveFans(1700);
            }
            else
            {
                Singleton<GameProgressData>.Instance.SaveFans(2800);
            }
        }
        // Slot chosen by num; its position is converted into Screen_Center's space, so the
        // distance is measured in the same space as temporaryTexture's local position.
        GameObject target = albumList[num];
        float speed = 500f;
        Transform parent = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Screen_Center").transform;
        Vector3 targetPos = parent.InverseTransformPoint(target.transform.position);
        // At 500 units per second, a slot 450 units away gives a 0.9 second flight.
        float time = (Vector3.Distance(temporaryTexture.gameObject.transform.localPosition, targetPos) / speed);

        Vector3 origPosition = temporaryTexture.transform.localPosition;
        Vector3 origScale = temporaryTexture.transform.localScale;
        DOTween.Kill(temporaryTexture);
        // This rotation to 1080 degrees runs alongside the sequence rather than inside it, lasting
        // the same time.
        Tween t = DOTween.To(() =>
             {
                 return temporaryTexture.transform.localEulerAngles;
             }, (ro) =>
               {
                   temporaryTexture.transform.localEulerAngles = ro;
               }, new Vector3(0, 0, 1080f), time);
        Common.PlaySoundEffect("P008:001");
        Sequence s = DOTween.Sequence();
        s.Append(temporaryTexture.transform.DOLocalMove(targetPos, time).SetEase(Ease.OutQuint));
        s.Insert(0f, DOTween.To(() =>
        {
            return temporaryTexture.transform.localScale;
        }, (sca) =>
        {
            temporaryTexture.transform.localScale = sca;
        }, Vector3.one * 135f / 500f, time).SetEase(Ease.Linear));
        s.AppendCallback(() =>
            {
                // The temporary texture is put back where it started, and the reloaded photo goes
                // into the slot, so the next shot starts from the same spot.
                temporaryTexture.transform.localPosition = origPosition;
                temporaryTexture.transform.localRotation = Quaternion.Euler(Vector3.zero);
                temporaryTexture.transform.localScale = origScale;
                target.GetComponent<UITexture>().mainTexture = curTexture;
                temporaryTexture.mainTexture = null;
                curTexture = null;
                DOTween.Kill(temporaryTexture.transform.localEulerAngles);
                IsCanTakePhoto = true;

                num++;

                // After the fourth slot is filled (num goes from 3 to 4), the camera stays
                // disabled and the display stage begins.
                if (num > 3)
                {
                    mPhoto.GetComponent<BoxCollider>().enabled = false;
                    TakePhotoFinish();
                }
            });

    }

    private IEnumerator SaveAndReadTexture2D()
    {
        // Waits one frame before reading temporaryTexture; num still names the current slot,
        // because it rises only at the end of FlyPicture.
        yield return null;
        GameUtils.SaveTextureToPersistent(temporaryTexture.mainTexture as Texture2D, "photo" + num);
        // The photo is read back from the saved file, and that copy, not the capture, is what
        // FlyPicture places in the slot.
        curTexture = GameUtils.GetTextureFrom("photo" + num);

    }

    protected void TakePhotoFinish()//照片填充完成后
    {
        mFingerShow.EnableTip = true;
        // Everything in this callback runs after Hide's button tween ends.
        Hide(delegate()
        {
            UISprite mMask = WJUtils.FindGameObjectByName(mProductionShow, "mask").GetComponent<UISprite>();
            GameObject mShelf = WJUtils.FindGameObjectByName(mProductionShow, "shelf");
            mMask.gameObject.SetActive(true);

            // Fades the mask to half-transparent black; afterwards the cameraman prefab slides
            // from x 860 to 360 and its bubble scales up to full size.
            DOTween.To(() =>
            {
                return mMask.color;
            }, (co) =>
            {
                mMask.color = co;
            }, new Color(0, 0, 0, 0.5f), 0.3f).SetDelay(0.2f).OnComplete(delegate
            {
                GameObject photoMan = WJUtils.InstantiatePrefab("UI/Prefabs/P008/cameraman", UI_Root);
                photoMan.transform.localPosition = new Vector3(860f, -123f, 0);
                photoMan.transform.DOLocalMoveX(360, 0.8f).OnComplete(delegate
                {
                    GameObject bubble = WJUtils.FindGameObjectByNameInAllChildren(photoMan, "bubble");
                    bubble.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutSine);
                });
            });

            // Once the shelf has dropped to -290, the first album picture flies to the temporary
            // texture's spot and becomes customPciture.
            mShelf.transform.DOLocalMoveY(-290, 1.3f).SetEase(Ease.OutSine).SetDelay(0.2f).OnComplete(delegate
            {
                FlyEffect(temporaryTexture.transform, albumList[0].transform, albumList[0].transform.parent.gameObject, 600);
            });

            // The first picture gets its tap handler only after 2 seconds, while the others get
            // theirs right away.
            Schedule.scheduleOnce(gameObject, delegate (float a)
            {
                  albumList[0].gameObject.AddComponent<NGUIEventDelegate>().OnTouchEnd += OnClickPictures;
            }, 2f);

            for (int i = 1; i < albumList.Count; i++)
            {

                Transform go = albumList[i].transform;

                NGUIEventDelegate tempNguiEvent = go.gameObject.AddComponent<NGUIEventDelegate>();
                tempNguiEvent.OnTouchEnd += OnClickPictures;

                // Each other picture pulses to 1.1 times its current scale and back to unit scale
                // over 0.3 seconds, repeated 10 times, about 3 seconds in all.
                Sequence s = DOTween.Sequence();
                s.Append(DOTween.To(() =>
                {
                    return go.localScale;
                }, (sc) =>
                {
                    go.localScale = sc;
                }, go.localScale * 1.1f, 0.15f).SetEase(Ease.OutQuart));

                s.Append(DOTween.To(() =>
                {
                    return go.localScale;
                }, (sc) =>
                {
                    go.localScale = sc;
                }, Vector3.one, 0.15f).SetEase(Ease.OutQuart));

                s.SetLoops(10, LoopType.Restart);

            }
        });

    }
    protected void GameFinishFlyStar()
    {
        // Shows the fly-out, then after 2.6 seconds reveals the star; 0.3 seconds later the star
        // moves to the menu's Goback button over 1 second.
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "general_GameStar_flyout").SetActive(true);
        GameObject star = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly");
        GameObject home = WJUtils.FindGameObjectByName(mGameMenu, "Goback");

        Schedule.scheduleOnce(gameObject, (float a) =>
        {
              star.SetActive(true);
              Schedule.scheduleOnce(gameObject, (float b) =>
              {
                  star.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear);
              }, 0.3f);
        }, (float)(2f + 0.6f));
    }
    #endregion

}
