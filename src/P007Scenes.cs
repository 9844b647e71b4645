/*
 * Runs a five-finger nail-care minigame. On load it removes any saved rings one at a time with
 * tweens. It then steps through five tray tools (Wash, Foam, Towel, Cotton, BuffBar); each tool's
 * drag callbacks raycast from a "ColliderPos" child, mark its tray's mIsFinish, add to the heart
 * bar and, once the tool returns, call ChangeNextState. In the last state a scroll container
 * slides in, and its items change nail shapes, chartlet textures and rings, or paint onto XMCanvas
 * surfaces that are baked to textures and saved on exit. State shared across callbacks: mCurState,
 * progress, bubbleNum, cleanNail, mCurItemDic and the camera state.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class P007Scenes : PMiniGame
{
	#region enum

	/// <summary>
	/// Values 0 to 4 match the finger index parsed from "NailColliderBox_N", and ToString() of a
	/// value is the key passed to CameraMove, so CameraPos needs children named "FingerCamera0Pos"
	/// through "FingerCamera4Pos".
	/// </summary>
	public enum E_CameraFingerAniType
	{
		None             = -1,
		FingerCamera0Pos = 0,
		FingerCamera1Pos = 1,
		FingerCamera2Pos = 2,
		FingerCamera3Pos = 3,
		FingerCamera4Pos = 4,
	}

	/// <summary>
	/// Wash through BuffBar (0 to 4) are used directly as indexes into mTrayContainer. Manicure has
	/// no tray; entering it slides in the scroll container. ChangeNextState moves to the next value
	/// by adding one.
	/// </summary>
	public enum E_P007State
	{
		None     = -1,
		Wash     = 0,
		Foam     = 1,
		Towel    = 2,
		Cotton   = 3,
		BuffBar  = 4,
		Manicure = 5,
		StateCount = 6,
	}

	/// <summary>
	/// HandCamera is the default view. Tapping a nail switches to FingerCamer, and BackHandCamera
	/// is used only while a tattoo item is being dragged.
	/// </summary>
	public enum E_SelectedCameraState
	{
		FingerCamer    = 0,
		HandCamera     = 1,
		BackHandCamera = 2,
	}
	#endregion

	/// <summary>
	/// Keyed by child name under "CameraPos"; holds the world positions that CameraMove applies.
	/// </summary>
	public Dictionary<string, Vector3> cameraPosDic;

	[Header("选择栏弹入的位置")]
	public Vector3 mScrollContainerEnterPos = Vector3.zero;

	/// <summary>
	/// Init places the container at this position plus 100 on x, so it starts out past the exit
	/// point until Show is called.
	/// </summary>
	[Header("选择栏弹出的位置")]
	public Vector3 mScrollContainerExitPos = Vector3.zero;

	#region Field

	/// <summary>
	/// SetFingerTipEnable has a parameter with the same name, which hides this field inside that
	/// method.
	/// </summary>
	public GameObject mTargetFingerPosObj;

	#endregion

	#region Variable
	protected GameObject Art_Root;
	protected GameObject UI_Root;

	protected GameObject mSceneCamera;

	/// <summary>
	/// None tells ChangeState there is no tray to move out yet. Any other value up to BuffBar is
	/// cast to an index into mTrayContainer by every tray handler.
	/// </summary>
	protected E_P007State mCurState = E_P007State.None;

    /// <summary>
    /// The finger whose close-up camera is active or pending. None means no finger;
    /// SetCameraState(HandCamera) and OnMovingEnd reset it.
    /// </summary>
    protected E_CameraFingerAniType mCurCameraFingerAniType = E_CameraFingerAniType.None;

    /// <summary>
    /// Starts at HandCamera, so the first nail tap handled by AddNailEvent's delegate switches to
    /// the finger close-up.
    /// </summary>
    protected E_SelectedCameraState mCurSelectedCameraState = E_SelectedCameraState.HandCamera;


	protected GameObject Hand_Root;
	protected GameObject mHandSkin;

	protected RandomIdleController randomIdleController;
	protected Animator mAnimator;
	protected P007StateMachineBehaviour mStateMachine;
	/// <summary>
	/// Item keys already counted by CheckGameFinish, so each distinct key raises the heart bar at
	/// most once.
	/// </summary>
	protected List<string> mUsedScrollItemNameList;

	/// <summary>
	/// Set by the heart bar's AddFinish handler. After that, CheckGameFinish stops adding progress.
	/// </summary>
	protected bool mIsOkBtnShowd = false;
	protected HeartProgressBar mHeartProgressBar;
	/// <summary>
	/// Shared running total. HeartProgressBarChangeValue and CheckGameFinish each add 0.1 and pass
	/// the value clamped to [0,1] to the bar. The five tray steps add 0.5 between them.
	/// </summary>
	protected float progress;

	/// <summary>
	/// Filled from "TrayContainer_0" to "TrayContainer_4" in order, so a list index equals the
	/// matching E_P007State value.
	/// </summary>
	protected List<TrayContainer> mTrayContainer;
	protected UISprite washTexture;
	/// <summary>
	/// Becomes true on the wash tool's first contact with the hand. It limits progress to one
	/// increment and lets OnWashTouchEnd finish the step.
	/// </summary>
	protected bool isWash = false;
	/// <summary>
	/// Shown when the wash step ends so foam can fill the bubbles; hidden again when the towel step
	/// ends.
	/// </summary>
	protected GameObject mBubbleRoot;

	protected GameObject mCameraPos;

	protected ScrollContainer m_ScrollContainer;
	protected ScrollItem mPaintBrushCurItem;

	protected GameObject mFingerTip;
	protected Vector3 mFingerOriginPos;

	/// <summary>
	/// All three arrays are indexed by finger 0 to 4. ChangeFingernailDeco replaces an element here
	/// when the nail shape changes.
	/// </summary>
	protected FingernailElement[] mFingernailElementArray = new FingernailElement[5];
	protected Material[] mFingerTipMaterials = new Material[5];
	protected Material[] mRingTipMaterials = new Material[5];

	/// <summary>
	/// Holds the result of the last paint call in OnMovingItem; the Select*Canvas methods reset it
	/// to false.
	/// </summary>
	private bool mIsCollider = false;

	/// <summary>
	/// The last item handled by OnMovingItem, set at the end of every call.
	/// </summary>
	private ScrollItem mCurItem;

	private ScrollItem mCurSelectItem;
	private string mCurWearRing;

	/// <summary>
	/// Allows one camera move to a finger close-up per paint drag. OnDragOutItem and OnMovingEnd
	/// set it; OnMovingItem clears it once the camera has moved.
	/// </summary>
	protected bool runOnlyOne = false;

	protected XMCanvas mTattooCanvas;
	/// <summary>
	/// Sized in Init from the tattoo canvas's main texture. SavePaint reads the baked result into
	/// it and sets IsTattoSaved, which lets SelectTattooCanvas restore it and SaveTattooMakeUp
	/// store it.
	/// </summary>
	protected Texture2D mTattooSaveTexture;
	protected bool IsTattoSaved = false;

	protected ParticleSystem mWashingPs;
	protected ParticleSystem mDownPs;
	/// <summary>
	/// Tracks whether the scroll container is shown; the take-back button reads it to choose
	/// between hiding and showing.
	/// </summary>
	protected bool isShow = false;
	protected UIButton mBackTickBtn;

	protected GameObject handTipGo;
	protected Material handTipMaterial;
	/// <summary>
	/// Set when a paint stroke lands during a drag and cleared in OnMovingEnd, so a painted drag
	/// counts toward progress once.
	/// </summary>
	protected bool IsPainted = false;

	/// <summary>
	/// Counts calls to PlayFinishedSound; it returns to zero only when that sound actually plays.
	/// </summary>
	protected int playFinishSoundCount = 0;

	/// <summary>
	/// Active nail shape objects the cotton tool has wiped. Cotton adds until there are five, and
	/// BuffBar removes them until the list is empty.
	/// </summary>
	protected List<GameObject> cleanNail = new List<GameObject>() { };

	/// <summary>
	/// Maps each item type to its selected item key. It is seeded from the ScrollCheckBox children
	/// with empty strings, and the scroll container's OnQueryItem reads it back.
	/// </summary>
	protected Dictionary<string, string> mCurItemDic;

	protected CheckPlayGuideSound mCheckPlayGuideSound;
	/// <summary>
	/// Foam raises this once per bubble that becomes visible and the towel lowers it once per
	/// bubble wiped; 25 is the finish threshold for both.
	/// </summary>
	private int bubbleNum = 0;

	protected bool isFinish = false;
	/// <summary>
	/// Set by a successful drag-out and cleared when a Shade or Polish item returns to the list.
	/// </summary>
	bool isDragOut = false;

	#endregion

	/// <summary>
	/// Indexes of fingers that had a saved ring at load; the TakeOffRing(int) chain walks through
	/// it in order.
	/// </summary>
	protected List<int> mHaveRingFinger = new List<int>();


	/// <summary>
	/// Cleared for 0.3 s after each click or drag-out so a repeated event in that window is
	/// ignored.
	/// </summary>
	protected bool mCanMakeUp = true;

	/// <summary>
	/// Makes ScrollContainerMoveIn call SetManicure only the first time the container finishes
	/// showing.
	/// </summary>
	protected bool isFirstManicure = true;

	#region Unity Event Handle

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P007;
	}

	/// <summary>
	/// Order matters: Init fills Hand_Root, mTattooCanvas and mFingernailElementArray, which
	/// InitHands and InitRing then read.
	/// </summary>
	protected override void SuperAwake()
	{
		base.SuperAwake();
		Init();
		InitHands();
		InitRing();
		AutoInitRightTopButton();
		AutoInitSnapShot();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		Invoke("delaySceneLockPanel", 1f);

		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
		{
			GameProgressData.FirstTime = 7;
		}

	}

	protected override void OnLoaded()
	{
		base.OnLoaded();
		Common.PlaySoundEffect("P007:006");
		// Ring removal starts 0.4 s after load, and its chain ends by invoking GameStart, so the
		// first tray only appears after every ring is gone.
		Invoke("TakeOffRing", 0.4f);
	}

	protected void delaySceneLockPanel()
	{
		// The lock panel pops up only when the nail pack is neither bought nor unlocked for this
		// page; otherwise an event is reported through WJUtils.UmengEvent.
		if (!Common.IsNailPurchased() && !GetFreePanel.IsUnlock("P007"))
		{
			SceneLockPanel.Popup("P007", Store.StoreType.Nail);
		}
		else
		{
			WJUtils.UmengEvent("gameInPay", QueryCurrentPage());
		}
	}

	protected override void OnExit()
	{
		// The painted textures are written to storage before base.OnExit runs.
		SaveFingerMakeUp();
		SaveTattooMakeUp();
		base.OnExit();
		if (Common.IsNailPurchased() || GetFreePanel.IsUnlock("P007"))
		{
			WJUtils.UmengEvent("gameBackPay", QueryCurrentPage());
		}
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
	}

	#endregion

	/// <summary>
	/// Finds scene objects by name, wires the tray, scroll and hand events, caches materials and
	/// sets starting values. It must run before InitHands and InitRing.
	/// </summary>
	protected void Init()
	{
		mCheckPlayGuideSound = gameObject.AddComponent<CheckPlayGuideSound>();
		Art_Root = GameObject.Find("Art");
		UI_Root = GameObject.Find("UI Root");

		Hand_Root = WJUtils.FindGameObjectByName(Art_Root, "Hand");
		Hand_Root.GetComponent<NGUIEventDelegate>().OnTouchBegin += new NGUIEventDelegate.EventParams(OnTouchHandBegin);

		randomIdleController = gameObject.GetComponent<RandomIdleController>();
		mSceneCamera = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "Camera");
		mAnimator = Hand_Root.GetComponent<Animator>();
		mStateMachine = Hand_Root.AddComponent<P007StateMachineBehaviour>();
		mStateMachine.onStateExit += OnAnimatorStateExit;
		mCameraPos = WJUtils.FindGameObjectByName(Art_Root, "CameraPos");

		// Init Field
		mUsedScrollItemNameList = new List<string>();

		// Dictionary.Add throws if two CameraPos children share a name. Positions are read once
		// here, so moving those children later has no effect on CameraMove.
		cameraPosDic = new Dictionary<string, Vector3>();
		for (int i = 0; i < mCameraPos.transform.childCount; i++)
		{
			string key = mCameraPos.transform.GetChild(i).name;
			Vector3 worldPos = mCameraPos.transform.GetChild(i).transform.position;
			cameraPosDic.Add(key, worldPos);
		}
		mHandSkin = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "P007_Hand_Dirty");

		washTexture = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "wash").GetComponent<UISprite>();
		mBubbleRoot = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "BubbleRoot");
		mTrayContainer = new List<TrayContainer>();
		// The tray order must match E_P007State, because handlers index this list with
		// (int)mCurState.
		for (int i = 0; i < 5; i++)
		{
			GameObject container = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "TrayContainer_" + i);
			TrayContainer iTray = container.GetComponent<TrayContainer>();
			mTrayContainer.Add(iTray);
		}

		// Each tray gets its own four callbacks for touch begin, moving, touch end and go-back;
		// every callback returns false.
		mTrayContainer[0].OnTouchBegin += new DragObject.EventTouchBegin(OnWashTouchBegin);
		mTrayContainer[0].OnMoving += new DragObject.EventMoving(OnWashMoving);
		mTrayContainer[0].OnTouchEnd += new DragObject.EventTouchEnd(OnWashTouchEnd);
		mTrayContainer[0].OnGoBack += new DragObject.EventGoBack(OnWashGoBack);

		mTrayContainer[1].OnTouchBegin += new DragObject.EventTouchBegin(OnFoamTouchBegin);
		mTrayContainer[1].OnMoving += new DragObject.EventMoving(OnFoamMoving);
		mTrayContainer[1].OnTouchEnd += new DragObject.EventTouchEnd(OnFoamTouchEnd);
		mTrayContainer[1].OnGoBack += new DragObject.EventGoBack(OnFoamGoBack);

		mTrayContainer[2].OnTouchBegin += new DragObject.EventTouchBegin(OnTowelTouchBegin);
		mTrayContainer[2].OnMoving += new DragObject.EventMoving(OnTowelMoving);
		mTrayContainer[2].OnTouchEnd += new DragObject.EventTouchEnd(OnTowelTouchEnd);
		mTrayContainer[2].OnGoBack += new DragObject.EventGoBack(OnTowelGoBack);

		mTrayContainer[3].OnTouchBegin += new DragObject.EventTouchBegin(OnCottonTouchBegin);
		mTrayContainer[3].OnMoving += new DragObject.EventMoving(OnCottonMoving);
		mTrayContainer[3].OnTouchEnd += new DragObject.EventTouchEnd(OnCottonTouchEnd);
		mTrayContainer[3].OnGoBack += new DragObject.EventGoBack(OnCottonGoBack);


		mTrayContainer[4].OnTouchBegin += new DragObject.EventTouchBegin(OnBuffBarTouchBegin);
		mTrayContainer[4].OnMoving += new DragObject.EventMoving(OnBuffBarMoving);
		mTrayContainer[4].OnTouchEnd += new DragObject.EventTouchEnd(OnBuffBarTouchEnd);
		mTrayContainer[4].OnGoBack += new DragObject.EventGoBack(OnBuffBarGoBack);

		// Every finger starts with eShape1, which matches the "shape01" default written to
		// mCurItemDic["Shape"] below.
		FingernailManager.Init(Hand_Root);
		for (int i = 0; i < 5; i++)
		{
			mFingernailElementArray[i] = FingernailManager.ShowFinger(
				(FingernailManager.E_FingernailType)i, FingernailManager.E_FingernailShape.eShape1);

		}

		m_ScrollContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "FingernailContainer").GetComponent<ScrollContainer>();
		m_ScrollContainer.OnItemTouchBegin += new ScrollItem.EventNormal(OnTouchBeginItem);
		m_ScrollContainer.OnItemTouchEnd += new ScrollItem.EventNormal(OnTouchEndItem);
		m_ScrollContainer.OnItemClick += new ScrollItem.EventNormal(OnSelectedItem);
		m_ScrollContainer.OnItemDragOut += new ScrollItem.EventNormal(OnDragOutItem);
		m_ScrollContainer.OnItemDraMove += new ScrollItem.EventMoving(OnMovingItem);
		m_ScrollContainer.OnItemMoveEnd += new ScrollItem.EventCollision(OnMovingEnd);
		m_ScrollContainer.OnItemBack += new ScrollItem.EventNormal(OnReturnBackItem);

		m_ScrollContainer.OnTypeChange += new ScrollContainer.BtnTypeEvent(OnTypeChange);
		m_ScrollContainer.ResolveDifferentType += new ScrollContainer.EventNormal(OnLoadDifferentType);
		m_ScrollContainer.OnTypeScrollView += new ScrollContainer.BtnTypeScroll(OnChangeTypeScrollView);
		m_ScrollContainer.OnItemDragOutAngleChange += new ScrollItem.EventNormal(OnDragOutItemAngleChange);

		// The scroll container asks for the selected key of a type through this. A type missing
		// from mCurItemDic makes the dictionary indexer throw KeyNotFoundException.
		m_ScrollContainer.OnQueryItem += new ScrollContainer.QueryScrollItemKeyByType(QueryScrollItemKeyByType);

		mFingerTip = WJUtils.FindGameObjectByNameInAllChildren(m_ScrollContainer.gameObject, "finger");
		// The hint finger's resting local position; SetFingerTipEnable returns the hint here after
		// each pass and when it is turned off.
		mFingerOriginPos = mFingerTip.transform.localPosition;
		m_ScrollContainer.transform.localPosition = mScrollContainerExitPos + new Vector3(100, 0, 0);

		mBackTickBtn = WJUtils.FindGameObjectByName(m_ScrollContainer.gameObject, "button_takeback").GetComponent<UIButton>();
		// The button's collider stays off until the Show or Hide callback turns it back on, so
		// taps during the slide are ignored.
		mBackTickBtn.onClick.Add(new EventDelegate(delegate ()
		{

			mBackTickBtn.GetComponent<BoxCollider>().enabled = false;
			if (isShow)
			{
				ScrollContainerMoveOut();
			}
			else
			{

				ScrollContainerMoveIn();
			}


		}));

		GameObject Types = WJUtils.FindGameObjectByNameInAllChildren(m_ScrollContainer.gameObject, "Types");
		mCurItemDic = new Dictionary<string, string>();
		// Only children that carry a ScrollCheckBox add a type key, each starting as an empty
		// string.
		for (int i = 0; i < Types.transform.childCount; i++)
		{
			if (Types.transform.GetChild(i).GetComponent<ScrollCheckBox>() != null)
			{
				string scrollItemKey = Types.transform.GetChild(i).GetComponent<ScrollCheckBox>().ScrollItemKey;
				mCurItemDic[scrollItemKey] = string.Empty;
			}
		}
		// Written after the loop so the shape default replaces the empty seed for "Shape".
		mCurItemDic["Shape"] = "shape01";

		// Nail-tip and ring-tip materials start fully transparent; TipAnimation fades them in and
		// out as hints.
		for (int i = 0; i < 5; i++)
		{
			mFingerTipMaterials[i] = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "finger_tip_" + i).GetComponent<Renderer>().material;
			mFingerTipMaterials[i].SetColor("_Color", new Color(1, 1, 1, 0));

			mRingTipMaterials[i] = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "ring_tip_" + i).GetComponent<Renderer>().material;
			mRingTipMaterials[i].SetColor("_Color", new Color(1, 1, 1, 0));
		}


		//tattoo
		mTattooCanvas = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "P007_Hand_Tattoo").GetComponent<XMCanvas>();
		Debug.Log("mTattooCanvas ===================== " + mTattooCanvas);
		// The default material has to be set before its _MainTex is read, because the save texture
		// takes its width and height from that texture.
		mTattooCanvas.SetDefaultCanvasMaterial();
		Texture tex = mTattooCanvas.CanvasMaterial.GetTexture("_MainTex");
		mTattooSaveTexture = new Texture2D(tex.width, tex.height);

		mHeartProgressBar = WJUtils.FindComponent<HeartProgressBar>(UI_Root, "HeartProgressBar");

		// Runs when the heart bar reports it is full: it plays the star fly-out, stops the hint
		// sounds and finger hint, shows the next button, and records score and rewards in
		// GameProgressData.
		mHeartProgressBar.AddFinish += delegate
		{
			WJUtils.UmengEvent("gameFinishPay", "P007");
			GameFinishFlyStar();
			Common.PlaySoundEffect("Common:004");
			if (Common.IsPlaySoundEffect("Common:015"))
				Common.StopSoundEffect("Common:015");
			Debug.Log("收集了一颗星");
			Singleton<GameProgressData>.Instance.AddEnterP007SceneCount();
			Singleton<GameProgressData>.Instance.AddEnterP007Score();

			mIsOkBtnShowd = true;

			nextButton.SetActive(true);
			SetFingerTipEnable(false, null);
			mFingerTip.gameObject.SetActive(false);
			// On the first run no next bubble is shown; OnClickNextBtn handles that case on its
			// own.
			if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
			{
			}
			else
			{
				NextBubble nextBubble = WJUtils.FindComponent<NextBubble>(UI_Root.gameObject, "nextBubble");
				nextBubble.gameObject.SetActive(true);
				nextBubble.ShowBubble();
				nextBubble.Click += OnClickNextBtn;
			}
			Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
			Singleton<GameProgressData>.Instance.SaveAddArt(1);
			Singleton<GameProgressData>.Instance.SaveArt(30);
		};

		mWashingPs = WJUtils.FindComponent<ParticleSystem>(UI_Root, "P007_Washing");
		mDownPs = WJUtils.FindComponent<ParticleSystem>(UI_Root, "P007_Down");

		handTipGo = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "Hand_Tip");
		handTipMaterial = handTipGo.GetComponent<Renderer>().material;
		handTipMaterial.color = new Color(1, 1, 1, 0);

	}

	/// <summary>
	/// On the first run the next button goes straight to the Main scene after 1 s and calls OnExit
	/// so the painted textures are saved. On later runs the base behavior applies.
	/// </summary>
	protected override void OnClickNextBtn()
	{
		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
		{
			nextButton.SetActive(false);
			Common.PlaySoundEffect("Common:001");
			SetNextBtnFinger(false);
			Schedule.scheduleOnce(gameObject, delegate (float time) {
				GotoScene("Main", "LoadingScene");
				OnExit();
			}, 1f);
		}
		else
		{
			base.OnClickNextBtn();
		}
	}

	/// <summary>
	/// Restores each nail from saved data: the chartlet path goes on material 0 of the nail's first
	/// child, and the painted "Fingernail" texture goes on material 1. The tattoo canvas gets the
	/// saved tattoo or the Clean texture.
	/// </summary>
	public void InitHands()
	{
		GameObject P003Hand = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "P003_Hand");
		{
			for (int i = 0; i < 5; i++)
			{
				GameObject nail = P003Hand.transform.GetChild(i).gameObject;
				// A child whose name is not "A_" plus its index is skipped, so the first five
				// children must be A_0 to A_4 in order.
				if (nail.name == "A_" + i)
				{
					bool isClean = true;
					string chartletSave = Singleton<GameProgressData>.Instance.QueryHands("1001", "Chartlet" + i);
					Debug.Log("  chartletSave     ============  " + chartletSave);
					// A saved path that is empty or contains "clean" (case-sensitive) counts as no
					// chartlet, and the default chartlet texture is applied below.
					if (chartletSave != string.Empty && !chartletSave.Contains("clean"))
					{
						nail.transform.GetChild(0).GetComponent<Renderer>().materials[0].SetTexture("_MainTex", Resources.Load<Texture>(chartletSave));
						isClean = false;
					}
					Texture2D retTex2d = GameUtils.GetTextureFrom("Fingernail" + i);
					if (retTex2d != null)
					{
						nail.transform.GetChild(0).GetComponent<Renderer>().materials[1].SetTexture("_MainTex", retTex2d);
					}
					if (isClean)
					{
						nail.transform.GetChild(0).GetComponent<Renderer>().materials[0].
							SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/chartlet_d_10"));

					}
				}
			}
		}

		if (GetTattooMakeUp() != null)
		{
			mTattooCanvas.CanvasMaterial.SetTexture("_MainTex", GetTattooMakeUp());
		}
		else
		{
			mTattooCanvas.CanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Item/Texture/Spa/Clean"));
		}

	}

	/// <summary>
	/// Instantiates each saved ring prefab under the finger's RingBindObject. The rest of the class
	/// treats a bind object with one child as empty and reads the ring at child index 1.
	/// </summary>
	protected void InitRing()
	{
		for (int i = 0; i < 5; i++)
		{
			int fingerIndex = i;
			string ringSave = Singleton<GameProgressData>.Instance.QueryHands("1001", "Ring" + fingerIndex);
			GameObject ringBindObject = mFingernailElementArray[fingerIndex].RingBindObject;
			if (ringSave != string.Empty)
			{
				Debug.Log("戒指" + ringSave);
				Debug.Log("Entities/DressUp/Prefab/" + ringSave);
				GameObject ringGo = null;
				ringGo = WJUtils.InstantiatePrefab(
				  "Entities/DressUp/Prefab/" + ringSave,
				  ringBindObject);
				ringGo.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Records which fingers have a saved ring and clears the saved ring for all five at once. The
	/// ring objects themselves are then removed one by one by TakeOffRing(0).
	/// </summary>
	protected void TakeOffRing()
	{
		for (int i = 0; i < 5; i++)
		{
			string ringSave = Singleton<GameProgressData>.Instance.QueryHands("1001", "Ring" + i);
			if (ringSave != string.Empty)
			{
				mHaveRingFinger.Add(i);
			}
			Singleton<GameProgressData>.Instance.SetHands("1001", "Ring" + i, string.Empty);

		}
		TakeOffRing(0);
	}

	/// <summary>
	/// Removes one ring per call and calls itself again from the tween's completion. With rings on
	/// fingers 1 and 3, the list is [1,3]: call 0 removes finger 1, call 1 removes finger 3, and
	/// call 2 equals the count, so GameStart is invoked 0.2 s later. With no rings, GameStart is
	/// invoked on the first call.
	/// </summary>
	public void TakeOffRing(int index)
	{
		if (index == mHaveRingFinger.Count)
		{
			Invoke("GameStart", 0.2f);
			return;
		}
		Common.PlaySoundEffect("Common:011");
		GameObject ringBindObject = mFingernailElementArray[mHaveRingFinger[index]].RingBindObject;
		Transform ringTrans = ringBindObject.transform.GetChild(1);
        // After a 0.2 s delay the ring slides to x 0.05 and rises 0.01. It then spins three full
        // turns in 0.2 s while sliding another 0.08 on x and back 0.03 on z, and is destroyed when
        // the spin completes.
        ringTrans.DOLocalMove(new Vector3(0.05f, ringTrans.transform.localPosition.y + 0.01f, 0.0001f), 0.2f).SetDelay(0.2f).OnComplete(delegate () {

            DOTween.To(() => { return ringTrans.transform.localEulerAngles;},
                aa => { ringTrans.transform.localEulerAngles = aa; },
                ringTrans.transform.localEulerAngles + new Vector3(0, 360 * 3, 0), 0.2f).OnComplete(delegate () {
               ringTrans.gameObject.SetActive(false);
                GameObject.Destroy(ringTrans.gameObject);
                TakeOffRing(index + 1);
			   });

            ringTrans.DOLocalMove(new Vector3(ringTrans.transform.localPosition.x + 0.08f, ringTrans.transform.localPosition.y, ringTrans.transform.localPosition.z - 0.03f), 0.2f);

        });
        
	}

	/// <summary>
	/// Cancels any other pending GameStart. mCurState is still None here, so ChangeState moves the
	/// Wash tray in directly without moving anything out.
	/// </summary>
	protected void GameStart()
	{
		CancelInvoke("GameStart");
		ChangeState(P007Scenes.E_P007State.Wash);
	}

	protected void PlayCommon003()
	{
		Common.PlaySoundEffect("Common:003");
	}

	/// <summary>
	/// Hides the hint and stops the tray floating. The pickup sound plays after 0.1 s unless the
	/// touch ends first, because OnWashTouchEnd cancels it. The tool tilts 45° and the hand's idle
	/// motion pauses during the drag.
	/// </summary>
	protected bool OnWashTouchBegin(DragObject sender)
	{
		mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
		mTrayContainer[(int)mCurState].SetFloat(false);
		Invoke("PlayCommon003", .1f);
		sender.transform.DOLocalRotate(new Vector3(0, 0, 45), 0.5f).OnComplete(
			delegate
			{
			});
		randomIdleController.isEnable = false;

		return false;
	}

	protected bool OnWashMoving(DragObject sender, Vector2 delta)
	{
		// The tool is a UI object over a 3D hand, so the ColliderPos point is converted to screen
		// space with the UI camera and then cast from the main camera to hit the hand's collider.
		Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(
			WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position));
		RaycastHit[] hit;
		hit = Physics.RaycastAll(ray);
		for (int i = 0; i < hit.Length; i++)
		{
			if (hit[i].collider.tag == "Hand")
			{
				if (!Common.IsPlaySoundEffect("P007:002"))
				{
					Common.PlaySoundEffect("P007:002");
				}
				DOTween.To(() => { return washTexture.alpha; }, alpha => { washTexture.alpha = alpha; }, 1, 0.05f);
				mWashingPs.Play();
				// Progress is added only on the first contact; isWash stays true after that.
				if (!isWash)
					HeartProgressBarChangeValue();
				isWash = true;
				ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "GFX_washing");
				if (ps != null)
				{
					ps.Play();
				}
				sender.SetPressFalse();
			}
		}
		return false;
	}

	/// <summary>
	/// The step finishes only if the tool touched the hand during the drag. Disabling the tool's
	/// collider stops it being picked up again, and the go-back callback then advances the state.
	/// </summary>
	protected bool OnWashTouchEnd(DragObject sender)
	{
		CancelInvoke("PlayCommon003");
		sender.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
		if (isWash)
		{
			if (!mTrayContainer[(int)mCurState].mIsFinish)
			{
				mWashingPs.Stop();
				mDownPs.Play();
				sender.GetComponent<Collider>().enabled = false;
				mTrayContainer[(int)mCurState].mIsFinish = true;
			}
		}
		ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "GFX_washing");
		if (ps != null)
		{
			ps.Stop();
		}
		randomIdleController.isEnable = true;
		return false;
	}

	/// <summary>
	/// The hand's BoxCollider stays off from here until the BuffBar step ends. The bubbles are
	/// shown for the foam step, and the next state starts 0.5 s later.
	/// </summary>
	protected bool OnWashGoBack(DragObject sender)
	{
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			Hand_Root.GetComponent<BoxCollider>().enabled = false;
			sender.RemoveEventFocus();
			Invoke("ChangeNextState", 0.5f);
			mBubbleRoot.SetActive(true);
		}
		else
		{

		}
		return false;
	}

	protected bool OnFoamTouchBegin(DragObject sender)
	{
		Invoke("PlayCommon003", .1f);
		mTrayContainer[(int)mCurState].SetFloat(false);
		mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
		randomIdleController.isEnable = false;
		return false;

	}

	/// <summary>
	/// Each bubble hit while fully hidden fades in, raises bubbleNum and lowers the hand tint's
	/// alpha. Every bubble hit in a frame also dims the wash overlay by 0.05. At 25 bubbles the
	/// tattoo canvas resets to Clean and the step finishes.
	/// </summary>
	protected bool OnFoamMoving(DragObject sender, Vector2 delta)
	{
		Vector3 colliderPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
		// Unlike the wash step, this ray starts from the UI camera, because the bubbles are UI
		// textures with colliders.
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
		RaycastHit[] hit;
		hit = Physics.RaycastAll(ray);
		for (int i = 0; i < hit.Length; i++)
		{
			if (hit[i].collider.name.Contains("bubble"))
			{
				mWashingPs.Play();
				if (washTexture.alpha > 0)
				{ washTexture.alpha -= 0.05f; }
				if (!Common.IsPlaySoundEffect("P003:002"))
				{
					Common.PlaySoundEffect("P003:002");
				}
				UITexture tex = hit[i].collider.GetComponent<UITexture>();

				// Only a fully hidden bubble counts. Once its fade-in starts, its alpha is above
				// zero, so the same bubble is not counted again.
				if (tex.alpha == 0)
				{
					bubbleNum++;
					DOTween.To(() => { return tex.alpha; }, al => { tex.alpha = al; }, 1, 0.2f);
					tex.transform.DOScale(1.2f * Vector3.one, 0.5f).SetLoops(2, LoopType.Yoyo);

					// Color32 alpha 10 converts to about 0.039 in Color, so each new bubble lowers
					// the _TintColor alpha by about 0.039; 25 bubbles lower it by about 0.98.
					Color color = mHandSkin.GetComponent<Renderer>().material.GetColor("_TintColor") -
						new Color32(0, 0, 0, 10);
					mHandSkin.GetComponent<Renderer>().material.SetColor("_TintColor", color);
				}
			}
		}

		if (bubbleNum >= 25 && !mTrayContainer[(int)mCurState].mIsFinish)
		{
			mTattooCanvas.CanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Item/Texture/Spa/Clean"));
			mTattooCanvas.CanvasMaterial.color = new Color(1, 1, 1, 1);
			HeartProgressBarChangeValue();
			mDownPs.Play();
			mWashingPs.Stop();
			mTrayContainer[(int)mCurState].mIsFinish = true;

			sender.SetPressFalse();
		}
		return false;
	}

	protected bool OnFoamTouchEnd(DragObject sender)
	{
		CancelInvoke("PlayCommon003");
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			mWashingPs.Stop();
			sender.GetComponent<Collider>().enabled = false;
		}
		randomIdleController.isEnable = true;
		return false;
	}

	protected bool OnFoamGoBack(DragObject sender)
	{
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			sender.RemoveEventFocus();
			Invoke("ChangeNextState", 0.5f);

		}
		else
		{

		}
		return false;
	}

	protected bool OnTowelTouchBegin(DragObject sender)
	{
		Invoke("PlayCommon003", .1f);
		mTrayContainer[(int)mCurState].SetFloat(false);
		mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
		ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "P009_Change");
		ps.Play();
		randomIdleController.isEnable = false;
		return false;
	}

	/// <summary>
	/// The reverse of the foam step: each fully visible bubble the towel touches fades out and
	/// lowers bubbleNum. The two towel sprites crossfade with the count; at bubbleNum 20 the white
	/// one has alpha 0.8 and the yellow one 0.2.
	/// </summary>
	protected bool OnTowelMoving(DragObject sender, Vector2 delta)
	{

		Vector3 colliderPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
		RaycastHit[] hit;
		hit = Physics.RaycastAll(ray);
		{
			GameObject cloutWhite = WJUtils.FindGameObjectByName(sender.gameObject, "kerchief1");
			GameObject cloutYellow = WJUtils.FindGameObjectByName(sender.gameObject, "kerchief2");
			cloutYellow.SetActive(true);
			for (int i = 0; i < hit.Length; i++)
			{
				if (hit[i].collider.name.Contains("bubble"))
				{
					if (!Common.IsPlaySoundEffect("P002:003"))
						Common.PlaySoundEffect("P002:003");
					UITexture tex = hit[i].collider.gameObject.GetComponent<UITexture>();
					// A bubble still fading in (alpha below 1) cannot be wiped yet, so it only
					// becomes wipeable about 0.2 s after the foam touched it.
					if (tex.alpha == 1)
					{
						bubbleNum--;
						tex.transform.DOScale(1.2f * Vector3.one, 0.8f).SetLoops(2, LoopType.Yoyo);
						DOTween.To(() => { return tex.alpha; }, al => { tex.alpha = al; }, 0, 1.6f);
						cloutWhite.GetComponent<UISprite>().color = new Color(1, 1, 1, (float)bubbleNum / 25);
						cloutYellow.GetComponent<UISprite>().color = new Color(1, 1, 1, 1 - (float)bubbleNum / 25);
					}

				}
			}

			// Uses <= so the step still finishes if the count goes below zero.
			if (bubbleNum <= 0 && !mTrayContainer[(int)mCurState].mIsFinish)
			{
				mDownPs.Play();
				HeartProgressBarChangeValue();
				mTrayContainer[(int)mCurState].mIsFinish = true;
				sender.SetPressFalse();
			}
		}
		return false;
	}

	/// <summary>
	/// When the towel step is done, both the tool's collider and the tray's colliders are turned
	/// off.
	/// </summary>
	protected bool OnTowelTouchEnd(DragObject sender)
	{
		CancelInvoke("PlayCommon003");
		ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "P009_Change");
		ps.Stop();
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			sender.GetComponent<Collider>().enabled = false;
			mTrayContainer[(int)mCurState].SetColliderEnable(false);
		}
		randomIdleController.isEnable = true;
		return false;
	}

	/// <summary>
	/// Hides the bubbles and rebuilds the nail mesh colliders before the cotton step, which
	/// raycasts against NailColliderBox objects.
	/// </summary>
	protected bool OnTowelGoBack(DragObject sender)
	{
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			mBubbleRoot.SetActive(false);
			sender.RemoveEventFocus();
			FingernailManager.RefreshMeshCollider();
			Invoke("ChangeNextState", 0.5f);
		}
		else
		{

		}
		return false;
	}

	/// <summary>
	/// Stops the end-of-step particles and the nail-tip blink that OnStateEnter started for this
	/// state.
	/// </summary>
	protected bool OnCottonTouchBegin(DragObject sender)
	{
		Invoke("PlayCommon003", .1f);
		mDownPs.Stop();
		TipAnimation(false, false);
		mTrayContainer[(int)mCurState].SetFloat(false);
		mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
		randomIdleController.isEnable = false;
		return false;
	}

	/// <summary>
	/// For a hit on "NailColliderBox_N", finds finger_tip_N and A_N, and takes the last active
	/// child of A_N as the current nail shape. The first wipe of each shape swaps in the clean and
	/// unclean textures, hides the tip and plays particles. The step finishes once five shapes are
	/// wiped.
	/// </summary>
	protected bool OnCottonMoving(DragObject sender, Vector2 delta)
	{
		Vector3 colliderPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
		Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
		RaycastHit[] hit;
		hit = Physics.RaycastAll(ray);
		GameObject clipperClean = WJUtils.FindGameObjectByName(sender.gameObject, "clipper1");
		GameObject clipperDirty = WJUtils.FindGameObjectByName(sender.gameObject, "clipper2");
		clipperDirty.SetActive(true);
		for (int i = 0; i < hit.Length; i++)
		{
			if (hit[i].collider.name.Contains("NailColliderBox"))
			{
				GameObject go = hit[i].collider.gameObject;
				// The finger index is the part after the first '_' of the collider's name, so
				// collider names must follow "NailColliderBox_<index>".
				string tipGoName = "finger_tip_" + go.name.Split('_')[1];
				GameObject tipGo = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, tipGoName);
				string goName = "A_" + go.name.Split('_')[1];
				GameObject nail = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, goName);
				GameObject shapeGo = null;
				foreach (Transform child in nail.transform)
				{
					if (child.gameObject.activeSelf)
					{
						shapeGo = child.gameObject;
					}
				}
				if (!cleanNail.Contains(shapeGo))
				{
					Common.PlaySoundEffect("P007:003");
					cleanNail.Add(shapeGo);
					Texture needTex = Resources.Load<Texture>("Entities/Character/Texture/Clean");
					Texture chartlTex = Resources.Load<Texture>("Entities/Character/Texture/P007_PR_Hand_Unclean_d");
					shapeGo.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", needTex);
					shapeGo.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", chartlTex);
					tipGo.SetActive(false);

					// Divides by 25 even though only five nails exist, so the clean sprite reaches
					// alpha 0.2 at most; with three nails wiped it is 0.12 and the dirty one 0.88.
					// The tween below then sets the final values.
					clipperClean.GetComponent<UISprite>().color = new Color(1, 1, 1, (float)cleanNail.Count / 25);
					clipperDirty.GetComponent<UISprite>().color = new Color(1, 1, 1, 1 - (float)cleanNail.Count / 25);
					// The finger index for the particle anchor comes from the parent's name "A_N".
					// Finger 2 gets its own particle offset here, as it does in the other nail
					// particle calls.
					string[] shapeDeep = shapeGo.transform.parent.gameObject.name.Split('_');
					if (go.name.Split('_')[1] == "2")
					{
						Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[int.Parse(shapeDeep[1])].ParticleObject, 5f, true).transform.localPosition = new Vector3(-0.01f, -0.0008f, 0.005f);
					}
					else
					{
						Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[int.Parse(shapeDeep[1])].ParticleObject, 5f, true).transform.localPosition = new Vector3(0, 0, 0.005f);
					}
				}
				// Checked only while the tool is over a nail collider, so the step finishes during
				// a contact frame.
				if (cleanNail.Count == 5 && !mTrayContainer[(int)mCurState].mIsFinish)
				{
					DOTween.ToAlpha(
				delegate () { return clipperClean.GetComponent<UISprite>().color; },
				delegate (Color x) { clipperClean.GetComponent<UISprite>().color = x; },
				0, 0.3f);

					DOTween.ToAlpha(
					delegate () { return clipperDirty.GetComponent<UISprite>().color; },
					delegate (Color x) { clipperDirty.GetComponent<UISprite>().color = x; },
					1, 0.3f);
					mTrayContainer[(int)mCurState].mIsFinish = true;
					HeartProgressBarChangeValue();
					sender.SetPressFalse();

				}
			}
		}
		return false;
	}

	protected bool OnCottonTouchEnd(DragObject sender)
	{
		CancelInvoke("PlayCommon003");
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			TipAnimation(false, false);
			sender.GetComponent<Collider>().enabled = false;
		}
		randomIdleController.isEnable = true;
		return false;
	}

	/// <summary>
	/// Once finished, the tips are shown again for the buffing step and the state advances after
	/// 0.5 s. If the tool returns unfinished, the tip blink restarts as a hint.
	/// </summary>
	protected bool OnCottonGoBack(DragObject sender)
	{
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			Debug.Log("<color=yellow>OnCottonGoBack</color>");
			sender.RemoveEventFocus();
			Invoke("ChangeNextState", 0.5f);
			TipAnimation(false, false);

			for (int i = 0; i < 5; i++)
			{
				string tipGoName = "finger_tip_" + i;
				GameObject tipGo = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, tipGoName);
				tipGo.SetActive(true);
			}
			mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
		}
		else
		{
			TipAnimation(false, true);
		}
		return false;
	}

	/// <summary>
	/// Starts every particle system that is a direct child of "p007_Buff"; OnBuffBarTouchEnd stops
	/// the same set.
	/// </summary>
	protected bool OnBuffBarTouchBegin(DragObject sender)
	{
		Invoke("PlayCommon003", .1f);
		mTrayContainer[(int)mCurState].SetFloat(false);
		mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
		randomIdleController.isEnable = false;
		GameObject P007_Buff = WJUtils.FindGameObjectByName(sender.gameObject, "p007_Buff");
		for (int i = 0; i < P007_Buff.transform.childCount; i++)
		{
			P007_Buff.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
		}
		return false;
	}

	//buffbar
	protected bool OnBuffBarMoving(DragObject sender, Vector2 delta)
	{
		Vector3 colliderPos = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos").transform.position;
		Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
		RaycastHit[] hit;
		hit = Physics.RaycastAll(ray);

		for (int i = 0; i < hit.Length; i++)
		{
			if (hit[i].collider.name.Contains("NailColliderBox"))
			{

				GameObject go = hit[i].collider.gameObject;
				string tipGoName = "finger_tip_" + go.name.Split('_')[1];
				GameObject tipGo = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, tipGoName);
				string goName = "A_" + go.name.Split('_')[1];
				GameObject nail = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, goName);
				GameObject shapeGo = null;
				foreach (Transform child in nail.transform)
				{
					if (child.gameObject.activeSelf)
					{
						shapeGo = child.gameObject;
					}
				}
				if (cleanNail.Contains(shapeGo))
				{
					cleanNail.Remove(shapeGo);
					Common.PlaySoundEffect("P007:004");

					Texture chartlTex = Resources.Load<Texture>("Entities/Character/Texture/P007_PR_Hand_d");
					// Assumes the A_N parent has at least five shape children, because GetChild is
					// called for indexes 0 to 4.
					for (int j = 0; j < 5; j++)
					{
						shapeGo.transform.parent.GetChild(j).GetComponent<Renderer>().materials[1].SetTexture("_MainTex", chartlTex);
					}
					tipGo.SetActive(false);

					string[] shapeDeep = shapeGo.transform.parent.gameObject.name.Split('_');
					if (go.name.Split('_')[1] == "2")
					{
						Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[int.Parse(shapeDeep[1])].ParticleObject, 5f, true).transform.localPosition = new Vector3(-0.01f, -0.0008f, 0.005f);
					}
					else
					{
						Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[int.Parse(shapeDeep[1])].ParticleObject, 5f, true).transform.localPosition = new Vector3(0, 0, 0.005f);
					}
				}
				if (cleanNail.Count == 0 && !mTrayContainer[(int)mCurState].mIsFinish)
				{
					mDownPs.Play();
					TipAnimation(false, false);
					mTrayContainer[(int)mCurState].mIsFinish = true;
					HeartProgressBarChangeValue();
					sender.SetPressFalse();
				}
			}
		}

		return false;
	}

	protected bool OnBuffBarTouchEnd(DragObject sender)
	{
		CancelInvoke("PlayCommon003");
		GameObject P007_Buff = WJUtils.FindGameObjectByName(sender.gameObject, "p007_Buff");
		for (int i = 0; i < P007_Buff.transform.childCount; i++)
		{
			P007_Buff.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
		}
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			Debug.Log("mTrayContainer[(int)mCurState].mIsFinish   ==== " + mTrayContainer[(int)mCurState].mIsFinish);
			sender.GetComponent<Collider>().enabled = false;
			TipAnimation(false, false);
		}
		randomIdleController.isEnable = true;
		return false;
	}

	/// <summary>
	/// Ends the tray steps: it turns the hand's BoxCollider back on, hides "temporary", clears the
	/// saved chartlets and the stored Fingernail textures for all five nails, and shows the nail
	/// tips at alpha 0 so TipAnimation can fade them later.
	/// </summary>
	protected bool OnBuffBarGoBack(DragObject sender)
	{
		if (mTrayContainer[(int)mCurState].mIsFinish)
		{
			TipAnimation(false, false);
			Hand_Root.GetComponent<BoxCollider>().enabled = true;
			sender.RemoveEventFocus();
			WJUtils.FindGameObjectByName(Art_Root, "temporary").SetActive(false);
			Invoke("ChangeNextState", 0.5f);
			Schedule.scheduleOnce(gameObject, delegate (float time) {
			}, 0.8f);

			for (int i = 0; i < 5; i++)
			{
				Singleton<GameProgressData>.Instance.ClearHands("1001", "Chartlet" + i);

				GameUtils.RemoveTextureToPersistent("Fingernail" + i);
			}

			for (int i = 0; i < 5; i++)
			{
				string tipGoName = "finger_tip_" + i;
				GameObject tipGo = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, tipGoName);
				tipGo.SetActive(true);
				tipGo.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
			}
		}
		else
		{
			TipAnimation(false, true);
		}
		return false;
	}

	/// <summary>
	/// Moves to the next state by adding one. Cotton (3) goes to BuffBar (4), and BuffBar goes to
	/// Manicure (5), where ChangeState shows the scroll container instead of a tray.
	/// </summary>
	protected void ChangeNextState()
	{
		E_P007State newState = mCurState + 1;
		if (mCurState < E_P007State.Manicure)
		{
			ChangeState(newState);
		}
		else
		{
			mTrayContainer[(int)mCurState].MoveOut(delegate
			{
			});
		}
	}

	/// <summary>
	/// mCurState changes only inside the move-out callback, so tray handlers keep using the old
	/// tray until it has left the screen. The target state is held by the callback's closure.
	/// </summary>
	protected void ChangeState(E_P007State state, float delay = 0f)
	{
		if (mCurState != E_P007State.None)
		{
			mTrayContainer[(int)mCurState].MoveOut(delegate ()
			{
				mTrayContainer[(int)mCurState].SetFingerTipEnable(false);
				Debug.Log("mCurState   =========== " + mCurState);
				mTrayContainer[(int)mCurState].gameObject.SetActive(false);
				mCurState = state;
				if (mDownPs.isPlaying)
				{
					mDownPs.Stop();
				}
				if (state == E_P007State.Manicure)
				{
					Debug.Log("state == E_P007State.Manicure");

					Invoke("ScrollContainerMoveIn", 0.5f);
				}
				else
				{
					mTrayContainer[(int)state].MoveIn(OnStateEnter);
				}


			}, delay);
		}
		else
		{
			// First call only. OnStateEnter reads mCurState, so it has to be set by the time
			// MoveIn's callback runs.
			mTrayContainer[(int)state].MoveIn(OnStateEnter, delay);
			mCurState = state;
		}
	}

	/// <summary>
	/// Starts the drag hint and floating on the new tray. The cotton and buffing steps also blink
	/// the nail tips to show where the tool goes.
	/// </summary>
	protected void OnStateEnter()
	{
		mTrayContainer[(int)mCurState].SetFingerTipEnable(true);
		mTrayContainer[(int)mCurState].SetFloat(true);

		if (mCurState == E_P007State.Cotton || mCurState == E_P007State.BuffBar)
			TipAnimation(false, true);
	}

	/// <summary>
	/// Used only by the tray steps; example: after Wash and Foam, progress is 0.2.
	/// </summary>
	protected void HeartProgressBarChangeValue()
	{
		progress += 0.1f;
		mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0, 1f));
	}

	/// <summary>
	/// Runs once, when the scroll container first finishes showing. It starts the finger hint,
	/// tilts every thumb shape (the current one and shape_01 to shape_05) to the same x angle,
	/// rebuilds the nail colliders, lowers the camera's near clip plane, and wires the ring, nail
	/// and mask events.
	/// </summary>
	protected void SetManicure()
	{
		isFirstManicure = false;

		m_ScrollContainer.MoveComplete();
		SetFingerTipEnable(true, WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "fingerPos"));
		m_ScrollContainer.enabled = false;

		mFingernailElementArray[0].ShapeObject.transform.localEulerAngles =
			new Vector3(-16.74f, 0, 0);
		GameObject P003_Nail0 = mFingernailElementArray[0].ShapeObject.transform.parent.gameObject;
		for (int i = 1; i < 6; i++)
		{
			WJUtils.FindGameObjectByName(P003_Nail0, "shape_0" + i).transform.localEulerAngles =
			new Vector3(-16.74f, 0, 0);
		}

		FingernailManager.RefreshMeshCollider();

		mSceneCamera.GetComponent<Camera>().nearClipPlane = 0.01f;

		AddDummyEvent();
		AddNailEvent();
		AddMaskEvent();
	}

	/// <summary>
	/// Removes any existing NGUIEventDelegate on each nail collider before adding a new one, so
	/// repeated calls do not stack handlers.
	/// </summary>
	protected void AddNailEvent()
	{
		for (int i = 0; i < 5; i++)
		{
			GameObject nailColliderBox = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "NailColliderBox_" + i);
			if (nailColliderBox.GetComponent<NGUIEventDelegate>() != null)
			{
				GameObject.Destroy(nailColliderBox.GetComponent<NGUIEventDelegate>());
			}
			nailColliderBox.AddComponent<NGUIEventDelegate>().OnSingleClick += new NGUIEventDelegate.EventParams((NGUIEventDelegate a) =>
			{

				// Only acts from the whole-hand view. The finger index parsed from the collider
				// name picks the matching FingerCameraNPos key.
				if (mCurSelectedCameraState == E_SelectedCameraState.HandCamera)
				{
					int ftype = int.Parse(nailColliderBox.gameObject.name.Split('_')[1]);
					E_CameraFingerAniType cameraType = (E_CameraFingerAniType)ftype;
					mCurCameraFingerAniType = cameraType;
					SetCameraState(E_SelectedCameraState.FingerCamer);
					CameraMove(cameraType.ToString());
				}
			});
		}
	}


	/// <summary>
	/// Tapping "main" while in a finger close-up returns the camera to the whole-hand position.
	/// </summary>
	protected void AddMaskEvent()
	{
		var mainMask = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "main");
		mainMask.GetComponent<NGUIEventDelegate>().OnSingleClick += new NGUIEventDelegate.EventParams((NGUIEventDelegate a) =>
		{

			if (mCurSelectedCameraState == E_SelectedCameraState.FingerCamer)
			{
				SetCameraState(E_SelectedCameraState.HandCamera);
			}
		});

	}

	/// <summary>
	/// Hooks the drag of ring targets Dummy001 to Dummy005; dragRingMoving maps each one to finger
	/// 0 to 4.
	/// </summary>
	protected void AddDummyEvent()
	{
		for (int i = 0; i < 5; i++)
		{
			GameObject dummyGo = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "Dummy00" + (i + 1));
			var dragGo = dummyGo.GetComponent<DragObject>();
			dragGo.OnMoving += dragRingMoving;
		}
	}

	/// <summary>
	/// Applies one item to one finger by type. A shape is applied only if it differs from
	/// hitObject's name, a chartlet only if the texture differs, and a ring only if it differs from
	/// the current one. Each visible change plays particles and a sound and counts toward progress
	/// through mCurItemDic[type]. Chartlet and ring choices are also saved per finger.
	/// </summary>
	protected void ChangeFingernailDeco(string type, int fingerType, GameObject hitObject, string resName)
	{
        randomIdleController.isEnable = false;

        if (type == "Shape")
		{
			Debug.Log("切换甲型");
			if (hitObject.name != resName)
			{
				// The shape index is the second '_' part of resName minus one; for example "03"
				// selects shape value 2.
				string[] nameStrs = resName.Split('_');
				int shapeInt = int.Parse(nameStrs[1]) - 1;

				// ShowFinger returns a new element, so the saved paint texture and the chartlet
				// texture are read first and put back on the new element.
				Texture2D saveNailTex = null;
				if (mFingernailElementArray[fingerType].isSaved)
				{
					saveNailTex = mFingernailElementArray[fingerType].saveTexture;
				}

				Texture chartletTex = mFingernailElementArray[fingerType].FingerChartlet.GetTexture("_MainTex");

				mFingernailElementArray[fingerType] =
					FingernailManager.ShowFinger((FingernailManager.E_FingernailType)fingerType,
					(FingernailManager.E_FingernailShape)shapeInt);


				if (saveNailTex != null)
				{
					mFingernailElementArray[fingerType].FingerCanvas.CanvasMaterial.SetTexture("_MainTex", saveNailTex);
					mFingernailElementArray[fingerType].saveTexture = saveNailTex;
					mFingernailElementArray[fingerType].isSaved = true;
				}

				mFingernailElementArray[fingerType].FingerChartlet.SetTexture("_MainTex", chartletTex);

				// A single particle object named "FingerPs" is created once per finger and
				// restarted on later changes.
				ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(mFingernailElementArray[fingerType].ParticleObject, "FingerPs");
				if (ps == null)
				{
					ps = Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[fingerType].ParticleObject, -1f, false);
					ps.gameObject.name = "FingerPs";
					if (fingerType == 2)
					{
						ps.transform.localPosition = new Vector3(-0.01f, -0.0008f, 0.005f);
					}
					else
					{
						ps.transform.localPosition = new Vector3(0, 0, 0.005f);
					}
				}
				ps.Stop();
				ps.Play();
				Common.PlaySoundEffect("P007:003");
                CheckGameFinish(mCurItemDic[type]);
                PlayFinishedSound();
            }
		}
		else if (type == "Chartlet")
		{
			Debug.Log("切换指甲上的贴图");
			Texture ctex = Resources.Load<Texture>(resName);
			Texture beforeCtex = mFingernailElementArray[fingerType].FingerChartlet.GetTexture("_MainTex");
			if (beforeCtex != ctex)
			{
				mFingernailElementArray[fingerType].FingerChartlet.SetTexture("_MainTex", ctex);
				ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(mFingernailElementArray[fingerType].ParticleObject, "FingerPs");

				if (ps == null)
				{

					ps = Common.ShowParticles("Particles/P007/P007_Downfinger", mFingernailElementArray[fingerType].ParticleObject, -1f, false);
					ps.gameObject.name = "FingerPs";

				}
				if (fingerType == 2)
				{
					ps.transform.localPosition = new Vector3(-0.01f, -0.0008f, 0.005f);
				}
				else
				{
					ps.transform.localPosition = new Vector3(0, 0, 0.005f);
				}
				ps.Stop();
				ps.Play();
				Common.PlaySoundEffect("P007:003");
                PlayFinishedSound();
                CheckGameFinish(mCurItemDic[type]);
            }

			Singleton<GameProgressData>.Instance.SetHands("1001", "Chartlet" + fingerType, resName);
		}
		else if (type == "Ring")
		{
			Debug.Log("切换戒指");
			GameObject ringBind = mFingernailElementArray[fingerType].RingBindObject;
			MeshRenderer[] meshRenderer = ringBind.GetComponentsInChildren<MeshRenderer>();
			// The particles attach to the first MeshRenderer found under the ring bind object, so
			// there must be at least one.
			GameObject scale = meshRenderer[0].gameObject;
			GameObject ringGo = null;
			Debug.Log("<color=yellow>ringBind.transform.childCount</color>");
			// More than one child means a ring is already worn at child index 1.
			if (ringBind.transform.childCount > 1)
			{
				if (resName != string.Empty)
				{
					GameObject childGo = ringBind.transform.GetChild(1).gameObject;
					string[] childElement = childGo.name.Split('_');
					Debug.Log("childGo.name == " + childGo.name);
					Debug.Log("resName == " + resName);
					string[] resNameElement = resName.Split('_');

					Debug.Log("childElement[1] == " + childElement[2]);
					Debug.Log("resNameElement[1] == " + resNameElement[2]);

					// Compares the third '_' part of the worn ring's name with that of resName.
					// StartsWith lets a worn name with extra trailing text still match, in which
					// case nothing changes. Both names need at least three '_' parts.
					if (!childElement[2].StartsWith(resNameElement[2]))
					{
						GameObject.Destroy(childGo);
						ringGo = WJUtils.InstantiatePrefab(
						  "Entities/DressUp/Prefab/" + resName,
						  ringBind);
						ringGo.transform.localPosition = Vector3.zero;
						ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(scale, "FingerPs");

						if (ps == null)
						{

							ps = Common.ShowParticles("Particles/P007/P007_Downfinger", scale, -1f, false);
							ps.gameObject.name = "FingerPs";

						}
						ps.Stop();
						ps.Play();
						Common.PlaySoundEffect("P007:003");
                        PlayFinishedSound();
                        CheckGameFinish(mCurItemDic[type]);
                    }
				}
				else
				{
					// An empty resName, sent by dragRingMoving, removes the worn ring without
					// counting toward progress.
					GameObject childGo = ringBind.transform.GetChild(1).gameObject;
					GameObject.Destroy(childGo);

					ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(scale, "FingerPs");

					if (ps == null)
					{

						ps = Common.ShowParticles("Particles/P007/P007_Downfinger", scale, -1f, false);
						ps.gameObject.name = "FingerPs";

					}
					ps.Stop();
					ps.Play();
					Common.PlaySoundEffect("P007:003");
                    PlayFinishedSound();
                }
			}
			else
			{
				if (resName != string.Empty)
				{
					Debug.Log("戒指" + resName);
					Debug.Log("Entities/DressUp/Prefab/" + resName);
					ringGo = WJUtils.InstantiatePrefab(
							  "Entities/DressUp/Prefab/" + resName,
							  ringBind);
					ringGo.transform.localPosition = Vector3.zero;
					ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(scale, "FingerPs");

					if (ps == null)
					{

						ps = Common.ShowParticles("Particles/P007/P007_Downfinger", scale, -1f, false);
						ps.gameObject.name = "FingerPs";

					}
					ps.Stop();
					ps.Play();
					Common.PlaySoundEffect("P007:003");
                    PlayFinishedSound();
                    CheckGameFinish(mCurItemDic[type]);
                }
			}
			// Runs for every ring call, so an empty resName also clears that finger's saved ring.
			Singleton<GameProgressData>.Instance.SetHands("1001", "Ring" + fingerType, resName);
		}


	}

	/// <summary>
	/// Restores the last baked tattoo as the base, so a new tattoo is drawn over earlier ones. It
	/// then sets the new target texture and clears the drawing layer.
	/// </summary>
	protected void SelectTattooCanvas(string resName)
	{
		if (IsTattoSaved)
		{
			mTattooCanvas.CanvasMaterial.SetTexture("_MainTex", mTattooSaveTexture);
		}
		mTattooCanvas.CanvasMaterial.color = new Color(1, 1, 1, 1);
		mTattooCanvas.SetTargetTexture(resName);
		mTattooCanvas.Clear();
		mIsCollider = false;
	}

	/// <summary>
	/// Draws at the world point with a brush scale of 1.7. Once IsFinishDraw reports the 0.7
	/// threshold, the hand hint fades out.
	/// </summary>
	protected bool PaintBrushTattoo(Vector3 collisionWorldPos)
	{
		bool bRetPaint = false;

		if (mTattooCanvas.DrawPoint(collisionWorldPos, Color.red,
			new Vector2(1, 1) * 1.7f))
		{
			bRetPaint = true;
		}
		if (mTattooCanvas.IsFinishDraw(.7f))
		{
			HandTipAni(false, "Entities/Character/Texture/clean");
		}
		return bRetPaint;
	}

	/// <summary>
	/// Prepares all five nails for a new brush: it clears the dirty flags and the thumb flag
	/// isFinish, restores each saved bake as the base, and sets the new target texture.
	/// </summary>
	protected void SelectFingernailCanvas(string resName)
	{
		isFinish = false;
		for (int i = 0; i < 5; i++)
		{
			mFingernailElementArray[i].isDirty = false;
			Texture2D tex = null;
			if (mFingernailElementArray[i].isSaved)
			{
				tex = mFingernailElementArray[i].saveTexture;
				mFingernailElementArray[i].FingerCanvas.CanvasMaterial.SetTexture("_MainTex", tex);
			}
			else
			{

			}
			mFingernailElementArray[i].FingerCanvas.SetTargetTexture(resName);
			mFingernailElementArray[i].FingerCanvas.Clear();
		}
		mIsCollider = false;
	}

	/// <summary>
	/// Tries the point on all five nail canvases with a brush scale of 2; any hit returns true and
	/// marks that nail dirty. When the thumb canvas passes the 0.4 threshold, its draw texture is
	/// filled with red once per canvas selection.
	/// </summary>
	protected bool PaintBrush(Vector3 collisionWorldPos)
	{
		bool bRetPaint = false;
		for (int i = 0; i < 5; i++)
		{
			XMCanvas mCanvas = mFingernailElementArray[i].FingerCanvas;
			if (mCanvas.DrawPoint(collisionWorldPos, Color.red,
				new Vector2(1, 1) * 2f))
			{
				bRetPaint = true;
				mFingernailElementArray[i].isDirty = true;
			}
			if (mFingernailElementArray[i].FingerType == FingernailManager.E_FingernailType.eThumb && mCanvas.IsFinishDraw(.4f) && !isFinish)
			{
				mFingernailElementArray[i].FingerCanvas.ClearTexture(mFingernailElementArray[i].FingerCanvas.
																	 CanvasMaterial.GetTexture("_DrawTex") as RenderTexture, Color.red);
				isFinish = true;
			}
		}
		return bRetPaint;
	}

	/// <summary>
	/// Bakes the main, target and draw textures through the "Custom/CanvasCleanEffectSave" shader
	/// into a Texture2D. It draws into a temporary render texture the size of the main texture,
	/// reads the pixels back, and restores the previously active render texture.
	/// </summary>
	protected void SavePaint(string dressTypeStr)
	{
		Shader saveShader = Shader.Find("Custom/CanvasCleanEffectSave");
		Material mAlphaSave = new Material(saveShader);

		if (dressTypeStr == "Tattoo")
		{
			mAlphaSave.SetTexture("_MainTex", mTattooCanvas.CanvasMaterial.GetTexture("_MainTex"));
			mAlphaSave.SetTexture("_TargetTex", mTattooCanvas.CanvasMaterial.GetTexture("_TargetTex"));
			mAlphaSave.SetTexture("_DrawTex", mTattooCanvas.CanvasMaterial.GetTexture("_DrawTex"));
			mAlphaSave.SetFloat("_BeginDraw", 1);

			Texture tex = mTattooCanvas.CanvasMaterial.GetTexture("_MainTex");

			RenderTexture backupActive = RenderTexture.active;
			RenderTexture saveTex = RenderTexture.GetTemporary(tex.width, tex.height, 0, RenderTextureFormat.ARGB32);
			RenderTexture.active = saveTex;

			GL.PushMatrix();
			// The pixel matrix puts y = 0 at the top, so DrawTexture's rectangle covers the render
			// texture in pixel units.
			GL.LoadPixelMatrix(0, saveTex.width, saveTex.height, 0);
			Graphics.DrawTexture(new Rect(0, 0, tex.width, tex.height), tex, mAlphaSave);
			GL.PopMatrix();
			Texture2D tex2d = mTattooSaveTexture;
			// ReadPixels copies from the active render texture, so it must come after the draw and
			// before the active target is restored.
			tex2d.ReadPixels(new Rect(0, 0, saveTex.width, saveTex.height), 0, 0);
			tex2d.Apply();

			RenderTexture.active = backupActive;
			saveTex.Release();
			Destroy(saveTex);
			IsTattoSaved = true;
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				XMCanvas mCanvas = mFingernailElementArray[i].FingerCanvas;

				mAlphaSave.SetTexture("_MainTex", mCanvas.CanvasMaterial.GetTexture("_MainTex"));
				mAlphaSave.SetTexture("_TargetTex", mCanvas.CanvasMaterial.GetTexture("_TargetTex"));
				mAlphaSave.SetTexture("_DrawTex", mCanvas.CanvasMaterial.GetTexture("_DrawTex"));
				mAlphaSave.SetFloat("_BeginDraw", 1);

				Texture tex = mCanvas.CanvasMaterial.GetTexture("_MainTex");
				RenderTexture backupActive = RenderTexture.active;
				RenderTexture saveTex = RenderTexture.GetTemporary(tex.width, tex.height, 0, RenderTextureFormat.ARGB32);
				RenderTexture.active = saveTex;

				GL.PushMatrix();
				GL.LoadPixelMatrix(0, saveTex.width, saveTex.height, 0);
				Graphics.DrawTexture(new Rect(0, 0, tex.width, tex.height), tex, mAlphaSave);
				GL.PopMatrix();

				// Each nail's saveTexture must already exist and be large enough to receive the
				// read.
				Texture2D tex2d = mFingernailElementArray[i].saveTexture;
				tex2d.ReadPixels(new Rect(0, 0, saveTex.width, saveTex.height), 0, 0);
				tex2d.Apply();

				RenderTexture.active = backupActive;
				saveTex.Release();
				Destroy(saveTex);
				mFingernailElementArray[i].isSaved = true;
			}
		}
		Destroy(mAlphaSave);
	}

	/// <summary>
	/// Stores only nails that have been baked, under "Fingernail"+index, which InitHands reads back
	/// and OnBuffBarGoBack removes.
	/// </summary>
	protected void SaveFingerMakeUp()
	{
		for (int i = 0; i < 5; i++)
		{
			if (mFingernailElementArray[i].isSaved)
			{
				GameUtils.SaveTextureToPersistent(mFingernailElementArray[i].saveTexture, "Fingernail" + i);
			}
		}
	}

	protected void SaveTattooMakeUp()
	{
		if (IsTattoSaved)
		{
			GameUtils.SaveTextureToPersistent(mTattooSaveTexture, "Tattoo");
		}
	}

	/// <summary>
	/// InitHands treats a null result as no saved tattoo.
	/// </summary>
	protected Texture2D GetTattooMakeUp()
	{
		return GameUtils.GetTextureFrom("Tattoo");
	}

	/// <summary>
	/// Sets isShow before the slide starts. The button's collider comes back when the slide
	/// finishes, and the first show also sets up the manicure stage.
	/// </summary>
	protected void ScrollContainerMoveIn()
	{
		isShow = true;
		Common.PlaySoundEffect("Common:14");
		m_ScrollContainer.Show(delegate ()
		{
			mBackTickBtn.GetComponent<BoxCollider>().enabled = true;
			if (isFirstManicure)
			{
				SetManicure();
			}
		});
	}

	protected void ScrollContainerMoveOut()
	{
		isShow = false;
		m_ScrollContainer.Hide(delegate ()
		{
			mBackTickBtn.GetComponent<BoxCollider>().enabled = true;
		});
	}

	/// <summary>
	/// Filled by NotFingerListsManager for the selected item: fingers with a different ring, shape
	/// or chartlet, and separately fingers with none at all.
	/// </summary>
	protected List<int> mNotRingFingers = new List<int>();
	protected List<int> mNotShapeFingers = new List<int>();
	protected List<int> mNotChartletFingers = new List<int>();

	private List<int> mNotHaveRingFingers = new List<int>();
	private List<int> mNotHaveShapeFingers = new List<int>();
	private List<int> mNotHaveChartletFingers = new List<int>();


	/// <summary>
	/// Stops the hints and disables the scroll container component for the touch. A brush item in a
	/// usable state schedules ClickPaintbrush after 0.5 s, which OnTouchEndItem cancels if the
	/// touch ends sooner. Ring items blink the empty ring slots. Tattoo items update the hand hint
	/// only when a different item is touched.
	/// </summary>
	protected void OnTouchBeginItem(ScrollItem sender)
	{

		SetNextBtnFinger(false);
		SetFingerTipEnable(false, null);

		m_ScrollContainer.enabled = false;

		if (sender.Template.IsPaintbrush &&
			sender.CurState != ScrollItem.State.LevelLimit &&
			sender.CurState != ScrollItem.State.Locked &&
			sender.CurState != ScrollItem.State.GetFree &&
			sender.CurState != ScrollItem.State.Costed
			)
		{
			mPaintBrushCurItem = sender;

			Invoke("ClickPaintbrush", 0.5f);
		}
		string type = sender.Template.Type;
		if (type == "Ring")
		{
			TipAnimation(true, true);
		}
		else if (type == "Tattoo")
		{
			DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
			if (lastTouchItemKey != sender.Template.key)
			{
				HandTipAni(false, "Entities/Character/Texture/clean");
				HandTipAni(true, a.ResName);
				lastTouchItemKey = sender.Template.key;
			}

		}
		else
		{

		}
	}

	/// <summary>
	/// Turns a held brush item into its drag icon: it hides the cup, stops the icon scrolling with
	/// the list, moves it under "ItemsBoxs" and swaps to the drag sprite.
	/// </summary>
	protected void ClickPaintbrush()
	{

		ScrollItem item = mPaintBrushCurItem;

		WJUtils.FindGameObjectByNameInAllChildren
			(item.gameObject, "cup").SetActive(false);

		item.mIcon.GetComponent<UIDragScrollView>().enabled = false;
		GameObject itemsBox = WJUtils.FindGameObjectByName(m_ScrollContainer.gameObject, "ItemsBoxs");
		item.mIcon.transform.parent = itemsBox.transform;

		item.mIcon.spriteName = item.Template.IconDrag;
		item.mIcon.MakePixelPerfect();
		if (item.Template.CollisionIcon != string.Empty)
		{
			GameObject collisionGo = WJUtils.FindGameObjectByName(item.mIcon.gameObject, "collisionIcon");
			if (collisionGo == null)
			{
				UISprite collisionImage = NGUITools.AddChild<UISprite>(item.mIcon.gameObject);
				collisionImage.depth = 9;
				collisionImage.name = "collisionIcon";
				// CollisionIcon holds "sprite|position": the first part is the sprite name and the
				// second is parsed as the local position.
				string[] ss = item.Template.CollisionIcon.Split('|');
				collisionImage.atlas = item.mIcon.atlas;

				Debug.Log("<color=green>拖拽图标的替换的背景图   ================   </color>" + ss[0]);
				collisionImage.spriteName = ss[0];
				collisionImage.transform.localPosition = WJUtils.ParseVector3String(ss[1]);

				collisionImage.MakePixelPerfect();
			}
			else if (collisionGo.GetComponent<UISprite>().spriteName != item.Template.Icon + "_1")
			{
				UISprite collisionImage = collisionGo.GetComponent<UISprite>();
				collisionImage.depth = 9;
				collisionImage.name = "collisionIcon";
				string[] ss = item.Template.CollisionIcon.Split('|');
				collisionImage.atlas = item.mIcon.atlas;
				
				Debug.Log("<color=green>拖拽图标的替换的背景图   ================   </color>" + ss[0]);
				collisionImage.spriteName = ss[0];
				collisionImage.transform.localPosition = WJUtils.ParseVector3String(ss[1]);

				collisionImage.MakePixelPerfect();
				collisionGo.SetActive(true);
			}
			else
			{
				collisionGo.SetActive(true);
			}
		}
		if (item.Template.Type == "Tattoo" && item.Template.key != "Tattoo01")
		{
			WJUtils.FindGameObjectByName(item.mIcon.gameObject, "back").SetActive(false);
		}
		else
		{
			WJUtils.FindGameObjectByName(item.gameObject, "Cut").SetActive(false);
		}


		// The widget has to be removed from its old panel before being added to the ItemsBoxs
		// panel so that panel draws it.
		item.mIcon.panel.RemoveWidget(item.mIcon);
		item.mIcon.panel = itemsBox.GetComponent<UIPanel>();
		item.mIcon.panel.AddWidget(item.mIcon);
	}

	/// <summary>
	/// Cancels a pending ClickPaintbrush and returns the icon to the item if it was moved. For
	/// rings, the slot blink stops.
	/// </summary>
	protected void OnTouchEndItem(ScrollItem sender)
	{
		string type = sender.Template.Type;
		if (sender.Template.IsPaintbrush)
		{

			mPaintBrushCurItem = null;

			CancelInvoke("ClickPaintbrush");
			if (sender.mIcon.transform.parent != sender.transform)
			{
				sender.mIcon.transform.parent = sender.transform;
			}
		}
		if (type == "Ring")
		{
			TipAnimation(true, false);
		}
		else if (type == "Tattoo")
		{

		}
	}

	/// <summary>
	/// Click path. A usable item becomes the selected key for its type; shape, chartlet and ring
	/// items are put on a chosen finger, and brush items select the nail canvases. GetFree items
	/// start a reward video, and Locked items open the store. Whatever the state, clicks are then
	/// ignored for 0.3 s.
	/// </summary>
	protected void OnSelectedItem(ScrollItem sender)
	{
		string type = sender.Template.Type;
		if (mCanMakeUp)
		{
			switch (sender.CurState)
			{
				case ScrollItem.State.Normal:
				case ScrollItem.State.Selected:
				case ScrollItem.State.New:
					{
						mCurItemDic[type] = sender.Template.key;
						m_ScrollContainer.RefreshCurScrollList();

						DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
						if (type == "Shape" || type == "Chartlet" || type == "Ring")
						{
							RandomWear(sender);
						}
						if (sender.Template.IsPaintbrush)
						{
							SelectFingernailCanvas(a.ResName);

						}
						break;
					}
				case ScrollItem.State.GetFree:
					{
						sender.isLockState = true;
						WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, true);
						break;
					}
				case ScrollItem.State.Locked:
					{
						Store.ShowMiniStore(Store.StoreType.Nail);
						break;
					}
			}




			mCanMakeUp = false;
			CancelInvoke("OnChangerToCanMakeUp");
			Invoke("OnChangerToCanMakeUp", 0.3f);

		}

	}

	protected void OnChangerToCanMakeUp()
	{
		mCanMakeUp = true;
	}

	/// <summary>
	/// Shape and chartlet drag icons are tilted to -60°, except "chartlet01"; OnReturnBackItem
	/// resets the angle.
	/// </summary>
	protected void OnDragOutItemAngleChange(ScrollItem sender)
	{
		string type = sender.Template.Type;
		string key = sender.Template.key;
		if (type == "Shape" || type == "Chartlet")
		{
			if (key != "chartlet01")
			{
				sender.mIcon.transform.eulerAngles = new Vector3(0f, 0f, -60f);
			}
		}
	}

	/// <summary>
	/// Drag-out path. Like a click, but it does not choose a finger; it picks the tattoo or nail
	/// canvas for brushes and sets runOnlyOne so the next drag can move the camera once.
	/// </summary>
	protected void OnDragOutItem(ScrollItem sender)
	{
		Common.PlaySoundEffect("P005:002");
		string type = sender.Template.Type;
		if (mCanMakeUp)
		{
			switch (sender.CurState)
			{
				case ScrollItem.State.Normal:
				case ScrollItem.State.Selected:
				case ScrollItem.State.New:
					{

						isDragOut = true;
						mCurItemDic[type] = sender.Template.key;
						m_ScrollContainer.RefreshCurScrollList();
						DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
						if (sender.Template.IsPaintbrush)
						{
							if (type == "Tattoo")
							{
								SelectTattooCanvas(a.ResName);
							}
							else
							{

								SelectFingernailCanvas(a.ResName);
							}
							WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "cup").SetActive(false);
						}
						runOnlyOne = true;
						{
							if (sender.Template.key == "Tattoo01")
							{
								Debug.Log("  <color=red>sender.Template.key  ===  </color>" + sender.Template.key);
								GameObject cut = WJUtils.FindGameObjectByName(sender.gameObject, "Cut");
								cut.SetActive(false);
							}
						}
						if (type == "Tattoo" && sender.Template.key != "Tattoo01")
						{
							WJUtils.FindGameObjectByName(sender.mIcon.gameObject, "back").SetActive(false);
						}
						else
						{
							WJUtils.FindGameObjectByName(sender.gameObject, "Cut").SetActive(false);
						}
						break;
					}
				case ScrollItem.State.GetFree:
					{
						sender.isLockState = true;
						WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, true);
						break;
					}
				case ScrollItem.State.Locked:
					{
						Store.ShowMiniStore(Store.StoreType.Nail);
						break;
					}
			}
			mCanMakeUp = false;
			CancelInvoke("OnChangerToCanMakeUp");
			Invoke("OnChangerToCanMakeUp", 0.3f);

		}
	}

	/// <summary>
	/// Called every frame during an item drag. The UI point is converted to screen space, and z is
	/// set to the near clip plane so ScreenToWorldPoint returns a point on that plane.
	/// </summary>
	protected void OnMovingItem(ScrollItem sender, Vector3 collisionPos)
	{
		string type = sender.Template.Type;
		Vector3 screenPos = UICamera.mainCamera.WorldToScreenPoint(collisionPos);
		screenPos.z = Camera.main.nearClipPlane;


		// Shape and chartlet items apply to whichever nail is under the item; ChangeFingernailDeco
		// skips frames where nothing would change.
		if (type == "Shape" || type == "Chartlet")
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.name.Contains("NailColliderBox"))
				{
					GameObject go = hit.collider.gameObject;
					string goName = "A_" + go.name.Split('_')[1];
					go = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, goName);
					GameObject shapeGo = null;
					foreach (Transform child in go.transform)
					{
						if (child.gameObject.activeSelf)
						{
							shapeGo = child.gameObject;
						}
					}
					DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
					string goname = shapeGo.name;

					if (goname.StartsWith("shape_0"))
					{
						string[] fingerType = shapeGo.transform.parent.gameObject.name.Split('_');
						{
							GameObject prefab = shapeGo;
							ChangeFingernailDeco(type, int.Parse(fingerType[1]), prefab, a.ResName);
						}
					}
				}
			}
		}
		else if (type == "Ring")
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				string hitName = hit.collider.name;
				if (hitName.StartsWith("Dummy00"))
				{
					// Splitting "Dummy001" on 'y' gives "Dumm" and "001", so the finger index is 1
					// − 1 = 0.
					string[] dummyNames = hit.collider.name.Split('y');
					DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
					GameObject goname = hit.collider.gameObject;
					if (mCurSelectedCameraState == E_SelectedCameraState.HandCamera)
					{
						ChangeFingernailDeco(type, int.Parse(dummyNames[1]) - 1, goname, a.ResName);
					}

					TipAnimation(true, false);
				}
			}
		}
		else if (type == "Tattoo")
		{
			// The first tattoo frame in the whole-hand view switches to the back-of-hand camera;
			// OnMovingEnd switches back.
			if (mCurSelectedCameraState == E_SelectedCameraState.HandCamera)
			{
				mCurSelectedCameraState = E_SelectedCameraState.BackHandCamera;
				CameraMove("BackHandCameraPos");
			}
			collisionPos = Camera.main.ScreenToWorldPoint(screenPos);
			mIsCollider = PaintBrushTattoo(collisionPos);

			if (mIsCollider)
			{
				ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.mIcon.gameObject, "general_smash");
				if (!ps.isPlaying)
				{
					ps.Play();
				}

				if (!Common.IsPlaySoundEffect("P005:001"))
				{
					Common.PlaySoundEffect("P005:001");
				}
				randomIdleController.isEnable = false;
				IsPainted = true;
			}
		}
		else
		{

			Ray ray = Camera.main.ScreenPointToRay(screenPos);

			collisionPos = Camera.main.ScreenToWorldPoint(screenPos);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.name.Contains("NailColliderBox"))
				{
					int ftype = int.Parse(hit.collider.name.Split('_')[1]);
					E_CameraFingerAniType cameraType = (E_CameraFingerAniType)ftype;
					mCurCameraFingerAniType = cameraType;
				}
			}
			// The camera moves to the finger under the brush once per drag, and only after a
			// finger has been detected.
			if (mCurSelectedCameraState == E_SelectedCameraState.HandCamera &&
				mCurCameraFingerAniType != E_CameraFingerAniType.None && runOnlyOne)
			{
				CameraMove(mCurCameraFingerAniType.ToString());
				runOnlyOne = false;
			}
			mIsCollider = PaintBrush(collisionPos);
			if (mIsCollider)
			{
				ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.mIcon.gameObject, "general_smash");
				if (!ps.isPlaying)
				{
					ps.Play();
				}

				if (!Common.IsPlaySoundEffect("P005:001"))
				{
					Common.PlaySoundEffect("P005:001");
				}
				randomIdleController.isEnable = false;
				IsPainted = true;
			}
		}
		mCurItem = sender;
	}

	/// <summary>
	/// Bakes the paint for brush items, returns the camera to the whole-hand view from a finger
	/// close-up or the back-hand view, and stops the brush particles. If paint landed during the
	/// drag, the item key counts toward progress.
	/// </summary>
	protected bool OnMovingEnd(ScrollItem sender, Vector3 collisionPos)
	{
		runOnlyOne = true;
		string type = sender.Template.Type;
		randomIdleController.isEnable = true;
		if (sender.Template.IsPaintbrush)
		{
			SavePaint(type);
		}
		if (mCurSelectedCameraState == E_SelectedCameraState.HandCamera &&
				mCurCameraFingerAniType != E_CameraFingerAniType.None)
		{
			mCurCameraFingerAniType = E_CameraFingerAniType.None;

			CameraMove("HandCameraPos");
		}
		if (mCurSelectedCameraState == E_SelectedCameraState.BackHandCamera)
		{
			mCurSelectedCameraState = E_SelectedCameraState.HandCamera;

			CameraMove("HandCameraPos");
		}

		if (sender.Template.IsPaintbrush)
		{
			ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.mIcon.gameObject, "general_smash");
			ps.Stop();
		}
		if (IsPainted)
		{
			IsPainted = false;
			CheckGameFinish(sender.Template.key);
			PlayFinishedSound();
		}
		return false;
	}

	/// <summary>
	/// Puts a returned item back in the list: it shows the cup again for brushes other than the
	/// base shade, base polish and tattoos. Shape and chartlet icons go back to the list's panel
	/// and get their sprite, color, position, angle and depth back.
	/// </summary>
	protected void OnReturnBackItem(ScrollItem sender)
	{
		if (sender.Template.IsPaintbrush)
		{
			string keyStr = sender.Template.Type;
			if (sender.key != "shade01" && sender.key != "polish01" && !sender.key.Contains("Tattoo") && sender.key != "Tattoo01")
			{
				WJUtils.FindGameObjectByNameInAllChildren
	(sender.gameObject, "cup").SetActive(true);
			}



			if (keyStr == "Shade" || keyStr == "Polish")
			{
				if (isDragOut)
				{
					isDragOut = false;
				}
			}
		}
		string k1 = sender.Template.key;
		if (k1 == "shade01" || k1 == "polish01" || k1 == "chartlet01" || k1 == "Tattoo01")
		{
			// The four base items use a fixed 67×64 icon, matching the size set in
			// OnLoadDifferentType.
			sender.mIcon.GetComponent<UISprite>().SetDimensions(67, 64);
		}
		if (sender.Template.Type == "Tattoo" && sender.Template.key != "Tattoo01")
		{
			Debug.Log(" <color=yellow>   sender.Template.key  =======  </color> " + sender.Template.key);
		}
		if (sender.Template.Type == "Shape" || sender.Template.Type == "Chartlet")
		{
			Debug.Log(" sender.mIcon     ============= " + sender.mIcon);

			sender.mIcon.panel.RemoveWidget(sender.mIcon);
			sender.mIcon.panel = sender.transform.parent.GetComponent<UIPanel>();
			sender.mIcon.panel.AddWidget(sender.mIcon);
			//restore the shap icon
			sender.mIcon.spriteName = sender.Template.Icon;
			sender.mIcon.color = new Color(1, 1, 1, 1);
			sender.mIcon.transform.localPosition = Vector3.zero;
			sender.mIcon.transform.localEulerAngles = Vector3.zero;
			sender.mIcon.depth = 11;
			sender.mIcon.gameObject.SetActive(true);
			m_ScrollContainer.RefreshCurScrollList();
			if (sender.Template.key != "chartlet01")
				sender.mIcon.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Points the finger hint at the part of the hand for the chosen tab, hides the hand hint, and
	/// clears lastTouchItemKey so the next tattoo touch shows its hint again.
	/// </summary>
	protected void OnTypeChange(string typeString)
	{
		if (typeString == "Tattoo")
		{
			SetFingerTipEnable(true, WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "handPos"));
		}
		else if (typeString == "Ring")
		{
			SetFingerTipEnable(true, WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "ringPos"));
		}
		else
		{
			SetFingerTipEnable(true, WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "fingerPos"));
		}
		HandTipAni(false, "Entities/Character/Texture/clean");
		lastTouchItemKey = string.Empty;
	}

	/// <summary>
	/// Sets up each item as the list loads. Icons are centered. Shade, polish and tattoo items show
	/// "Selected" on scale reset and get one looping smash particle, named so OnMovingItem and
	/// OnMovingEnd can find it. Those items show a cup unless they are a base item or a tattoo. The
	/// four base items use the UIdecorate atlas at 67×64.
	/// </summary>
	protected void OnLoadDifferentType(ScrollItem sender)
	{
		GameObject iconGo = WJUtils.FindGameObjectByName(sender.gameObject, "Icon");
		WJUtils.FindGameObjectByName(iconGo, "back").gameObject.SetActive(false);
		if (sender.Template.Type.ToString() == "Chartlet" || sender.Template.Type.ToString() == "Ring")
		{
			WJUtils.FindGameObjectByName(sender.gameObject, "Icon").transform.localPosition = Vector3.zero;
		}
		else if (sender.Template.Type.ToString() == "Shade" || sender.Template.Type.ToString() == "Polish" || sender.Template.Type.ToString() == "Tattoo")
		{
			sender.OnResetScale += new ScrollItem.EventNormal((ScrollItem a) =>
			{
				if (!WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "Selected").activeSelf)
				{
					WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "Selected").SetActive(true);
				}
			});

			ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "general_smash");
			if (ps == null)
			{
				ps = Common.ShowParticles("Particles/general/general_smash", WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "Collision"), -1, false);
				ps.gameObject.name = "general_smash";
				var main = ps.main;
				main.loop = true;
				main.playOnAwake = false;
			}
			if (sender.key != "shade01" && sender.key != "polish01" && sender.Template.Type.ToString() != "Tattoo")
			{
				WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "cup").SetActive(true);
			}

			if (sender.Template.Type.ToString() == "Tattoo" && sender.Template.key != "Tattoo01")
			{
				WJUtils.FindGameObjectByName(sender.gameObject, "Icon").transform.localPosition = Vector3.zero;
			}
		}
		string key = sender.Template.key;
		if (key == "shade01" || key == "polish01" || key == "chartlet01" || key == "Tattoo01")
		{
			iconGo.GetComponent<UISprite>().atlas = Resources.Load<UIAtlas>("UI/Atlas/UIdecorate");
			sender.OnResetScale += new ScrollItem.EventNormal((ScrollItem a) =>
			{
				iconGo.GetComponent<UISprite>().SetDimensions(67, 64);
			});
			iconGo.transform.localPosition = Vector3.zero;
		}
		if (sender.Template.Type.ToString() == "Shape")
		{
			iconGo.transform.localPosition = Vector3.zero;
		}



	}

	/// <summary>
	/// Throws KeyNotFoundException for a type that was not seeded in Init.
	/// </summary>
	protected string QueryScrollItemKeyByType(string itemTypeStr)
	{
		return mCurItemDic[itemTypeStr];
	}

	/// <summary>
	/// Springs the page's scroll view back to a fixed position, but only if the page already has a
	/// SpringPanel.
	/// </summary>
	protected void OnChangeTypeScrollView(ScrollCheckBox scrollCheckBox)
	{
		GameObject scrollGo = scrollCheckBox.TargetPage;
		if (scrollGo.GetComponent<SpringPanel>() != null)
		{
			SpringPanel.Begin(scrollGo, new Vector3(-165, 418, 0), 3f);
			scrollGo.GetComponent<SpringPanel>().enabled = true;
		}
	}

	/// <summary>
	/// Plays the cheer on every third call if it is not already playing and no guide sound is
	/// playing. If it is blocked, the counter keeps rising, so the next call tries again.
	/// </summary>
	protected void PlayFinishedSound()
	{
		playFinishSoundCount++;
		if (playFinishSoundCount >= 3 && !Common.IsPlaySoundEffect("Common:015") && !mCheckPlayGuideSound.IsPlayGuideSound())
		{
			Common.PlaySoundEffect("Common:015");
			playFinishSoundCount = 0;
		}
	}

	/// <summary>
	/// Only the first use of each key counts, adding 0.1 until the heart bar has finished.
	/// </summary>
	protected void CheckGameFinish(string scrollItemKey)
	{
		if (!mUsedScrollItemNameList.Contains(scrollItemKey))
		{
			mUsedScrollItemNameList.Add(scrollItemKey);

			if (!mIsOkBtnShowd)
			{
				progress += 0.1f;
				mHeartProgressBar.ChangeValue(Mathf.Clamp(progress, 0, 1f));
				if (mHeartProgressBar.GetCurProgressBarValue() >= 0.9f)
				{
				}
			}
		}
	}

	/// <summary>
	/// Timeline from the call: at 2.6 s the star appears; at 2.9 s it flies to Goback over 1 s and
	/// fly_1 appears; fly_1 is scheduled at 3.4 s with a 0.5 s delay, so it flies from 3.9 s to 4.9
	/// s.
	/// </summary>
	protected void GameFinishFlyStar()
	{
		WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "general_GameStar_flyout").SetActive(true);
		GameObject star = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly");
		GameObject fly_01 = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly_1");
		GameObject home = WJUtils.FindGameObjectByName(mGameMenu, "Goback");
		Schedule.scheduleOnce(gameObject, delegate (float time)
		{
			star.SetActive(true);
			Schedule.scheduleOnce(gameObject, delegate (float time1)
			{
				star.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear);
				fly_01.SetActive(true);
				Schedule.scheduleOnce(gameObject, delegate (float time2)
				{
					fly_01.transform.DOMove(home.transform.position, 1f).SetEase(Ease.Linear).SetDelay(.5f);
				}, .5f);
			}, .3f);

		}, 2.6f);
	}

	/// <summary>
	/// Sorts each finger against the selected item's ResName. Rings: one child means none,
	/// otherwise a ring whose name lacks ResName is different. Shapes: a shape name lacking ResName
	/// is different. Chartlets: a texture name containing "Clean" means none, otherwise the check
	/// is whether ResName contains the texture's name.
	/// </summary>
	protected void NotFingerListsManager(ScrollItem sender)
	{
		mNotRingFingers.Clear();
		mNotShapeFingers.Clear();
		mNotChartletFingers.Clear();
		mNotHaveRingFingers.Clear();
		mNotHaveShapeFingers.Clear();
		mNotHaveChartletFingers.Clear();
		DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
		string curSelectedResName = a.ResName;

		for (int i = 0; i < 5; i++)
		{
			int fingerType = i;
			GameObject ringGo = mFingernailElementArray[fingerType].RingBindObject;

			if (ringGo.transform.childCount == 1)
			{
				mNotHaveRingFingers.Add(fingerType);
			}
			else if (!ringGo.transform.GetChild(1).name.Contains(curSelectedResName))
			{
				mNotRingFingers.Add(fingerType);
			}

			if (!mFingernailElementArray[fingerType].ShapeObject.name.Contains(curSelectedResName))
			{
				mNotShapeFingers.Add(fingerType);
			}

			if (mFingernailElementArray[fingerType].FingerChartlet.GetTexture("_MainTex").name.Contains("Clean"))
			{
				mNotHaveChartletFingers.Add(fingerType);
			}
			else if (!curSelectedResName.Contains(mFingernailElementArray[fingerType].FingerChartlet.GetTexture("_MainTex").name))
			{
				mNotChartletFingers.Add(fingerType);
			}
		}
	}

	/// <summary>
	/// Chooses a finger in order of preference: a finger with nothing of this type, then a finger
	/// with something different, otherwise any of the five. Shapes only use the different list.
	/// Example: rings on fingers 0 and 2 make the empty list [1,3,4], and one of those is chosen at
	/// random.
	/// </summary>
	protected void RandomWear(ScrollItem sender)
	{
		NotFingerListsManager(sender);

		int targetIndex;
		int fingerType;
		string type = sender.Template.Type;
		DressupTemplate a = DressupTemplate.Tem(sender.Template.key);
		switch (type)
		{
			case "Shape":
				{


					if (mNotShapeFingers.Count > 0)
					{
						targetIndex = WJUtils.RandomInt(mNotShapeFingers.Count);
						fingerType = mNotShapeFingers[targetIndex];
					}
					else
					{
						targetIndex = WJUtils.RandomInt(5);
						fingerType = targetIndex;
					}
					Debug.Log("<color=yellow>Shape fingerType ===== </color>" + fingerType);
					ChangeFingernailDeco(type, fingerType, mFingernailElementArray[fingerType].ShapeObject, a.ResName);
					break;
				}
			case "Chartlet":
				{
					Debug.Log("<color=yellow>mNotHaveChartletFingers.Count ===== </color>" + mNotHaveChartletFingers.Count);
					if (mNotHaveChartletFingers.Count > 0)
					{

						targetIndex = WJUtils.RandomInt(mNotHaveChartletFingers.Count);
						fingerType = mNotHaveChartletFingers[targetIndex];

					}
					else if (mNotChartletFingers.Count > 0)
					{
						targetIndex = WJUtils.RandomInt(mNotChartletFingers.Count);
						fingerType = mNotChartletFingers[targetIndex];
					}
					else
					{
						targetIndex = WJUtils.RandomInt(5);
						fingerType = targetIndex;
					}
					Debug.Log("<color=yellow>Chartlet fingerType ===== </color>" + fingerType);
					ChangeFingernailDeco(type, fingerType, mFingernailElementArray[fingerType].ShapeObject, a.ResName);
					break;
				}
			case "Ring":
				{
					Debug.Log("<color=yellow>mNotHaveRingFingers.Count ===== </color>" + mNotHaveRingFingers.Count);
					if (mNotHaveRingFingers.Count > 0)
					{
						targetIndex = WJUtils.RandomInt(mNotHaveRingFingers.Count);
						fingerType = mNotHaveRingFingers[targetIndex];
					}
					else if (mNotRingFingers.Count > 0)
					{
						targetIndex = WJUtils.RandomInt(mNotRingFingers.Count);
						fingerType = mNotRingFingers[targetIndex];

					}
					else
					{
						targetIndex = WJUtils.RandomInt(5);
						fingerType = targetIndex;
					}
					Debug.Log("<color=yellow>Ring fingerType ===== </color>" + fingerType);
					ChangeFingernailDeco(type, fingerType, mFingernailElementArray[fingerType].ShapeObject, a.ResName);
					break;
				}
		}
	}
	/// <summary>
	/// A drag step with squared length above 20 (length above about 4.47) on Dummy00N removes the
	/// ring from finger N − 1, if one is worn.
	/// </summary>
	protected bool dragRingMoving(DragObject sender, Vector2 delta)
	{
		if (delta.sqrMagnitude > 20f)
		{
			int fingerType = int.Parse(sender.name.Split('y')[1]) - 1;
			Debug.Log("fingerType ============== " + fingerType);

			GameObject ringBind = mFingernailElementArray[fingerType].RingBindObject;
			if (ringBind.transform.childCount > 1)
			{
				ChangeFingernailDeco("Ring", fingerType,
					mFingernailElementArray[fingerType].ShapeObject, string.Empty);
			}

		}
		return false;
	}

	protected string lastTouchItemKey = string.Empty;

	/// <summary>
	/// Ring hints blink only on fingers without a ring, and the others fade out. Nail-tip hints
	/// apply to all five fingers.
	/// </summary>
	protected void TipAnimation(bool _isRing, bool _isEnable)
	{
		if (_isRing)
		{
			for (int i = 0; i < 5; i++)
			{
				GameObject ringGo = mFingernailElementArray[i].RingBindObject;
				if (ringGo.transform.childCount == 1)
				{
					MaterialTipAnimation(mRingTipMaterials[i], _isEnable);
				}
				else
				{
					MaterialTipAnimation(mRingTipMaterials[i], false);
				}
			}
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				MaterialTipAnimation(mFingerTipMaterials[i], _isEnable);
			}
		}
	}
	/// <summary>
	/// The texture is set before the hint starts, so the hand hint shows resName.
	/// </summary>
	protected void HandTipAni(bool _isEnable, string resName = "Entities/Character/Texture/clean")
	{
		handTipMaterial.SetTexture("_MainTex", Resources.Load<Texture>(resName));
		HandMaterialTipAnimation(handTipMaterial, _isEnable);
	}

	/// <summary>
	/// Tweens share the material as their id, so each call kills the previous hint first. One loop
	/// is six 0.3 s fades plus five 0.3 s pauses, or 3.3 s, and it repeats forever. Turning it off
	/// fades to alpha 0 in 0.3 s.
	/// </summary>
	protected void MaterialTipAnimation(Material material, bool isEnable)
	{

		if (isEnable)
		{
			DOTween.Kill(material, false);
			Sequence seque = DOTween.Sequence();
			seque.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f));
			seque.AppendInterval(0.3f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0), 0.3f));
			seque.AppendInterval(0.3f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f));
			seque.AppendInterval(0.3f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0), 0.3f));
			seque.AppendInterval(0.3f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f));
			seque.AppendInterval(0.3f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0), 0.3f));
			seque.SetLoops(-1);
			seque.SetId(material);
		}
		else
		{
			DOTween.Kill(material, false);
			material.DOColor(new Color(1, 1, 1, 0), 0.3f).SetId(material);
		}
	}

	/// <summary>
	/// Same pattern as MaterialTipAnimation, but it peaks at alpha 0.5 with 0.8 s steps, so one
	/// loop is 6 × 0.8 + 5 × 0.8 = 8.8 s.
	/// </summary>
	protected void HandMaterialTipAnimation(Material material, bool isEnable)
	{
		if (isEnable)
		{
			DOTween.Kill(material, false);
			Sequence seque = DOTween.Sequence();
			seque.Append(material.DOColor(new Color(1, 1, 1, 0.5f), 0.8f));
			seque.AppendInterval(0.8f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0), 0.8f));
			seque.AppendInterval(0.8f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0.5f), 0.8f));
			seque.AppendInterval(0.8f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0), 0.8f));
			seque.AppendInterval(0.8f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0.5f), 0.8f));
			seque.AppendInterval(0.8f);
			seque.Append(material.DOColor(new Color(1, 1, 1, 0), 0.8f));
			seque.SetLoops(-1);
			seque.SetId(material);
		}
		else
		{
			DOTween.Kill(material, false);
			material.DOColor(new Color(1, 1, 1, 0), 0.3f).SetId(material);
		}
	}

	/// <summary>
	/// Converts the target's world position through the main camera to the screen and then into UI
	/// world space, once per call; later camera moves do not update it. Each loop waits 5 s and
	/// then makes three 2.5 s passes with a 0.3 s pause after each, 13.4 s in all, repeating until
	/// a call with false stops it.
	/// </summary>
	public void SetFingerTipEnable(bool isEnable, GameObject mTargetFingerPosObj)
	{
		if (isEnable)
		{
			mFingerTip.SetActive(false);
			Vector3 screenPos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
			Vector3 targetPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
			targetPos.z = mFingerOriginPos.z;
			mFingerTip.transform.localPosition = mFingerOriginPos;
			DOTween.Kill(mFingerTip, false);
			Sequence seque = DOTween.Sequence();
			seque.AppendInterval(5f);
			seque.AppendCallback(delegate {
				mFingerTip.SetActive(true);
			});
			seque.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
			seque.AppendCallback(delegate {
				mFingerTip.SetActive(false);
				mFingerTip.transform.localPosition = mFingerOriginPos;
			});
			seque.AppendInterval(0.3f);
			seque.AppendCallback(delegate {
				mFingerTip.SetActive(true);
			});
			seque.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
			seque.AppendCallback(delegate {
				mFingerTip.SetActive(false);
				mFingerTip.transform.localPosition = mFingerOriginPos;
			});
			seque.AppendInterval(0.3f);
			seque.AppendCallback(delegate {
				mFingerTip.SetActive(true);
			});
			seque.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
			seque.AppendCallback(delegate {
				mFingerTip.SetActive(false);
				mFingerTip.transform.localPosition = mFingerOriginPos;
			});
			seque.AppendInterval(0.3f);
			seque.SetLoops(-1);
			seque.SetId(mFingerTip);
		}
		else
		{
			mFingerTip.SetActive(false);
			DOTween.Kill(mFingerTip, false);
			mFingerTip.transform.localPosition = mFingerOriginPos;
		}
	}

	/// <summary>
	/// Switching to FingerCamer through SetCameraState only changes the state; the camera moves
	/// only when returning to the whole-hand view.
	/// </summary>
	protected void OnClickCameraState()
	{
		if (mCurSelectedCameraState == E_SelectedCameraState.FingerCamer)
		{
			SetCameraState(E_SelectedCameraState.HandCamera);
		}
		else
		{
			SetCameraState(E_SelectedCameraState.FingerCamer);
		}
	}

	protected E_SelectedCameraState GetCameraState()
	{
		return mCurSelectedCameraState;
	}

	/// <summary>
	/// Only HandCamera moves the camera and clears the selected finger; other states are recorded
	/// only.
	/// </summary>
	protected void SetCameraState(E_SelectedCameraState cameraState)
	{
		mCurSelectedCameraState = cameraState;
		if (cameraState == E_SelectedCameraState.HandCamera)
		{
			mCurCameraFingerAniType = E_CameraFingerAniType.None;

			CameraMove("HandCameraPos");
		}
	}

	/// <summary>
	/// A name not in cameraPosDic leaves the default Vector3.zero, so the camera would tween to the
	/// world origin. Each move takes 0.75 s.
	/// </summary>
	protected void CameraMove(string cameraPosName)
	{
		Vector3 cameraLocalPos = Vector3.zero;
		cameraPosDic.TryGetValue(cameraPosName, out cameraLocalPos);
		DOTween.Kill(mSceneCamera, false);
		mSceneCamera.transform.DOMove(cameraLocalPos, 0.75f);
	}

	/// <summary>
	/// During a transition the name matches if either the current or the next state has it.
	/// </summary>
	public bool IsPlaying(string name, int layerIndex = 0)
	{
		bool isPlaying = false;
		if (mAnimator != null)
		{
			if (mAnimator.IsInTransition(layerIndex))
			{
				AnimatorStateInfo nextAniInfo = mAnimator.GetNextAnimatorStateInfo(layerIndex);
				AnimatorStateInfo curAniInfo = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
				if (curAniInfo.IsName(name) || nextAniInfo.IsName(name))
				{
					isPlaying = true;
				}
			}
			else
			{
				AnimatorStateInfo aniStateInfo = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
				if (aniStateInfo.IsName(name))
				{
					isPlaying = true;
				}
			}
		}
		return isPlaying;
	}

	/// <summary>
	/// When "aniHand01" ends, the posed skinned hand is baked into a new Mesh and set on the
	/// MeshCollider, so raycasts hit the hand's current shape.
	/// </summary>
	protected void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsName("aniHand01"))
		{
			MeshCollider meshCollider = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "Hand").GetComponent<MeshCollider>();
			SkinnedMeshRenderer skinnedMeshRenderer = WJUtils.FindGameObjectByNameInAllChildren(Hand_Root, "Hand").GetComponent<SkinnedMeshRenderer>();

			var bakeMesh = new Mesh();
			skinnedMeshRenderer.BakeMesh(bakeMesh);

			meshCollider.sharedMesh = bakeMesh;
		}
	}

	/// <summary>
	/// Touching the hand while it is idle picks a random HandState for the animator; the +1 shifts
	/// a result of 0 to 1.
	/// </summary>
	protected void OnTouchHandBegin(NGUIEventDelegate eventDelegate)
	{
		if (IsPlaying("aniIdle", 0))
		{
			mAnimator.SetInteger("HandState", WJUtils.RandomInt(2) + 1);
		}
	}
}
