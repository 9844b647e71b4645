/*
 * Runs a makeup mini-game scene in which items in a scroll container are put on a role, either on
 * tap or, for paintbrush items, by dragging the item's icon over the face as a brush. Initialize
 * runs from SuperAwake: it looks up scene objects and subscribes to events from the container, the
 * background and the random idle controller. OnLoaded then slides the container in, and when that
 * finishes it enables the tips and runs OnTypeChange for the current type. Each new item key adds
 * 0.1 to a heart progress bar, whose AddFinish handler awards a star and shows the next button and
 * bubble. Type changes reset the camera, play blink animations, fade the eyeline and eyelash
 * materials and aim a finger guide at a face part, while mCanMakeUp, mCurType and
 * mCurCameraAniType carry state between these handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;


/// <summary>
/// P005换装游戏场景脚本
/// </summary>
public class P005Scenes : PMiniGame
{
 
	protected GameObject UI_Root;
    protected P005ScrollContainer m_scrollContainer;

	/// <summary>
	/// Set to true inside the heart bar's AddFinish handler; after that, CheckGameFinish still
	/// records keys but stops raising progress.
	/// </summary>
	protected bool mIsOkBtnShowd = false;
    protected P005Role mRole;
    /// <summary>
    /// Holds the result of the latest mRole.PaintBrush call; OnSelectedItem resets it to false when
    /// a paintbrush item is picked.
    /// </summary>
    protected bool mIsCollide = false;
	protected ParticleSystem bgParticle = null;
	protected GameObject mSceneCamera = null;
    /// <summary>
    /// Which close-up the camera is in. OnDragOutItem only moves the camera from Origion, and
    /// OnTypeChange moves it back to mCamera0.
    /// </summary>
    protected E_CameraAniType mCurCameraAniType = E_CameraAniType.Origion;

    protected Dictionary<string, Material> mTipMaterials;
    protected Material mCurMaterial;
    /// <summary>
    /// Looping blink sequence built by TipAnimation(true); OnTypeChange kills it when the type
    /// switches.
    /// </summary>
    protected Sequence mTipTweenSequence;
    protected FingerTip mFingerTip;
    protected RandomIdleController randomIdleController;
    /// <summary>
    /// Keys that have already counted toward progress, so using the same item again adds nothing.
    /// </summary>
    protected List<string> mUsedScrollItemNameList;
    protected HeartProgressBar mHeartProgressBar;
    /// <summary>
    /// Grows by 0.1 per distinct key and is clamped to 0..1 before it reaches the bar, so about ten
    /// distinct items fill it.
    /// </summary>
    protected float progress;
    protected P005ScrollItem mCurItem;
    /// <summary>
    /// Whether the container is treated as shown; the back-tick button reads it to choose between
    /// ScrollMoveOut and ScrollMoveIn.
    /// </summary>
    protected bool isShow;
    protected UIButton mBackTick;
    /// <summary>
    /// Counts finished selections and paint strokes; at 3 it plays Common:015 (if that is not
    /// already playing and no guide sound is playing) and then resets to 0.
    /// </summary>
    protected int playFinishSoundCount;
    /// <summary>
    /// Set when a stroke actually hits the role in OnMovingItem and consumed in OnMovingEnd, so
    /// only strokes that painted something count toward playFinishSoundCount.
    /// </summary>
    protected bool IsPainted;
    protected NextBubble nextBubble;
    protected CheckPlayGuideSound mCheckPlayGuideSound;
    private int touchCount;
    /// <summary>
    /// Debounce flag: OnSelectedItem clears it and OnChangeToCanDressup sets it back 0.3 s later,
    /// so repeated selects within that window are ignored.
    /// </summary>
    protected bool mCanMakeUp = true;

	protected Vector3 mScrollLayerPos = Vector3.zero;
	/// <summary>
	/// Resting local position of the container; Initialize pushes it 500 units to the right and
	/// ScrollContainerMoveIn tweens it back here.
	/// </summary>
	protected Vector3 mScrollContainerPos = Vector3.zero;
    /// <summary>
    /// Current item type, updated by OnTypeChange; GoBackNormalIdle reads it to decide whether
    /// random idles may resume.
    /// </summary>
    protected string mCurType = "Brow";
	private string[] idleAnimationArr = new string[]{ "Smile_01","Smile_02","Smile_03"};

    /// <summary>
    /// Camera positions captured in Initialize: mCamera0 is the scene camera's start, mCamera1 is
    /// used for eyeline and eyeshadow, mCamera2 for lips and mCamera3 for blusher.
    /// </summary>
    protected Vector3 mCamera0 = Vector3.zero;
    protected Vector3 mCamera1 = Vector3.zero;
    protected Vector3 mCamera2 = Vector3.zero;
    protected Vector3 mCamera3 = Vector3.zero;

	public enum E_CameraAniType
	{
		Origion = 0,
		EyesPos = 1,
		MouthPos = 2,
		FacePos=3,
	}

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P005;
    }

    /// <summary>
    /// Calls Initialize after the base setup; the loaded path relies on the fields and
    /// subscriptions it creates, such as mScrollContainerPos and mBackTick.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();

        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        AutoInitRightTopButton();
		AddNextBtnFinger();
        AutoInitFrameNews();
    }

    /// <summary>
    /// Plays the P005:003 sound, starts the delayed slide-in of the container and shows the frame
    /// news with no callback.
    /// </summary>
    protected override void OnLoaded()
    {
        base.OnLoaded();
        Common.PlaySoundEffect("P005:003");
        ScrollContainerMoveIn(); 
        ShowFrameNews(null, 0f);
	}

	/// <summary>
	/// Persists the role's current makeup through mRole.SaveMakeUp after the base exit logic.
	/// </summary>
	protected override void OnExit ()
	{
		base.OnExit ();
		mRole.SaveMakeUp ();
	}

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Initialize()
    {
        // The P005Role component is attached at runtime to Art/Quee rather than looked up.
        mRole = GameObject.Find("Art/Quee").AddComponent<P005Role>();
        UI_Root = GameObject.Find("UI Root");
		GameObject art = GameObject.Find ("Art");
		
		mCheckPlayGuideSound = gameObject.AddComponent<CheckPlayGuideSound> ();
		nextBubble = UI_Root.FindComponent<NextBubble>("nextBubble");
		mHeartProgressBar = UI_Root.FindComponent<HeartProgressBar>("HeartProgressBar");
		// Runs when the heart bar completes. It reports a gameFinishFree event, flies the star,
		// shows the next button and bubble, hides the finger tips and updates the saved reward and
		// art counters.
		mHeartProgressBar.AddFinish += delegate 
        {
			WJUtils.UmengEvent ("gameFinishFree", new string[] { "P005" });
			GameFinishFlyStar ();
			
			Common.PlaySoundEffect ("Common:004");
			// Stops Common:015 if it is playing so it does not overlap the completion sound.
			if(Common.IsPlaySoundEffect("Common:015"))
			{
				Common.StopSoundEffect("Common:015");
			}
            Debug.Log("收集了一颗星");
            GameProgressData.Instance.AddEnterP005SceneCount();
            GameProgressData.Instance.AddEnterP005Score();
            // From here on CheckGameFinish no longer moves the bar.
            mIsOkBtnShowd = true;
            nextButton.SetActive(true);
			SetNextBtnFinger (true);
            mFingerTip.gameObject.SetActive(false);
            mFingerTip.EnableTip = false;
			mFingerTip_01.SetActive (false);
			SetFingerTipEnable(false,null);
            nextBubble.gameObject.SetActive(true);
            nextBubble.ShowBubble();
            nextBubble.Click += OnClickNextBtn;
            GameProgressData.Instance.ChangeRewardHeart(1);
            GameProgressData.Instance.SaveArt(30);
            GameProgressData.Instance.SaveAddArt(1);
        };

        m_scrollContainer = UI_Root.FindGameObjectByNameInAllChildren("MakeUpScrollContainer").GetComponent<P005ScrollContainer>();
        // The container raises these events for every item gesture; each handler below receives
        // the P005ScrollItem involved.
        m_scrollContainer.OnItemTouchBegin += OnTouchBeginItem;
		m_scrollContainer.OnItemTouchEnd += OnTouchEndItem;
        m_scrollContainer.OnItemClick += OnSelectedItem;
        m_scrollContainer.OnItemDragOut += OnDragOutItem;
        m_scrollContainer.OnItemDragOutAngleChange += OnDragOutItemAngleChange;
        m_scrollContainer.OnItemDraMove += OnMovingItem;
        m_scrollContainer.OnItemMoveEnd += OnMovingEnd;
        m_scrollContainer.OnItemBack += OnReturnBackItem;
        m_scrollContainer.OnTypeChange += OnTypeChange;
        m_scrollContainer.OnQueryItem += QueryScrollItemKeyByType;
        m_scrollContainer.ResolveDifferentType += OnLoadDifferentType;
        m_scrollContainer.OnTypeScrollView += OnChangeTypeScrollView;
        // The resting position is stored before the container is moved off-screen, so the slide-in
        // knows where to stop.
        mScrollContainerPos = m_scrollContainer.transform.localPosition;
        m_scrollContainer.transform.localPosition = mScrollContainerPos + new Vector3(500, 0, 0);
        
		// The background particle is created once and stopped at once; it plays only while the
		// background is being touched.
		bgParticle = Common.ShowParticles ("Particles/P005/P005_Down", UI_Root, -1, false);
		bgParticle.Stop ();
		mSceneCamera = art.FindGameObjectByNameInAllChildren("Camera");
		// Marker objects Camera1, Camera2 and Camera3 supply the close-up positions; only their
		// positions are kept.
		mCamera1 = GameObject.Find ("Art/Camera1").transform.position;
		mCamera2 = GameObject.Find ("Art/Camera2").transform.position;
		mCamera0 = mSceneCamera.transform.position;
		mCamera3 = GameObject.Find ("Art/Camera3").transform.position;
        // Touches on P005_SC_01 make bgParticle follow the finger.
        NGUIEventDelegate raycastTouch = art.FindGameObjectByName("P005_SC_01").GetComponent<NGUIEventDelegate>();
		raycastTouch.OnTouchBegin += OnTouchBgBegin;
		raycastTouch.OnMoving += OnTouchBgMoving;
		raycastTouch.OnTouchEnd += OnTouchBgEnd;
		mFingerTip = m_scrollContainer.gameObject.FindGameObjectByNameInAllChildren("finger").GetComponent<FingerTip>();
		mFingerTip_01 = m_scrollContainer.gameObject.FindGameObjectByNameInAllChildren("finger_01");



		// The finger's starting local position, restored after every guided run and whenever the
		// guide is turned off.
		mFingerOriginPos = mFingerTip_01.transform.localPosition;
      
        //头发位置引导
		fingerObjpos = mRole.gameObject.FindGameObjectByNameInAllChildren("location_hair");
        randomIdleController = this.gameObject.GetComponent<RandomIdleController>();
        // The idle controller triggers RandomAnimation while isEnable is true; several handlers
        // below switch it off and on.
        randomIdleController.OnTrigger += RandomAnimation;
        randomIdleController.isEnable = true;

        mUsedScrollItemNameList = new List<string>();

        mBackTick = m_scrollContainer.gameObject.FindComponent<UIButton>("button_takeback");
        // The back-tick collider stays disabled until the first slide-in completes. Each click
        // disables it again until the show or hide callback re-enables it, so taps during an
        // animation are ignored.
        mBackTick.GetComponent<BoxCollider>().enabled = false;
        mBackTick.onClick.Add(new EventDelegate(delegate() {
            mBackTick.GetComponent<BoxCollider>().enabled = false;
            if (isShow)
                ScrollMoveOut();
            else ScrollMoveIn();
        }));
    }

    /// <summary>
    /// Marks the container shown and re-enables the back-tick collider only once
    /// m_scrollContainer.Show completes.
    /// </summary>
    protected void ScrollMoveIn()
    {
        isShow = true;
        m_scrollContainer.Show(delegate()
        {
            mBackTick.GetComponent<BoxCollider>().enabled = true;
        });
    }

    /// <summary>
    /// Marks the container hidden; the back-tick collider comes back when m_scrollContainer.Hide
    /// completes.
    /// </summary>
    protected void ScrollMoveOut()
    {
        isShow = false;
        m_scrollContainer.Hide(delegate() {
            mBackTick.GetComponent<BoxCollider>().enabled = true;
        });
    }

    /// <summary>
    /// The tween waits 0.6 s and then slides the container over 0.3 s with OutSine, so it settles
    /// about 0.9 s after the call. On completion it enables the back tick, the finger tip and the
    /// role's arrow, applies the current type through OnTypeChange, and disables the container
    /// component.
    /// </summary>
    protected void ScrollContainerMoveIn()
    {
		isShow = true;
        DG.Tweening.Tween moveTween = DOTween.To(() => m_scrollContainer.gameObject.transform.localPosition, (Vector3 pos) => m_scrollContainer.gameObject.transform.localPosition = pos, mScrollContainerPos, 0.3f);
        moveTween.SetEase(Ease.OutSine);
        moveTween.SetDelay(0.6f);
        moveTween.OnStart(delegate () { Common.PlaySoundEffect("Common:14"); });
        moveTween.OnComplete(delegate ()
        {
            mBackTick.GetComponent<BoxCollider>().enabled = true;
            m_scrollContainer.MoveComplete();
			mFingerTip.EnableTip = true;
			OnTypeChange (m_scrollContainer.CurItemType);
			m_scrollContainer.enabled = false;
            mRole.SetActiveTrueArrow();
        });
    }

	/// <summary>
	/// For paintbrush items in an open state (not GetFree, Locked, LevelLimit or Costed),
	/// ClickPaintbrush is scheduled 0.2 s later. OnTouchEndItem cancels it, so a quick tap never
	/// turns the icon into a brush.
	/// </summary>
	protected void OnTouchBeginItem(P005ScrollItem sender)
	{
        mRole.SetActiveFalseArrow();
		mFingerTip.EnableTip = false;
		SetFingerTipEnable (false, null);
		m_scrollContainer.enabled = false;
        if (sender.Template.IsPaintbrush)
        {
            mCurItem = sender;
            if (sender.CurState != P005ScrollItem.State.GetFree 
                && sender.CurState != P005ScrollItem.State.Locked 
                && sender.CurState != P005ScrollItem.State.LevelLimit 
                && sender.CurState != P005ScrollItem.State.Costed)
            {
                Invoke("ClickPaintbrush", 0.2f);                
            }
        }
	}

    /// <summary>
    /// Turns the held item's icon into a brush. It moves the icon under ItemsBoxs, swaps in the
    /// IconDrag sprite, rotates it by type, shows the item's Cut preview and hides the icon's prop,
    /// back and back1 children.
    /// </summary>
    private void ClickPaintbrush()
    {
        P005ScrollItem sender = mCurItem;

        // Disabling UIDragScrollView makes dragging move the icon instead of scrolling the list.
        sender.mIcon.GetComponent<UIDragScrollView>().enabled = false;

        string scrollItemKey = sender.Template.key;
        GameObject dragIconHandle = m_scrollContainer.gameObject.FindGameObjectByName("ItemsBoxs");
        sender.mIcon.transform.parent = dragIconHandle.transform;

        sender.mIcon.spriteName = sender.Template.IconDrag;
        sender.mIcon.MakePixelPerfect();
        string itemType = sender.Template.Type;
		// The five *_01 keys keep a zero rotation and skip all brush decoration; the same key
		// check appears in the drag, move, return and load handlers.
		if(scrollItemKey == "Eyeline_01" || scrollItemKey == "Eyeshadow_01" || 
			scrollItemKey == "Blusher_01" || scrollItemKey == "Lipstick_01"|| scrollItemKey == "Lipgloss_01")
		{
			sender.mIcon.transform.eulerAngles = new Vector3(0f,0f,0f);
		}else
		{
			GameObject col_icon =  sender.mIcon.gameObject.FindGameObjectByName("CollisionIcon");
			if(col_icon != null)
			{
				col_icon.SetActive(true);
			}

			// Rotation by type: 287 degrees for Eyeshadow and Blusher, 60 for Eyeline, 20 for any
			// other type.
			if(itemType == "Eyeshadow" || itemType == "Blusher")
			{
				sender.mIcon.transform.eulerAngles = new Vector3(0f,0f,287f);
			}else if(itemType == "Eyeline"){
				sender.mIcon.transform.eulerAngles = new Vector3(0f,0f,60f);
			}else
			{
				sender.mIcon.transform.eulerAngles = new Vector3(0f,0f,20f);
			}

			GameObject designP = sender.gameObject.FindGameObjectByName("Cut");
			if(designP != null)
			{
				designP.SetActive(true);
				if(sender.Template.Type=="Eyeline")
				{
					UISprite lineSprite = designP.FindGameObjectByName("back1").GetComponent<UISprite>();
					// The key must have a numeric part after '_', or int.Parse throws. For
					// example, Eyeline_05 gives 5 - 1 = 4, which is below 10, so the sprite is
					// line_04; Eyeline_12 gives 11, so the sprite is line_11.
					int indexNum = int.Parse(sender.Template.key.Split('_')[1]) - 1;
					if(indexNum >= 10)
						lineSprite.spriteName = "line_"+indexNum;
					else
						lineSprite.spriteName = "line_0"+indexNum;
				}else
				{
					UISprite propSprite = designP.FindGameObjectByName("prop").GetComponent<UISprite>();
					propSprite.spriteName = sender.Template.PropIcon;
				}
			}

			GameObject prop = sender.mIcon.gameObject.FindGameObjectByName("prop");
			if(prop != null)
			{
				prop.SetActive(false);
			}
		
			GameObject back = sender.mIcon.gameObject.FindGameObjectByName("back");
			if(back != null)
			{
				back.SetActive(false);
			}

			GameObject back1 = sender.mIcon.gameObject.FindGameObjectByName("back1");
			if(back1 != null)
			{
				back1.SetActive(false);
			}
		}
		
        // The widget is removed from its old panel and added to the ItemsBoxs panel, so the
        // dragged icon is drawn by the panel it now sits under.
        sender.mIcon.panel.RemoveWidget(sender.mIcon);
        sender.mIcon.panel = dragIconHandle.GetComponent<UIPanel>();
        sender.mIcon.panel.AddWidget(sender.mIcon);
    }

    /// <summary>
    /// Moves the icon's Offset child to the position parsed from template.Offset and returns the
    /// world vector from that child to the icon. It returns Vector3.zero when there is no Offset
    /// child or the string is empty.
    /// </summary>
    protected Vector3 GetOffsetPos(P005ScrollItem sender)
    {
        ScrollItemTemplate template = sender.Template;
        UISprite _dragIconHandle = sender.mIcon;
        Vector3 scrPosition = Vector3.zero;
        GameObject respos = _dragIconHandle.gameObject.FindGameObjectByName("Offset");
        if (respos != null && template.Offset != string.Empty)
        {
            respos.transform.localPosition = template.Offset.ParseVector3String();
            scrPosition = _dragIconHandle.gameObject.transform.position - respos.transform.position;
        }
        return scrPosition;
    }

    /// <summary>
    /// For paintbrush items, stops the tip blink, clears mCurItem, cancels a pending
    /// ClickPaintbrush and reparents the icon back under its item if it was moved.
    /// </summary>
    protected void OnTouchEndItem(P005ScrollItem sender)
    {
        if (sender.Template.IsPaintbrush)
        {
			TipAnimation (false);
            mCurItem = null;
            CancelInvoke("ClickPaintbrush");
            if (sender.mIcon.transform.parent != sender.transform)
            {
                sender.mIcon.transform.parent = sender.transform;
            }
        }
    }

    /// <summary>
    /// Acts on the item according to its state, but only when mCanMakeUp allows it; every accepted
    /// call then blocks further selects for 0.3 s.
    /// </summary>
    protected void OnSelectedItem(P005ScrollItem sender)
    {
        string _selectedItemType = sender.Template.Type;
        if (mCanMakeUp == true)
        {
            switch (sender.CurState)
            {
                // Normal and New items are put on the role. Non-paintbrush items also play sounds,
                // count toward progress and spawn face particles, while paintbrush items only
                // reset the collision flag and start the tip blink.
                case P005ScrollItem.State.Normal:
                case P005ScrollItem.State.New:
                    m_scrollContainer.RefreshCurScrollList();
                    mRole.PutonDress(_selectedItemType, sender.Template.key, true);
					if(sender.Template.IsPaintbrush == false)
					{
						Common.PlaySoundEffect("Common:004");
						Common.PlaySoundEffect("Common:003");
						playFinishSoundCount++;
						if(playFinishSoundCount >= 3 && !Common.IsPlaySoundEffect("Common:015") && !mCheckPlayGuideSound.IsPlayGuideSound())
						{
							if(Common.IsPlaySoundEffect("P005:003"))
							{
								Common.StopSoundEffect("P005:003");
							}
							Common.PlaySoundEffect ("Common:015");
							playFinishSoundCount = 0;
						}
						// Removing before adding keeps GoBackNormalIdle subscribed once, however
						// often items are picked.
						mRole.OldAnimatorEntity.OnAnimationCompleted -= GoBackNormalIdle;
						mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;

						// Random idles stay off until GoBackNormalIdle turns them back on.
						randomIdleController.isEnable = false;
						CheckGameFinish(sender.Template.key);
						//特效出现
						if (sender.Template.Type.ToString() == "Eyes"||sender.Template.Type.ToString() == "Eyelash") {
							Debug.Log ("  sender.Template.Type.ToString()   =======================   " +sender.Template.Type.ToString());
							ParticleSystem particleEyeR = mRole.gameObject.FindComponent<ParticleSystem> ("P005_Down_small_eyeR");
							if (particleEyeR == null) {
								particleEyeR = Common.ShowParticles ("Particles/P005/P005_Down_small", mRole.gameObject, -1, false);
								particleEyeR.gameObject.name = "P005_Down_small_eyeR";
							}
							ParticleSystem particleEyeL = mRole.gameObject.FindComponent<ParticleSystem> ("P005_Down_small_eyeL");
							if (particleEyeL == null) {
								particleEyeL=Common.ShowParticles ("Particles/P005/P005_Down_small", mRole.gameObject, -1, false);
								particleEyeL.gameObject.name = "P005_Down_small_eyeL";
							}
							
							Transform eyeRtf = mRole.gameObject.FindGameObjectByNameInAllChildren ("eye_r").transform;
							Transform eyeLtf = mRole.gameObject.FindGameObjectByNameInAllChildren ("eye_l").transform;

							particleEyeR.transform.position = eyeRtf.transform.position;
							particleEyeL.transform.position = eyeLtf.transform.position;
							particleEyeR.Play ();
							particleEyeL.Play ();
						} else if(sender.Template.Type.ToString () =="Facepaint") {
							Debug.Log ("  sender.Template.Type.ToString()   =======================   " +sender.Template.Type.ToString());
							ParticleSystem particleCheekR = mRole.gameObject.FindComponent<ParticleSystem> ("P005_Down_small_cheekR");
							if (particleCheekR == null) {
								particleCheekR = Common.ShowParticles ("Particles/P005/P005_Down_small", mRole.gameObject, -1, false);
								particleCheekR.gameObject.name = "P005_Down_small_cheekR";
							}
							ParticleSystem particleCheekL = mRole.gameObject.FindComponent<ParticleSystem> ("P005_Down_small_cheekL");
							if (particleCheekL == null) {
								particleCheekL=Common.ShowParticles ("Particles/P005/P005_Down_small", mRole.gameObject, -1, false);
								particleCheekL.gameObject.name = "P005_Down_small_cheekL";
							}	
							Transform cheekRtf = mRole.gameObject.FindGameObjectByNameInAllChildren ("cheek_r").transform;
							particleCheekR.transform.position = cheekRtf.transform.position;
							Transform cheekLtf = mRole.gameObject.FindGameObjectByNameInAllChildren ("cheek_l").transform;
							particleCheekL.transform.position = cheekLtf.transform.position;
							particleCheekR.Play ();
							particleCheekL.Play ();
						} else if(sender.Template.Type.ToString () == "Brow") {
							Debug.Log ("  sender.Template.Type.ToString()   =======================   " +sender.Template.Type.ToString());
							ParticleSystem particleBrowR = mRole.gameObject.FindComponent<ParticleSystem> ("P005_Down_small_browR");
							if (particleBrowR == null) {
								particleBrowR = Common.ShowParticles ("Particles/P005/P005_Down_small", mRole.gameObject, -1, false);
								particleBrowR.gameObject.name = "P005_Down_small_browR";
							}
							ParticleSystem particleBrowL = mRole.gameObject.FindComponent<ParticleSystem> ("P005_Down_small_browL");
							if (particleBrowL == null) {
								particleBrowL=Common.ShowParticles ("Particles/P005/P005_Down_small", mRole.gameObject, -1, false);
								particleBrowL.gameObject.name = "P005_Down_small_browL";
							}
							Transform browRtf = mRole.gameObject.FindGameObjectByNameInAllChildren ("Brow_r").transform;
							particleBrowR.transform.position = browRtf.transform.position;
							Transform browLtf = mRole.gameObject.FindGameObjectByNameInAllChildren ("Brow_l").transform;
							particleBrowL.transform.position = browLtf.transform.position;
							particleBrowR.Play ();
							particleBrowL.Play ();
						}
					}
					else
					{
						mIsCollide = false;
						TipAnimation(true);
					}
                    break;
                // Tapping a selected non-paintbrush item takes it off. A selected paintbrush item
                // restarts the tip blink, and lip types are put on again with mIsCollide reset.
                case P005ScrollItem.State.Selected:
					m_scrollContainer.RefreshCurScrollList();
                    if (sender.Template.IsPaintbrush == false)
                    {
                        mRole.TakeoffDress(_selectedItemType);
                    }
                    else
                    {
                        TipAnimation(true);

                        if (_selectedItemType == "Lipstick" || _selectedItemType == "Lipgloss")
                        {
                            mRole.PutonDress(_selectedItemType, sender.Template.key, true);
                            mIsCollide = false;
                        }
                    }
                    break;
                case P005ScrollItem.State.GetFree:
                    // Marks the item as locked and plays the reward video keyed by its GetFreeKey.
                    sender.isLockState = true;
                    WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, true);
                    break;
                case P005ScrollItem.State.Locked:
                    Store.ShowMiniStore(Store.StoreType.Costumes);
                    break;
                case P005ScrollItem.State.LevelLimit:
                    break;
                case P005ScrollItem.State.Costed:
                    break;
                default:
                    break;
            }

            // CancelInvoke before Invoke keeps only one pending reset, so the 0.3 s window
            // restarts on every accepted select.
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
    /// Applies the same rotations as ClickPaintbrush, but to the local angles, while an item is
    /// dragged out; the *_01 keys are left as they are.
    /// </summary>
    protected void OnDragOutItemAngleChange(P005ScrollItem sender)
    {
        string _selectedItemType = sender.Template.Type;
        string scrollItemKey = sender.Template.key;
		if(scrollItemKey == "Eyeline_01" || scrollItemKey == "Eyeshadow_01" || 
			scrollItemKey == "Blusher_01" || scrollItemKey == "Lipstick_01"|| scrollItemKey == "Lipgloss_01")
		{
			return;
		}

		if(_selectedItemType == "Eyeshadow" || _selectedItemType == "Blusher")
		{
			sender.mIcon.transform.localEulerAngles = new Vector3(0f,0f,287f);
		}else if(_selectedItemType == "Eyeline"){
			sender.mIcon.transform.localEulerAngles = new Vector3(0f,0f,60f);
		}else
		{
			sender.mIcon.transform.localEulerAngles = new Vector3(0f,0f,20f);
		}
    }

    /// <summary>
    /// Runs OnSelectedItem first, so drag-out is subject to the same 0.3 s debounce. For paintbrush
    /// items it then moves the camera to the close-up for the type, but only while it is at the
    /// original position.
    /// </summary>
    protected void OnDragOutItem(P005ScrollItem sender)
    {
        Common.PlaySoundEffect("P005:002");
		OnSelectedItem (sender);
        string _selectedItemType = sender.Template.Type;
        if (sender.Template.IsPaintbrush)
        {
            QueenRole.E_DressUpTye dressUpType = QueenRole.ConversionDressUpToEnum(_selectedItemType);
            if (dressUpType == QueenRole.E_DressUpTye.Eyeline || dressUpType == QueenRole.E_DressUpTye.Eyeshadow)
            {
                if (mCurCameraAniType == E_CameraAniType.Origion)
                {
                    mCurCameraAniType = E_CameraAniType.EyesPos;
                    CameraMove(mCamera1);
                }               
             }else if(dressUpType == QueenRole.E_DressUpTye.Blusher)
            {
                if (mCurCameraAniType == E_CameraAniType.Origion)
                {
                    mCurCameraAniType = E_CameraAniType.FacePos;
                    CameraMove(mCamera3);
                }
            }
            else if (dressUpType == QueenRole.E_DressUpTye.Lipgloss || dressUpType == QueenRole.E_DressUpTye.Lipstick)
            {
                if (mCurCameraAniType == E_CameraAniType.Origion)
                {
                    mCurCameraAniType = E_CameraAniType.MouthPos;
                    CameraMove(mCamera2);
                }
            }
        }

        string scrollItemKey =  sender.Template.key;
		if(scrollItemKey == "Eyeline_01" || scrollItemKey == "Eyeshadow_01" || 
			scrollItemKey == "Blusher_01" || scrollItemKey == "Lipstick_01"|| scrollItemKey == "Lipgloss_01")
		{
			return;
		}

        // The Cut preview is shown for every type, but only non-Eyeline types get its prop sprite
        // set here.
        GameObject designP = sender.gameObject.FindGameObjectByName("Cut");
        if (designP != null)
        {
            designP.gameObject.SetActive(true);
            if (_selectedItemType != "Eyeline")
            {
		        UISprite propSprite = designP.FindGameObjectByName("prop").GetComponent<UISprite>();
                propSprite.spriteName = sender.Template.PropIcon;
            }
        }

        GameObject prop = sender.mIcon.gameObject.FindGameObjectByName("prop");
        if (prop != null)
        {
            prop.gameObject.SetActive(false);
        }

        GameObject back = sender.mIcon.gameObject.FindGameObjectByName("back");
        if (back != null)
        {
            back.gameObject.SetActive(false);
        }

        GameObject back1 = sender.mIcon.gameObject.FindGameObjectByName("back1");
        if (back1 != null)
        {
            back1.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// While a paintbrush is dragged, asks the role to paint at collisionPos. On a hit it plays the
    /// general_smash particle (except for Eyeline), stops the tip blink, counts the key toward
    /// progress (except the *_01 keys), plays P005:001 if it is silent and marks the stroke as
    /// painted.
    /// </summary>
    protected void OnMovingItem(P005ScrollItem sender, Vector3 collisionPos)
    {
        string _selectedItemType = sender.Template.Type;
        string scrollItemKey = sender.Template.key;
        if (sender.Template.IsPaintbrush)
		{
			mIsCollide = mRole.PaintBrush(collisionPos, _selectedItemType,sender.Template.key);
			if (mIsCollide)
			{

				if(sender.Template.Type != "Eyeline")
				{
					ParticleSystem particleStarFly = sender.mIcon.gameObject.FindComponent<ParticleSystem> ("general_smash");
					if (!particleStarFly.isPlaying) {
						particleStarFly.Play ();
					}
				} 
				TipAnimation(false);
				if(scrollItemKey != "Eyeline_01" && scrollItemKey != "Eyeshadow_01" && 
					scrollItemKey != "Blusher_01" && scrollItemKey != "Lipstick_01" && scrollItemKey != "Lipgloss_01")
				{
	                CheckGameFinish(sender.Template.key);
				}
                
                if (!Common.IsPlaySoundEffect("P005:001"))
				    Common.PlaySoundEffect("P005:001");
                IsPainted = true;
            }

		}        
    }

    /// <summary>
    /// When a paintbrush drag ends, it stops the particle and saves the paint for the type. For
    /// types other than Eyeline and Eyeshadow it queues a return to idle, and it counts the stroke
    /// if anything was painted; it returns false on every path.
    /// </summary>
    protected bool OnMovingEnd(P005ScrollItem sender, Vector3 collisionPos)
    {
        if (sender.Template.IsPaintbrush)
        {
			if(sender.Template.Type != "Eyeline")
			{
				ParticleSystem particleStarFly = sender.mIcon.gameObject.FindComponent<ParticleSystem> ("general_smash");
				if (particleStarFly != null) {
					particleStarFly.Stop ();
				}
			} 

            string _selectedItemType =sender.Template.Type;
            mRole.SavePaint(_selectedItemType);

            if (_selectedItemType != "Eyeline" && _selectedItemType != "Eyeshadow")
            {
                randomIdleController.isEnable = false;
                mRole.OldAnimatorEntity.OnAnimationCompleted -= GoBackNormalIdle;
                mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
            }
        
            if (IsPainted)
            {
                playFinishSoundCount++;
                IsPainted = false;
                if (playFinishSoundCount >= 3 && !Common.IsPlaySoundEffect("Common:015") && !mCheckPlayGuideSound.IsPlayGuideSound())
				{
                    if (Common.IsPlaySoundEffect("P005:003"))
                    {
                        Common.StopSoundEffect("P005:003");
                    }
					Common.PlaySoundEffect ("Common:015");
					playFinishSoundCount = 0;
				}
            }
        }

        return false;
    }

    /// <summary>
    /// Undoes the drag-out decoration when an item goes back: it hides Cut and shows prop, back and
    /// back1 again; the *_01 keys are skipped.
    /// </summary>
    protected void OnReturnBackItem(P005ScrollItem sender)
    {
        string scrollItemKey = sender.Template.key;
		if(scrollItemKey == "Eyeline_01" || scrollItemKey == "Eyeshadow_01" || 
			scrollItemKey == "Blusher_01" || scrollItemKey == "Lipstick_01"|| scrollItemKey == "Lipgloss_01")
		{
			return;
		}

        GameObject designP = sender.mIcon.gameObject.FindGameObjectByName("Cut");
        if (designP != null)
        {
            designP.gameObject.SetActive(false);
        }

        GameObject prop = sender.mIcon.gameObject.FindGameObjectByName("prop");
        if (prop != null)
        {
            prop.gameObject.SetActive(true);
        }

        GameObject back = sender.mIcon.gameObject.FindGameObjectByName("back");
        if (back != null)
        {
            back.gameObject.SetActive(true);
        }

        GameObject back1 = sender.mIcon.gameObject.FindGameObjectByName("back1");
        if (back1 != null)
        {
            back1.gameObject.SetActive(true);
        }

	}

    /// <summary>
    /// Switches the scene to a new item type. It resets the finger guides and camera, handles the
    /// eye blink and the eyeline and eyelash fades, clears the tip blink and decides whether random
    /// idles run.
    /// </summary>
    protected void OnTypeChange(string typeString)
    {
        mCurType = typeString;
		mFingerTip.EnableTip = false;
		SetFingerTipEnable (false, null);
		// Eye types aim the finger guide at eye_l, lip types at mouth_x and Blusher at cheek_l;
		// any other type uses the plain mFingerTip instead.
		if (typeString == "Eyeshadow" || typeString == "Eyeline") 
		{
			SetFingerTipEnable (true, mRole.gameObject.FindGameObjectByNameInAllChildren ("eye_l"));
		} 
		else if(typeString == "Lipstick" || typeString == "Lipgloss")
		{
			SetFingerTipEnable (true, mRole.gameObject.FindGameObjectByNameInAllChildren ("mouth_x"));
		}
		else if(typeString == "Blusher")
		{
			SetFingerTipEnable (true, mRole.gameObject.FindGameObjectByNameInAllChildren ("cheek_l"));
		}else
		{
			mFingerTip.EnableTip = true;
		}
		mRole.ResetLookAt ();
		if (mCurCameraAniType != E_CameraAniType.Origion) {
			CameraMove (mCamera0);
			mCurCameraAniType = E_CameraAniType.Origion;
		}
		// The eyes count as closing or closed while Blink_a or Blink_b plays with argument 1.
		bool isPlayingEyeAnim = ((mRole.OldAnimatorEntity.IsPlaying ("Blink_b", 1)) || (mRole.OldAnimatorEntity.IsPlaying ("Blink_a", 1)));
		Material oldMaterial = mRole.GetEyelashMaterial ();
		// Eyeshadow closes the eyes with Blink_a unless they are already closing, and fades both
		// eyeline materials to alpha 0.2 over 0.2 s.
		if(typeString == "Eyeshadow")
		{
			if (!isPlayingEyeAnim) {
				Debug.Log ("闭眼");
				mRole.OldAnimatorEntity.PlayAnimation ("Blink_a", 0.1f, 1, 1, true, 1);
				mRole.OldAnimatorEntity.OnAnimationCompleted+= RefreshRoleMeshCollider;
			}

			Material oldMaterial_r = (mRole.gameObject.FindGameObjectByNameInAllChildren ("Eyeline_r").GetComponent<Renderer> ().material);
			Material oldMaterial_l = mRole.gameObject.FindGameObjectByNameInAllChildren ("Eyeline_l").GetComponent<Renderer> ().material;
			oldMaterial_r.DOColor(new Color(1,1,1,0.2f),0.2f);
			oldMaterial_l.DOColor(new Color(1,1,1,0.2f),0.2f);
		}else
		{
			// Any other type opens closed eyes with Blink_c and then rebakes the colliders and
			// returns to idle; the eyeline goes back to full alpha.
			if (isPlayingEyeAnim) {
				Debug.Log ("睁眼");
				mRole.OldAnimatorEntity.PlayAnimation ("Blink_c", 0.1f, 1, 1, true, 1);
				mRole.OldAnimatorEntity.OnAnimationCompleted+= RefreshRoleMeshCollider;
				mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
			}
		 
			Material oldMaterial_r =(mRole.gameObject.FindGameObjectByNameInAllChildren ("Eyeline_r").GetComponent<Renderer> ().material);
			Material oldMaterial_l = mRole.gameObject.FindGameObjectByNameInAllChildren ("Eyeline_l").GetComponent<Renderer> ().material;
			oldMaterial_r.DOColor(new Color(1,1,1,1f),0.2f);
			oldMaterial_l.DOColor(new Color(1,1,1,1f),0.2f);
		}
		// Eyeline always plays Blink_c and fades the eyelash material to 0.3; every other type
		// restores the eyelash material to full alpha.
		if(typeString == "Eyeline")
		{
			Debug.Log ("画眼线");
			Material oldMaterial_r = (mRole.gameObject.FindGameObjectByNameInAllChildren ("Eyeline_r").GetComponent<Renderer> ().material);
			Material oldMaterial_l = mRole.gameObject.FindGameObjectByNameInAllChildren ("Eyeline_l").GetComponent<Renderer> ().material;
			oldMaterial_r.DOColor(new Color(1,1,1,1f),0.2f);
			oldMaterial_l.DOColor(new Color(1,1,1,1f),0.2f);
			mRole.OldAnimatorEntity.PlayAnimation ("Blink_c", 0.1f, 1, 1, true, 1);
			mRole.OldAnimatorEntity.OnAnimationCompleted += RefreshRoleMeshCollider;


	        oldMaterial.DOFade (0.3f, 0.2f);

		}
		else {
	        oldMaterial.DOFade (1, 0.2f);
	    }
        //闪动
        if (mTipTweenSequence != null)
        {
            mTipTweenSequence.Kill(false);
        }
        mCurMaterial.DOKill(false);



		// For paint types, random idles are switched off. Lips and Blusher play IdleEye when no
		// blink is running, while eye types, or any paint type during a blink, re-enable idles and
		// stop the tip blink; non-paint types always get IdleEye with idles on.
		if(typeString=="Eyeline"||typeString=="Eyeshadow"||typeString=="Blusher"||typeString=="Lipstick"||typeString=="Lipgloss")
		{
			randomIdleController.isEnable = false;
			if (typeString != "Eyeshadow" && typeString != "Eyeline" && !mRole.OldAnimatorEntity.IsPlaying("Blink_a",1) && !mRole.OldAnimatorEntity.IsPlaying("Blink_b",1)&& !mRole.OldAnimatorEntity.IsPlaying("Blink_c",1))
	        {
				mRole.OldAnimatorEntity.PlayAnimation("IdleEye", 0.1f, 1, 1, true, 1);
			}
	        else
	        {
				randomIdleController.isEnable = true;
				TipAnimation(false);
	        }
		}
		else
		{
			mRole.OldAnimatorEntity.PlayAnimation("IdleEye", 0.1f, 1, 1, true, 1);
			randomIdleController.isEnable = true;
		}

    }

    /// <summary>
    /// 查询物品
    /// </summary>
    /// <param name="itemTypeStr"></param>
    /// <returns></returns>
    protected string QueryScrollItemKeyByType(string itemTypeStr)
    {
        string value = GameProgressData.Instance.QueryDress(mRole.RoleKey, itemTypeStr);
        return value;
    }

    /// <summary>
    /// Prepares each item's icon when the container loads it, with different decoration for the
    /// *_01 keys, for each paint type and for paintbrush particles.
    /// </summary>
    protected void OnLoadDifferentType(P005ScrollItem sender)
    {
        string scrollItemKey = sender.Template.key;
        string itemType = sender.Template.Type;
		GameObject iconObj = sender.gameObject.FindGameObjectByName ("Icon");

		if(itemType == "Eyeline" || itemType == "Eyeshadow" || itemType == "Blusher" || 
			itemType == "Lipstick" || itemType == "Lipgloss")
		{
			// For paint types, the item's Selected child is switched back on whenever the item
			// resets its scale.
			sender.OnResetScale += delegate(P005ScrollItem dragItem) {
				if(!sender.gameObject.FindGameObjectByNameInAllChildren("Selected").activeSelf)
				{
					sender.gameObject.FindGameObjectByNameInAllChildren("Selected").SetActive(true);
				}
			};
		}
		// The *_01 keys lose their decoration and Cut, take an icon from the UIdecorate atlas and
		// are reset to the origin, no rotation and a 67x64 size.
		if(scrollItemKey == "Eyeline_01" || scrollItemKey == "Eyeshadow_01" || 
			scrollItemKey == "Blusher_01" || scrollItemKey == "Lipstick_01"|| scrollItemKey == "Lipgloss_01")
		{
			if(iconObj.FindGameObjectByName("back") != null)
			{
				iconObj.FindGameObjectByName("back").SetActive(false);
			}
			if(iconObj.FindGameObjectByName("back1") != null)
			{
				iconObj.FindGameObjectByName("back1").SetActive(false);
			}
			if(iconObj.FindGameObjectByName("prop") != null)
			{
				iconObj.FindGameObjectByName("prop").SetActive(false);
			}
			if(sender.gameObject.FindGameObjectByName("Cut")!= null)
			{
				sender.gameObject.FindGameObjectByName("Cut").SetActive(false);
			}
			iconObj.GetComponent<UISprite> ().atlas = Resources.Load<UIAtlas>("UI/Atlas/UIdecorate");
			iconObj.transform.localPosition =Vector3.zero;
			iconObj.transform.localEulerAngles = Vector3.zero;
			iconObj.GetComponent<UISprite> ().width = 67;
			iconObj.GetComponent<UISprite> ().height = 64;
		}
		else
		{
			// Other paint items show their CollisionIcon on back; lips are also rotated 20
			// degrees, and Eyeline additionally shows DesignIcon on back1.
			if(itemType == "Lipstick" || itemType == "Lipgloss")
			{
				iconObj.transform.localEulerAngles = new Vector3(0f,0f,20f);
				GameObject back = iconObj.FindGameObjectByName("back");
	            back.GetComponent<UISprite>().spriteName = sender.Template.CollisionIcon;
			}
			if(itemType == "Blusher" || itemType == "Eyeshadow")
			{
				GameObject back = iconObj.FindGameObjectByName("back");
	            back.GetComponent<UISprite>().spriteName = sender.Template.CollisionIcon;
			}
			if(itemType == "Eyeline")
			{
				GameObject back = iconObj.FindGameObjectByName("back");
	            back.GetComponent<UISprite>().spriteName = sender.Template.CollisionIcon;

				GameObject back1 = iconObj.FindGameObjectByName("back1");
	            back1.GetComponent<UISprite>().spriteName = sender.Template.DesignIcon;
			}

			GameObject designP = sender.gameObject.FindGameObjectByName("Cut");
			if(designP != null)
			{
				 // Eyeline activates Cut and picks line_NN with the same index rule as
				 // ClickPaintbrush; other types only set the prop sprite and leave Cut's active
				 // state unchanged.
				 if(sender.Template.Type=="Eyeline")
				{
					designP.SetActive(true);
					UISprite back = designP.FindGameObjectByName("back1").GetComponent<UISprite>();
					int indexNum = int.Parse(sender.Template.key.Split('_')[1]) - 1;
					if(indexNum >= 10)
						back.spriteName = "line_"+indexNum;
					else
						back.spriteName = "line_0"+indexNum;
				}else
				{
					UISprite back = designP.FindGameObjectByName("prop").GetComponent<UISprite>();
					back.spriteName = sender.Template.PropIcon;
				}
			}
		}
		// Paintbrush items other than Eyeline get a looping general_smash particle under their
		// Collision child, created once and not played on awake; OnMovingItem plays it and
		// OnMovingEnd stops it.
		if(sender.Template.IsPaintbrush && sender.Template.Type != "Eyeline")
		{
			ParticleSystem particleStarsFly = sender.gameObject.FindComponent<ParticleSystem> ("general_smash");
			if (particleStarsFly == null) {
				particleStarsFly = Common.ShowParticles ("Particles/general/general_smash", sender.gameObject.FindGameObjectByNameInAllChildren ("Collision"), -1, false);
				particleStarsFly.gameObject.name = "general_smash";
				var mainstar = particleStarsFly.main;
				mainstar.loop = true;
				mainstar.playOnAwake = false;
			}
		}
    }

    /// <summary>
    /// Springs the type's page back to local position (17, 311, 0) with strength 3 when it has a
    /// SpringPanel.
    /// </summary>
    protected void OnChangeTypeScrollView(ScrollCheckBox scrollViewCheckBox)
    {
        GameObject page = scrollViewCheckBox.TargetPage;
        if (page.GetComponent<SpringPanel>() != null)
        {
            //拖拽列表恢复原位
            SpringPanel.Begin(page, new Vector3(17, 311, 0), 3f);
            page.GetComponent<SpringPanel>().enabled = true;
        }
    }

    protected UnityEngine.GameObject mFingerTip_01;
	protected GameObject fingerObjpos = null;

    /// <summary>
    /// true builds a looping sequence that fades mCurMaterial to alpha 1 and 0 three times, with
    /// 0.3 s fades and 0.3 s gaps, for a 3.3 s cycle. false fades the material to alpha 0 over 0.3
    /// s; both paths use the id TipAnimation, so each call kills the previous one.
    /// </summary>
    protected void TipAnimation(bool isEnable)
    {
        if (isEnable)
        {
            DOTween.Kill("TipAnimation",false);
            mTipTweenSequence = DOTween.Sequence();
            mTipTweenSequence.Append(mCurMaterial.DOColor(new Color(1, 1, 1, 1), 0.3f));
            mTipTweenSequence.AppendInterval(0.3f);
            mTipTweenSequence.Append(mCurMaterial.DOColor(new Color(1, 1, 1, 0.0f), 0.3f));
            mTipTweenSequence.AppendInterval(0.3f);
            mTipTweenSequence.Append(mCurMaterial.DOColor(new Color(1, 1, 1, 1), 0.3f));
            mTipTweenSequence.AppendInterval(0.3f);
            mTipTweenSequence.Append(mCurMaterial.DOColor(new Color(1, 1, 1, 0.0f), 0.3f));
            mTipTweenSequence.AppendInterval(0.3f);
            mTipTweenSequence.Append(mCurMaterial.DOColor(new Color(1, 1, 1, 1), 0.3f));
            mTipTweenSequence.AppendInterval(0.3f);
            mTipTweenSequence.Append(mCurMaterial.DOColor(new Color(1, 1, 1, 0.0f), 0.3f));
            mTipTweenSequence.SetLoops(-1);
            mTipTweenSequence.SetId("TipAnimation");
        }
        else
        {
            DOTween.Kill("TipAnimation",false);
            mCurMaterial.DOColor(new Color(1, 1, 1, 0.0f), 0.3f).SetId("TipAnimation");
        }
    }

    /// <summary>
    /// One-shot handler that unsubscribes itself. For seven named face parts it bakes the current
    /// SkinnedMeshRenderer pose into a new Mesh and assigns it to the part's MeshCollider, so the
    /// colliders follow the pose a blink left behind.
    /// </summary>
    protected void RefreshRoleMeshCollider()
    {
        mRole.OldAnimatorEntity.OnAnimationCompleted -= RefreshRoleMeshCollider;
        string[] gameObject = new string[] { "Eyeshadow_r", "Eyeshadow_l", "Eyeline_r", "Eyeline_l", "Blusher_l", "Blusher_r", "Lipstick" }; 
        GameObject roleObj = mRole.gameObject;
        for (int i = 0; i < gameObject.Length; i++)
        {
            GameObject target = roleObj.FindGameObjectByNameInAllChildren(gameObject[i]);
            MeshCollider targetMeshCollider = target.GetComponent<MeshCollider>();
            SkinnedMeshRenderer targetSkinnedMeshRenderer = target.GetComponent<SkinnedMeshRenderer>();
            Mesh mesh = new Mesh();
            targetSkinnedMeshRenderer.BakeMesh(mesh);
            targetMeshCollider.sharedMesh = mesh;
        }
    }

    protected void OnPlayCloseEyeAnimationCompeleted()
    {
    }

    /// <summary>
    /// Shows the fly-out particle, then after 2.6 s shows the first star. 0.3 s later it moves that
    /// star to the Goback button over 1 s and shows the second star, and 0.5 s after that the
    /// second star moves there over 1 s after a further 0.5 s delay.
    /// </summary>
    protected void GameFinishFlyStar()
    {
		GameObject particleStarFly = UI_Root.FindGameObjectByNameInAllChildren ("general_GameStar_flyout");
        particleStarFly.SetActive(true);
        GameObject starGo = UI_Root.FindGameObjectByNameInAllChildren("fly");
        GameObject starGo_01 = UI_Root.FindGameObjectByNameInAllChildren("fly_1");
        GameObject home = mGameMenu.FindGameObjectByName("Goback");
        Common.PlaySoundEffect("Common:031");
        Schedule.scheduleOnce(gameObject, (float obj) =>
        {
            starGo.SetActive(true);
            Schedule.scheduleOnce(this.gameObject, (float o) =>
            {
                starGo.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear);
                starGo_01.SetActive(true);
                Schedule.scheduleOnce(this.gameObject, (float o1) =>
                {
                    starGo_01.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear).SetDelay(0.5f);
				},0.5f);
			},0.3f);
        }, 1.7f+0.9f);
    }

    /// <summary>
    /// Records a key on first use and, until the bar is full, adds 0.1 to progress. For example,
    /// four distinct keys give 0.4, and a repeated key adds nothing.
    /// </summary>
    protected void CheckGameFinish(string scrollItemKey)
    {
        if (!mUsedScrollItemNameList.Contains(scrollItemKey))
        {
            mUsedScrollItemNameList.Add(scrollItemKey);
            if (!mIsOkBtnShowd)
            {
                progress += 0.1f;
                mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0f, 1f));
            }
        }
    }

    protected void OnTouchBgBegin(NGUIEventDelegate eventDelegate)
    {
        bgParticle.Play();
        // The touch position is converted to world space with the UI camera, so the particle sits
        // under the finger.
        bgParticle.gameObject.transform.position = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
    }

    protected void OnTouchBgMoving(NGUIEventDelegate eventDelegate)
    {
        bgParticle.gameObject.transform.position = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
    }

    protected void OnTouchBgEnd(NGUIEventDelegate eventDelegate)
    {
        bgParticle.Stop();
    }

	protected Vector3 mFingerOriginPos = Vector3.zero;

    #region 随机动作
    /// <summary>
    /// Runs only while IdleEye is playing; it plays idleAnimationArr[2] (Smile_03) and returns to
    /// IdleEye through GoBackNormalIdle once that completes.
    /// </summary>
    protected void RandomAnimation()
    {
        if (mRole.OldAnimatorEntity.IsPlaying("IdleEye", 1))
        {
            int index = 2;
            mRole.OldAnimatorEntity.PlayAnimation(idleAnimationArr[index], 0.1f, 1, 1, true, 1);
            mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
        }
    }

    /// <summary>
    /// One-shot: it unsubscribes itself and plays IdleEye. Random idles resume only outside the
    /// paint types, whose idle state OnTypeChange controls.
    /// </summary>
    protected void GoBackNormalIdle()
    {
        mRole.OldAnimatorEntity.OnAnimationCompleted-=GoBackNormalIdle;
        mRole.OldAnimatorEntity.PlayAnimation("IdleEye", 0.1f, 1, 1, true, 1);

        if (mCurType != "Eyeline" && mCurType != "Eyeshadow" && mCurType != "Blusher" && mCurType != "Lipstick" && mCurType != "Lipgloss") {
            randomIdleController.isEnable = true;
        }
    }
    #endregion

    /// <summary>
    /// When Common:023 is playing, the base next-button action waits 2 s; otherwise it runs at
    /// once.
    /// </summary>
    protected override void OnClickNextBtn()
    {
        if (Common.IsPlaySoundEffect("Common:023"))
        {
            Schedule.scheduleOnce(this.gameObject, (o) =>
            {
                base.OnClickNextBtn();
            }, 2);
        }
        else
        {
            base.OnClickNextBtn();
        }
    }

    /// <summary>
    /// Plays a legacy animation forwards or backwards.
    /// </summary>
    /// <param name="target">Object holding the legacy animation.</param>
    /// <param name="animationName">Legacy animation name.</param>
    /// <param name="isReverse">Default is false.</param>
    public static void PlayLegacyAnimation(GameObject target, string animationName, bool isReverse)
    {
        // The reverse branch starts from the current time, or from the clip's length when the time
        // is 0, so a clip at rest plays backwards from its end.
        float time =target.GetComponent<Animation>()[animationName].time;

        if (isReverse == false) {
            //正常的播放设置
            target.GetComponent<Animation>()[animationName].time = time;
            target.GetComponent<Animation>()[animationName].speed = 1f;
            target.GetComponent<Animation>().CrossFade(animationName);
        } else {
            //逆转播放设置
            time = (time != 0 ? time : target.GetComponent<Animation>()[animationName].length);
            target.GetComponent<Animation>()[animationName].time = time;
            target.GetComponent<Animation>()[animationName].speed = -1f;
            target.GetComponent<Animation>().CrossFade(animationName);
        }
    }

    /// <summary>
    /// Moves the scene camera to pos over 0.6 s; used for the close-ups and for the return to
    /// mCamera0.
    /// </summary>
    public void CameraMove(Vector3 pos)
    {
        DOTween.Kill(mSceneCamera,false);
        mSceneCamera.transform.DOMove(pos, 0.6f);
    }

	/// <summary>
	/// true places the guide finger over a face part, and false hides it, kills its sequence and
	/// restores its origin position.
	/// </summary>
	public void SetFingerTipEnable(bool isEnable,GameObject mTargetFingerPosObj)
	{
		if (isEnable) {  
			mFingerTip_01.SetActive (false);
			// The target's world position goes through screen space into the UI camera's world
			// space, and keeping the origin z holds the finger's depth.
			Vector3 screen_pos = Camera.main.WorldToScreenPoint (mTargetFingerPosObj.transform.position);
			screen_pos = UICamera.mainCamera.ScreenToWorldPoint (screen_pos);
			screen_pos.z = mFingerOriginPos.z;
			DOTween.Kill (mFingerTip_01,false);
			// After a 5 s wait, the finger runs three 2.5 s moves to the target with 0.3 s gaps,
			// resetting to its origin after each. The whole 13.4 s cycle loops with id
			// mFingerTip_01, so the next enable or disable kills it.
			Sequence moveSequence = DOTween.Sequence ();
            moveSequence.AppendInterval (5f).AppendCallback (()=>{mFingerTip_01.SetActive (true);}); 
			moveSequence.Append (mFingerTip_01.transform.DOMove (screen_pos, 2.5f)).SetEase (Ease.InOutSine).AppendCallback (()=>{mFingerTip_01.SetActive (false);mFingerTip_01.transform.localPosition = mFingerOriginPos;}); 
			moveSequence.AppendInterval (0.3f).AppendCallback (()=>{mFingerTip_01.SetActive (true);}); 
			moveSequence.Append (mFingerTip_01.transform.DOMove (screen_pos, 2.5f)).SetEase (Ease.InOutSine).AppendCallback (()=>{mFingerTip_01.SetActive (false);mFingerTip_01.transform.localPosition = mFingerOriginPos;}); 
			moveSequence.AppendInterval (0.3f).AppendCallback (()=>{mFingerTip_01.SetActive (true);}); 
			moveSequence.Append (mFingerTip_01.transform.DOMove (screen_pos, 2.5f)).SetEase (Ease.InOutSine).AppendCallback (()=>{mFingerTip_01.SetActive (false);mFingerTip_01.transform.localPosition = mFingerOriginPos;}); 
			moveSequence.AppendInterval (0.3f); 
			moveSequence.SetLoops (-1);
			moveSequence.SetId (mFingerTip_01);
		} else {
			mFingerTip_01.SetActive (false);
			DOTween.Kill (mFingerTip_01,false);
			mFingerTip_01.transform.localPosition = mFingerOriginPos;
		}
	
	}
}
