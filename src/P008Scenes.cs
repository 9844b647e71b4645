/*
 * Runs a photo-studio mini game in which the device gyroscope aims a camera pivot, a posed
 * character is kept in view, and the player takes four snapshots that fly into an album strip.
 * Init, called from SuperAwake, finds the scene objects and wires the scroll container, gesture,
 * drag and button events. Picking items records one choice per type in mPhotoDic and changes
 * poses, particle effects, frames or a second character. OnClickCamera leads to DoSnapshot and
 * then FlyPicture, which fills album slots in order via photoCount. After the fourth photo,
 * TakePhotoFinish switches to ShowPhotoState, where taps enlarge pictures and the next button
 * leads to GameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TORVILOR;

public class P008Scenes:PMiniGame
{
	public ScrollContainer m_scrollContainer;

	public GameObject mPhotoShowLayer;

	/// <summary>
	/// Incremented at the start of each FlyPicture; DoSnapshot checks it for 3 to lock the album
	/// before the fourth flight.
	/// </summary>
	private int flyNum;
	protected GameObject Art_Root;
	protected GameObject UI_Root;
	private Transform mMainTransform;
	private Transform mPivotTransform;
	protected GameObject mMagazineContainer;
	private UIButton mBtnDownload;
	private Transform mRoleRootTransform;
	/// <summary>
	/// Yaw base for the character root, recomputed only while the position lock is on and reapplied
	/// every frame in Update.
	/// </summary>
	private float mRoleRootLastDirAngle;
	private GameObject mQueeRoot;
	private GameObject mMaleRoleRoot;
	private P008Role mRole;
	private RandomIdleController randomIdleController;
	private GameObject mProductShow;
	/// <summary>
	/// Index of the next album slot to fill, 0 to 3; it is incremented when a flight ends, and
	/// reaching 4 ends shooting.
	/// </summary>
	private int photoCount;
	private UITexture temporaryTexture;
	protected GameObject mTemporatyBack;
	private bool isPurchased;
	protected int mClickMaleBtnCount;
	protected GameObject mStudioBoard;
	protected UIButton mNextButton;

	/// <summary>
	/// TakePhotoState while snapshots are being taken; ShowPhotoState after the fourth, when album
	/// pictures can be enlarged and downloaded.
	/// </summary>
	public enum m_P008State{
		TakePhotoState,
		ShowPhotoState
	}

	/// <summary>
	/// 右侧选择栏的弹出位置
	/// </summary>
	[Header("右侧选择栏的弹出位置")]
	public Vector3 mExitPointRight = Vector3.zero;

	/// <summary>
	/// 右侧选择栏的弹入位置
	/// </summary>
	[Header("右侧选择栏的弹入位置")]
	public Vector3 mEnterPointRight = Vector3.zero;

	/// <summary>
	/// Cleared by OnSelectItem and restored 0.3 seconds later by ChangeCanTouchItem, so rapid taps
	/// on list items are ignored.
	/// </summary>
	private bool canTouchItem = true;

	/// <summary>
	/// 左侧选择栏的弹出位置
	/// </summary>
	[Header("左侧选择栏的弹出位置")]
	public Vector3 mExitPointLeft = Vector3.zero;

	/// <summary>
	/// 左侧选择栏的弹入位置
	/// </summary>
	[Header("左侧选择栏的弹入位置")]
	public Vector3 mEnterPointLeft = Vector3.zero;

	/// <summary>
	/// 照片飞到成品栏的速度
	/// </summary>
	private float flyPictureSpeed = 500f;

	/// <summary>
	/// 照片飞到成品栏的放缩系数
	/// </summary>
	[Header("照片飞到成品栏的放缩系数")]
	public float photoScaleFactor = 0.208f;

	private bool isCanTakePhoto = true;

	public bool IsCanTakePhoto
	{
		get
		{
			return isCanTakePhoto;
		}
		set
		{
			isCanTakePhoto = value;
			// The camera button's collider follows this flag. DoSnapshot sets it false and
			// FlyPicture sets it true once the photo has landed, so only one shot is in progress
			// at a time.
			mCameraButton.GetComponent<BoxCollider>().enabled = isCanTakePhoto;
		}
	}

	/// <summary>
	/// 相机对准的目标位置偏移量
	/// </summary>
	private Vector3 mRoleRootPosInCamera = Vector3.zero;


	public List<AnimationClip> actionList=new List<AnimationClip>();


	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P008;
	}

	//记录照相机个数对应下方的储存图片的列表的排序
	private List<GameObject> albumList = new List<GameObject>();
	/// <summary>
	/// Male characters are instantiated on first selection and cached here by item key, so later
	/// selections reuse the same object.
	/// </summary>
	private Dictionary<string,GameObject> mMaleRoleDic= new Dictionary<string,GameObject>();

	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		Init ();
	}
	protected override void SuperStart ()
	{
		base.SuperStart ();
		// Builds the watermark overlay for the current frame choice, which is empty at start, so
		// the default prefab is used.
		P008SnapShotWatermark ();  

		//隔一段时间检查是否已经解锁，如果解锁，那么刷新
		InvokeRepeating ("CheckUnLocked", 0.1f, 0.1f);
	}
	protected override void OnExit ()
	{
		base.OnExit ();
		if (isPurchased) {
			//大家都购买了，可是主界面登陆后，还退出游戏，感觉遗憾和不开心
			WJUtils.UmengEvent ("gameBackPay",new string[]{QueryCurrentPage()});
		}
	}
	protected override void SuperDestroy ()
	{
		// Releases the web camera and gyro that Init attached, so they stop running after the
		// scene is destroyed.
		mCamDeviceController.HideWebCamera ();
		mGyroController.DetachGyro (); 
		Input.gyro.enabled = false;
		base.SuperDestroy ();

	}

	protected override void OnLoaded ()
	{
		base.OnLoaded ();
		Common.PlaySoundEffect("P008:001");
		Invoke("DelaySceneLock",1f);
		// Caches the spring bones of both characters for the drag handlers, which disable them
		// while a character is held.
		mQueeSpringArray = mQueeRoot.GetComponentsInChildren<SpringSkeleton>();
		mMaleRoleSpringArray = mMaleRoleRoot.GetComponentsInChildren<SpringSkeleton>();
	}


	/// <summary>
	/// True means the character follows the camera view; the lock button toggles it through
	/// SetLockPosState.
	/// </summary>
	private bool mIsLockPos = true;
	protected string mtexturePath = "Entities/Item/Texture/Spa/Clean";
	protected Texture2D[] pictures = new Texture2D[4];
	/// <summary>
	/// When true, Update limits downward pitch of the pivot to 10 degrees.
	/// </summary>
	protected bool isLockCamera = true;

	protected void Init()
	{
		// A purchase or a free unlock of this page counts as purchased; CheckUnLocked re-evaluates
		// it while the scene runs.
		isPurchased = Common.IsStudioPurchased() || GetFreePanel.IsUnlock("P008");


		// Screen size is read once here; DoSnapshot scales its crop rectangle from these values.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		Art_Root = GameObject.Find("Art");
		UI_Root = GameObject.Find ("UI Root");
		mSkyBox = WJUtils.FindGameObjectByName (Art_Root, "P008_Sky");
		mPivotTransform = WJUtils.FindGameObjectByName (Art_Root, "Pivot").transform;
		mMainTransform = WJUtils.FindGameObjectByName (mPivotTransform.gameObject, "Camera").transform;

		mBgParticleDic = new Dictionary<string, ParticleSystem> ();
		// Seeds one empty entry for each of the four item types, because OnItemQuery and Show read
		// with the indexer, which throws KeyNotFoundException for a key that is absent.
		mPhotoDic = new Dictionary<string, string> ();
		mPhotoDic ["Photo"] = string.Empty;
		mPhotoDic ["Effect"] = string.Empty;
		mPhotoDic ["StudioBoard"] = string.Empty;
		mPhotoDic ["MaleRole"] = string.Empty;

		m_scrollContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "StudioScrollContainer").GetComponent<ScrollContainer > ();
		m_scrollContainer.OnItemTouchBegin += OnTouchBeginItem;
		m_scrollContainer.OnItemClick += OnSelectItem;
		m_scrollContainer.OnQueryItem += OnItemQuery;
		m_scrollContainer.ResolveDifferentType += OnLoadDifferentType;

		m_scrollContainer.OnTypeScrollView += OnChangeTypeScrollView;
		m_scrollContainer.OnTypeChange += OnTypeChange; //tab页切换


		mItemBoxs = WJUtils.FindGameObjectByName (m_scrollContainer.gameObject, "ItemsBoxs");
		mLockBtn = WJUtils.FindGameObjectByName (m_scrollContainer.gameObject, "LockButton").GetComponent<UIButton>();
		mLockBtn.onClick.Add(new EventDelegate(() => {
			SetLockPosState(!GetLockPosState());
		}));

		mPhotoShowLayer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "PictureShow");
		// Album slots come from the children that contain a "Picture" object, in child order;
		// FlyPicture indexes this list by photoCount from 0 to 3.
		for (int i = 0; i < mPhotoShowLayer.transform.childCount; i++) {
			GameObject tempGob = WJUtils.FindGameObjectByName (mPhotoShowLayer.transform.GetChild (i).gameObject, "Picture");
			if (tempGob != null) {
				albumList.Add (tempGob);
			}
		}

		mBtnDownload = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "DownloadButton").GetComponent<UIButton>();
		mBtnDownload.onClick.Add(new EventDelegate(this,"OnClickDownloadBtn" ));

		mRoleRootTransform = WJUtils.FindGameObjectByName (Art_Root, "RoleRoot").transform;
		// The character's position in camera-local space is captured once, so Update can put it
		// back at the same spot in the view as the gyro turns the camera.
		mRoleRootPosInCamera = mMainTransform.worldToLocalMatrix.MultiplyPoint(mRoleRootTransform.position);
		mQueeRoot = WJUtils.FindGameObjectByName (mRoleRootTransform.gameObject, "QueeRoot");
		mMaleRoleRoot = WJUtils.FindGameObjectByName (mRoleRootTransform.gameObject, "MaleRoleRoot");

		mRole = WJUtils.FindGameObjectByName (mQueeRoot,"Quee").AddComponent<P008Role>();

		randomIdleController = this.gameObject.GetComponent<RandomIdleController>();
		randomIdleController.OnTrigger += RandomAnimation;
		randomIdleController.isEnable = true;
		mCameraIconGo = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "p008_photo_shotbutton");

		mCameraButton =WJUtils.FindComponent<UIButton>(mCameraIconGo, "board").GetComponent<UIButton>();
		mCameraButton.onClick.Add (new EventDelegate(this, "OnClickCamera"));

		mGyroController = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "GyroController").GetComponent<GyroController>();
		// The gyro is detached and then attached again after enabling the device gyroscope, and
		// ForceUpdate applies the first reading at once.
		mGyroController.DetachGyro(); 
		mCamDeviceController = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "CamPlane").GetComponent<CamDeviceController>();
		Input.gyro.enabled = true;
		mGyroController.AttachGyro();
		mGyroController.ForceUpdate();

		temporaryTexture = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "TemporaryTexture").GetComponent<UITexture>();
		mTemporatyBack = WJUtils.FindGameObjectByName (temporaryTexture.gameObject, "Textureback");
		mTemporatyBack.SetActive (false);

		mProductShow = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ProductionShow");
		mScrollFingerTip = WJUtils.FindGameObjectByName (m_scrollContainer.gameObject, "finger").GetComponent<FingerTip>();
		mPictureShowFingerTip = WJUtils.FindGameObjectByName (mPhotoShowLayer, "finger").GetComponent<FingerTip>();
		// customPicture tracks the picture currently shown enlarged; it starts as, and is reset
		// to, the temporary snapshot texture.
		customPicture = temporaryTexture.gameObject;

		/// 添加手势触控支持
		mGestureProcessor = new GestureProcessor();
		mGestureProcessor.onSingleTouchBegin += OnSingleTouchBegin;
		mGestureProcessor.onSingleMoving += OnSingleMoving;
		mGestureProcessor.onDoubleTouchBegin += OnDoubleTouchBegin;
		mGestureProcessor.onDoubleMoving += OnDoubleMoving;
		mGestureProcessor.onDoubleTouchEnd += OnDoubleTouchEnd;

		XMNGUIEventDelegate mCharactorTouchDel = mQueeRoot.GetComponent<XMNGUIEventDelegate>();
		mCharactorTouchDel.OnTouchBegin += DragObjectTouchBegin;
		mCharactorTouchDel.OnMoving += DragObjectMove;
		mCharactorTouchDel.OnTouchEnd += DragObjectTouchEnd;

		XMNGUIEventDelegate mCharactorTouchDel2 = mMaleRoleRoot.GetComponent<XMNGUIEventDelegate>();
		mCharactorTouchDel2.OnTouchBegin += DragObjectTouchBegin;
		mCharactorTouchDel2.OnMoving += DragObjectMove;
		mCharactorTouchDel2.OnTouchEnd += DragObjectTouchEnd;

		mShotPs = WJUtils.FindComponent <ParticleSystem> (UI_Root, "p008_Shot");

		mStudioBoard = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "StudioBoard"); 

		tickBUtton = WJUtils.FindComponent<UIButton> (m_scrollContainer.gameObject, "button_takeback");
		tickBUtton.onClick.Add (new EventDelegate (this, "OnTickButton"));

		mProductShowMask = WJUtils.FindGameObjectByName (mProductShow, "mask");
		// Tapping the dark mask sends the enlarged picture back at 500 units per second.
		mProductShowMask.GetComponent<NGUIEventDelegate> ().OnSingleClick += (aa) => {
			OnClickProductShowMask (500);
		};

		mNextButton = WJUtils.FindComponent<UIButton> (UI_Root, "NextButton");
		mNextButton.onClick.Add (new EventDelegate(this,"OnBtnNextClick"));
	}
		


	/// <summary>
	/// Polled every 0.1 seconds from SuperStart. On the first purchased result it logs, stops
	/// polling, and after one second opens the magazine container, which reports the chosen sky
	/// through ChangeSkyTexture.
	/// </summary>
	protected void CheckUnLocked(){
		isPurchased = Common.IsStudioPurchased() || GetFreePanel.IsUnlock("P008");
		if(isPurchased){
			WJUtils.UmengEvent("gameInPay",new string[]{QueryCurrentPage()});
			CancelInvoke("CheckUnLocked");
			Schedule.scheduleOnce(this.gameObject, (delayDt) => {
				MagazineContainer.ShowMagazineContainer(this, ChangeSkyTexture);
			}, 1f);
		}
	}

	protected override void OnNotityGetFree (string getFreeLockKey, int rewarded)
	{
		Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
		base.OnNotityGetFree (getFreeLockKey, rewarded);
		// Substring matching records a persisted flag for each male-role key found in the unlock
		// key; a key containing two of the names would set both flags.
		if(getFreeLockKey.Contains("MaleRole02")){
			PlayerPrefs.SetInt ("VIDEO_MaleRole02_GetFree", 1);
			PlayerPrefs.Save ();
		}
		if(getFreeLockKey.Contains("MaleRole03")){
			PlayerPrefs.SetInt ("VIDEO_MaleRole03_GetFree", 1);
			PlayerPrefs.Save ();
		}
		if(getFreeLockKey.Contains("MaleRole04")){
			PlayerPrefs.SetInt ("VIDEO_MaleRole04_GetFree", 1);
			PlayerPrefs.Save ();
		}

	}
	//点击下一关按钮
	protected void OnBtnNextClick(){
		Singleton<GameProgressData>.Instance.AddEnterP008SceneCount();
		mNextButton.gameObject.SetActive (false);
		/////播放弹窗对话框
		ConversationDialog dialog = null;
		int index = ScenenNum;
		Common.PlaySoundEffect ("Common:001");
		OnClickProductShowMask (600, delegate {
			PhotoShowLayerMoveOut();
			dialog =ConversationDialog.ShowDialog (this, (aa) => {
				GameOver();
			},index);
		});
	}

	protected void DelaySceneLock(){
		// The lock panel pops one second after loading, and only for players who have not
		// purchased.
		if (!isPurchased) {
			SceneLockPanel.Popup("P008", Store.StoreType.Studio);
		}else{
			WJUtils.UmengEvent("gameIn_pay",new string[]{QueryCurrentPage()});
		}
	}
		

	/// <summary>
	/// Tweens the pivot over one second toward the gyro rotation with downward pitch clamped to 10
	/// degrees, moving and turning the character root on every tween step; isCanStart becomes true
	/// when the tween finishes.
	/// </summary>
	protected void CameraTween()
	{
		
		Quaternion quaternion = mGyroController.transform.rotation;
		// Euler x lies in 0 to 360, and values between 10 and 180 are downward pitch. For example,
		// 35 becomes 10, while 350, a 10-degree upward tilt, is left unchanged.
		if (quaternion.eulerAngles.x > 10 && quaternion.eulerAngles.x < 180) {
			quaternion = quaternion.eulerAngles.x > 10 ? Quaternion.Euler (new Vector3 (10, quaternion.eulerAngles.y, quaternion.eulerAngles.z)) : Quaternion.Euler (quaternion.eulerAngles);
		}

		if(mIsLockPos){
			// In LandscapeLeft the camera rolls by 90 degrees and the camera plane keeps its
			// scale; in any other orientation it rolls by -90 and the plane is mirrored on x.
			if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
				mMainTransform.localEulerAngles = new Vector3 (0, 0, 90);
				mCamDeviceController.transform.parent.localScale = new Vector3 (1, 1, 1);
			} else {
				mMainTransform.localEulerAngles = new Vector3 (0, 0, -90);
				mCamDeviceController.transform.parent.localScale = new Vector3 (-1, 1, 1);
			}
		}

		mPivotTransform.DORotateQuaternion (quaternion, 1f).OnUpdate (delegate {
			mRoleRootTransform.position = mMainTransform.localToWorldMatrix.MultiplyPoint(mRoleRootPosInCamera);
			Vector3 diff = mRoleRootTransform.position - mMainTransform.position;
			diff.y = 0;
			// The horizontal direction from camera to character is compared with +X, and the
			// character is turned 90 degrees past that angle as seen by the camera.
			mRoleRootLastDirAngle = WJUtils.CalcIncludedAngle(diff.normalized, new Vector3(1,0,0));
			mRoleRootTransform.rotation =Quaternion.Euler(0,mRoleRootLastDirAngle+90,0);
		}).OnComplete (delegate {
			isCanStart = true;
		});
	}

	bool isCanStart = false;


	/// <summary>
	/// Each frame copies the gyro rotation onto the pivot and then applies the pitch clamp. With
	/// the lock on, the camera roll is set, the character is replaced at its camera-local offset,
	/// and its yaw is recomputed.
	/// </summary>
	private void Update() {
		mGestureProcessor.Update();
		mPivotTransform.rotation = mGyroController.transform.rotation;
		if (isLockCamera) {
			if (mPivotTransform.rotation.eulerAngles.x > 10 && mPivotTransform.rotation.eulerAngles.x < 180) {
				mPivotTransform.rotation = mPivotTransform.rotation.eulerAngles.x > 10 ? Quaternion.Euler (new Vector3 (10, mPivotTransform.rotation.eulerAngles.y, mPivotTransform.rotation.eulerAngles.z)) : Quaternion.Euler (mPivotTransform.rotation.eulerAngles);
				// This exact comparison matches only a gyro pointing straight down; then yaw and
				// roll are each turned by a further 90 degrees.
				if (mGyroController.transform.forward == new Vector3 (0, -1, 0)) {
					mPivotTransform.rotation = Quaternion.Euler (new Vector3 (mPivotTransform.rotation.eulerAngles.x, mPivotTransform.rotation.eulerAngles.y +90,mPivotTransform.rotation.eulerAngles.z + 90));
				}
			}
		}
		if(mIsLockPos){
			if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
				mMainTransform.localEulerAngles = new Vector3 (0, 0, 90);
				mCamDeviceController.transform.parent.localScale = new Vector3 (1, 1, 1);
			} else {
				mMainTransform.localEulerAngles = new Vector3 (0, 0, -90);
				mCamDeviceController.transform.parent.localScale = new Vector3 (-1, 1, 1);
			}
			mRoleRootTransform.position = mMainTransform.localToWorldMatrix.MultiplyPoint (mRoleRootPosInCamera);
			Vector3 diff0 = mRoleRootTransform.position - mMainTransform.position;
			diff0.y = 0;
			mRoleRootLastDirAngle = WJUtils.CalcIncludedAngle (diff0.normalized, new Vector3 (1, 0, 0));
		}
		// Runs even with the lock off, so the character keeps the last computed yaw and stays
		// where it was last placed.
		mRoleRootTransform.rotation =Quaternion.Euler(0,mRoleRootLastDirAngle+90,0);
	}
		

	private void LateUpdate()
	{

		// Lets the screenshot helper add its watermark after all Update calls in the frame.
		Screenshot.LateUpdateAppendWatermark();
	}
		
	protected void OnGUI(){
		float angle;
		Vector3 ax = Vector3.zero;
		mGyroController.transform.rotation.ToAngleAxis (out angle, out ax);



	}

	protected UIButton tickBUtton;
	protected bool IsInViewState = false;
	protected GameObject mProductShowMask;
	protected m_P008State mCurP008State = m_P008State.TakePhotoState;
	protected GameObject mItemBoxs;
	protected float screenHeight;
	protected float screenWidth;

	protected void OnTickButton()
	{
		// The toggle's collider stays off until the container's show or hide callback turns it
		// back on, so taps during the slide cannot start a second animation.
		tickBUtton.GetComponent<BoxCollider> ().enabled = false;
		if (IsInViewState) {
			ScrollMoveOut ();
		} else {
			ScrollMoveIn ();
		}
	}

	protected void ScrollMoveIn()
	{
		IsInViewState = true;
		m_scrollContainer.Show (delegate {
			tickBUtton.GetComponent<BoxCollider> ().enabled = true;
		});
	}

	protected void ScrollMoveOut()
	{
		IsInViewState = false;
		m_scrollContainer.Hide(delegate {
			tickBUtton.GetComponent<BoxCollider> ().enabled = true;
		});
	}

	#region GestureProcessor

	protected void OnSingleTouchBegin(Vector2 mousePosition)
	{
		Debug.Log("<color=yellow>OnSingleTouchBegin</color>");
		// Start point for the one-finger rotation that OnSingleMoving applies.
		mLastSingleTouchPos = mousePosition;
	}
		
	protected void OnSingleMoving(Vector2 mousePosition)
	{
		Debug.Log("<color=yellow>OnSingleMoving</color>");
		if (mLastSingleTouchObj != null) {
			// Each pixel moved left turns the touched character's first child 0.2 degrees about y;
			// for example, 50 pixels left adds 10 degrees. This happens only while
			// DragObjectTouchBegin has set a touched object.
			float factor = (mLastSingleTouchPos.x - mousePosition.x) * 0.2f;
			Transform mainTrans = mLastSingleTouchObj.transform.GetChild(0);
			mainTrans.localRotation = Quaternion.Euler (0,factor + mainTrans.localRotation.eulerAngles.y,0);
			mLastSingleTouchPos = mousePosition;
		}
	}
		
	protected void OnDoubleTouchBegin(Vector2 mousePosition, float simulateDis)
	{
		if (mLastSingleTouchObj != null) {
			mLastSimulateDis = simulateDis;
		}
	}
		
	protected void OnDoubleMoving(Vector2 mousePosition, float simulateDis)
	{
		if (mLastSingleTouchObj != null) {
			// The growth of the two-finger distance since the last event is multiplied by the
			// scale held at touch start and added, then each axis is clamped to 0.5 to 1.5. For
			// example, with a start scale of 1 and a distance growth of 0.2, scale 1.0 becomes
			// 1.2.
			float factor = simulateDis - mLastSimulateDis; 
	
			Vector3 scale = mLastSingleTouchObjScale * factor + mLastSingleTouchObj.transform.localScale;
			scale = Vector3.Min (scale, Vector3.one * 1.5f);
			scale = Vector3.Max (scale, Vector3.one * 0.5f);
			mLastSingleTouchObj.transform.localScale = scale;
			mLastSimulateDis = simulateDis;
		}
	}
		
	protected void OnDoubleTouchEnd(Vector2 mousePosition, float simulateDis)
	{
	}

	#endregion

	#region DragObject

	protected void DragObjectTouchBegin(XMNGUIEventDelegate sender)
	{
		Debug.Log ("<color=green>sender  ==========  </color>" + sender);
		// The touched character becomes the target of the rotate and pinch gestures, and its
		// spring bones stay off while it is held.
		mLastSingleTouchObj = sender.gameObject;
		mLastSingleTouchObjScale = mLastSingleTouchObj.transform.localScale;

		if (sender.gameObject == mQueeRoot) {
			for(int i=0;i< mQueeSpringArray.Length;i++){
				mQueeSpringArray [i].SetEnable (false);
			}
		} else if (sender.gameObject == mMaleRoleRoot) {
			for(int i=0;i< mMaleRoleSpringArray.Length;i++){
				mMaleRoleSpringArray [i].SetEnable (false);
			}

		}
	}
	protected void DragObjectMove(XMNGUIEventDelegate sender, Vector2 delta)
	{
		
	}
	protected void DragObjectTouchEnd(XMNGUIEventDelegate sender)
	{

		// Releasing clears the gesture target and turns the released character's spring bones back
		// on.
		mLastSingleTouchObj = null;
		mLastSingleTouchObjScale = Vector3.one;
		if (sender.gameObject == mQueeRoot) {
			for(int i=0;i< mQueeSpringArray.Length;i++){
				mQueeSpringArray [i].SetEnable (true);
			}
		} else if (sender.gameObject == mMaleRoleRoot){
			for(int i=0;i< mMaleRoleSpringArray.Length;i++){
				mMaleRoleSpringArray [i].SetEnable (true);
			}
		}

	}

	#endregion

	protected void ScrollLayerMoveIn()
	{
		IsInViewState = true; 
		// The list snaps to its off-screen point and slides in after 0.6 seconds. When it arrives,
		// the camera button appears, drops to y -247.5 and starts its ring particle.
		m_scrollContainer.transform.localPosition = mExitPointRight;
		m_scrollContainer.transform.DOLocalMove (mEnterPointRight, 0.3f).SetDelay(0.6f).SetEase(Ease.OutSine).OnStart (delegate {
			Common.PlaySoundEffect ("Common:14");
		}).OnComplete (delegate {
			mCameraIconGo.SetActive(true);
			mCameraIconGo.transform.DOLocalMoveY (-247.5f, 0.5f).OnComplete (delegate {
				ParticleSystem mRingPs = WJUtils.FindComponent <ParticleSystem> (mCameraIconGo, "P002_Right");
				mRingPs.Play ();
			});
			m_scrollContainer.MoveComplete ();
			mScrollFingerTip.EnableTip = true;
		});
	}

	protected void ScrollLayerMoveOut(ED_Void complete = null)
	{
		IsInViewState = false; 
		m_scrollContainer.transform.DOLocalMove (mExitPointRight, 0.3f).SetDelay(0.6f).SetEase(Ease.OutSine).OnStart (delegate {
			// The camera button rises to y -150 and hides while the list leaves. The ring particle
			// is stopped only when a completion callback was passed.
			mCameraIconGo.transform.DOLocalMoveY(-150,0.3f).SetEase(Ease.OutSine).OnComplete(delegate {
				mCameraIconGo.SetActive(false);
			});
		}).OnComplete (delegate {
			mScrollFingerTip.EnableTip = false;
			m_scrollContainer.MoveComplete ();
			if(complete != null){
				complete();
				ParticleSystem mRingPs = WJUtils.FindComponent <ParticleSystem> (mCameraIconGo, "P002_Right");
				mRingPs.Stop ();
			}
		});
	}

	protected bool isPhotoShowLayerInView = false;

	/// <summary>
	/// 照相机显示底部成品图片栏的动画移入
	/// </summary>
	protected void PhotoShowLayerMoveIn(){
		// Only the first call slides the album in; nothing here sets the flag back to false, so
		// later snapshots leave the album where it is.
		if(!isPhotoShowLayerInView){
			isPhotoShowLayerInView = true;
			mPhotoShowLayer.transform.localPosition = mExitPointLeft;
			mPhotoShowLayer.transform.DOLocalMove (mEnterPointLeft, 0.3f).SetEase(Ease.OutSine);
		}
	}

	/// <summary>
	/// 照相机显示底部成品图片栏的动画移出
	/// </summary>
	protected void PhotoShowLayerMoveOut(){
		mPhotoShowLayer.transform.DOLocalMove (mExitPointLeft, 0.3f).SetDelay(0.6f).SetEase(Ease.OutSine);
	}

	/// <summary>
	/// Re-shows the list and, if a frame was chosen before, turns that frame object back on.
	/// </summary>
	public void Show()
	{
		m_scrollContainer.gameObject.SetActive(true);
		ScrollLayerMoveIn ();

		DressupTemplate _template = DressupTemplate.Tem (mPhotoDic ["StudioBoard"]);
		if (mPhotoDic ["StudioBoard"] != string.Empty) {
			GameObject frame = WJUtils.FindGameObjectByName (mStudioBoard, _template.ResName);
			frame.SetActive(true);
		}
	}

	public void Hide(ED_Void complete = null)
	{
		// Stops the background effects with keys StudioEffect01 to StudioEffect04, if created, and
		// resets every album picture to its slot's origin before sliding the list out.
		for (int i = 1; i < 5; i++) {
			string _templeteKey = "StudioEffect0" + i;
			if(mBgParticleDic.ContainsKey(_templeteKey)){
				ParticleSystem effect = null;
				mBgParticleDic.TryGetValue (_templeteKey, out effect);
				effect.Stop ();
			}
		}

		for(int i = 0; i < mPhotoShowLayer.transform.childCount; i ++){
			GameObject picture = WJUtils.FindGameObjectByName (mPhotoShowLayer.transform.GetChild (i).gameObject, "Picture");
			if (picture != null) {
				picture.transform.localPosition = Vector3.zero;
				picture.transform.localScale = Vector3.one;
				picture.transform.localEulerAngles = Vector3.zero;
			} 
		}
		ScrollLayerMoveOut (complete);
	}

	protected UIButton mLockBtn;

	protected void OnTouchBeginItem(ScrollItem sender){
		mScrollFingerTip.EnableTip = false;
	}

	protected void OnSelectItem (ScrollItem sender)
	{
		string itemType = sender.Template.Type;
		string itemKey = sender.Template.key;

		if (canTouchItem) {
			// Normal or New selects the item and records its key for the item's type. Selected
			// clears it. Locked opens the costume store. GetFree plays a reward video. Every tap
			// that passes the guard starts the 0.3-second lockout, and CancelInvoke keeps only one
			// pending unlock.
			switch (sender.CurState) {
			case ScrollItem.State.Normal:
			case ScrollItem.State.New:
				m_scrollContainer.RefreshCurScrollList ();
				mPhotoDic [itemType] = itemKey;
				OnItemSelectedSolver (sender);
				break;
			case ScrollItem.State.Selected:
				sender.CurState = ScrollItem.State.Normal;
				mPhotoDic [itemType] = string.Empty;

				OnItemUnSelectedSolver (sender);
				break;
			case ScrollItem.State.Locked:
				Store.ShowMiniStore (Store.StoreType.Costumes);
				break;
			case ScrollItem.State.GetFree:
				sender.isLockState = true;
				WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey,true);

				break;
			case ScrollItem.State.LevelLimit:
				break;
			case ScrollItem.State.Costed:
				break;
			}
			canTouchItem = false;
			CancelInvoke ("ChangeCanTouchItem");
			Invoke("ChangeCanTouchItem",0.3f);

		}
	}


	protected void ChangeCanTouchItem(){
		canTouchItem = true;
	}

	protected void OnTouchEndItem (ScrollItem sender)
	{
	}

	protected string OnItemQuery(string itemTypeStr){
		// The container asks for the recorded key of a type, presumably to mark the chosen item;
		// an empty string means nothing is chosen.
		return mPhotoDic [itemTypeStr];
	}

	protected void OnTypeChange (string itemTypeStr)
	{
		mScrollFingerTip.EnableTip = false;
		mScrollFingerTip.EnableTip = true;
	}

	protected Dictionary<string, ParticleSystem> mBgParticleDic ;
	protected Dictionary<string, string> mPhotoDic ;

	/// <summary>
	/// 选择配饰物件
	/// </summary>
	/// <param name="sender">Sender.</param>
	protected void OnItemSelectedSolver(ScrollItem sender)
	{
		string itemType = sender.Template.Type;
		string itemKey = sender.Template.key;
		if (itemType == "Photo") {
			Common.PlaySoundEffect ("Common:003");
			// The item index selects the pose. If that pose is not already playing, the pose clip
			// number index+1 plays and then returns to clip 100. actionList needs an entry at that
			// index.
			if(!mRole.Ani.IsPlaying(actionList[sender.index].name,0)){
				mRole.Ani.PlayAnimation ("photo", 100);
				mRole.Ani.PlayAnimation ("photo", sender.index+1,(a)=>{
					mRole.Ani.PlayAnimation ("photo", 100);
				});
			}
			// A shown male character plays its own animation along with each pose.
			if (mPhotoDic["MaleRole"] != string.Empty) {
				Debug.Log ("mPhotoDic[‘MaleRole’]   ============= " + mPhotoDic["MaleRole"]);
				mMaleRoleDic [mPhotoDic["MaleRole"]].GetComponent<P008MaleRole> ().PlayAnimation ();
			}
		} else if (itemType == "Effect") {
			// All effects stop first, so only one background effect plays at a time.
			foreach (ParticleSystem ps in mBgParticleDic.Values) {
				ps.Stop ();
			}
			Common.PlaySoundEffect ("Common:012");
			if(!mBgParticleDic.ContainsKey (itemKey)){
				// The resource name takes the text after the first '0' in the key. For example, a
				// key "Fx03" splits into "Fx" and "3", giving "P008_Decorate_03". Created effects
				// are moved 750 units back on z and cached by key.
				string resNamePre = "P008_Decorate_0" + itemKey.Split ('0') [1]; 
				ParticleSystem ps = Common.ShowParticles ("Particles/P008/" + resNamePre, UI_Root, -1, false);
				ps.transform.localPosition = ps.transform.localPosition + new Vector3 (0, 0, -750);
				ps.Play ();
				mBgParticleDic.Add (itemKey, ps);
			} else {
				foreach(ParticleSystem temp in mBgParticleDic.Values){
					temp.Stop ();
				}
				ParticleSystem ps = mBgParticleDic [itemKey];
				ps.gameObject.SetActive (true);
				ps.Play ();
			}
		} else if (itemType == "StudioBoard") {
			Common.PlaySoundEffect ("Common:030");
			DressupTemplate _template = DressupTemplate.Tem (itemKey);
			// Every frame is hidden before the chosen one is shown, and the watermark is rebuilt
			// to match the new frame.
			for(int i = 0; i < mStudioBoard.transform.childCount; i++){
				mStudioBoard.transform.GetChild (i).gameObject.SetActive(false);
			}
			GameObject frame = WJUtils.FindGameObjectByName (mStudioBoard, _template.ResName);
			frame.SetActive(true);
			P008SnapShotWatermark ();  
		} else {
			Common.PlaySoundEffect ("Common:003");
			// On first use the character prefab is instantiated under the male root. It gets a
			// default animator controller if it has none, plus AnimatorEntity and P008MaleRole if
			// missing, and is then cached.
			if(!mMaleRoleDic.ContainsKey(itemKey)){
				MaleRoleTemplate _template = MaleRoleTemplate.Tem (itemKey);
				  //比如itemkey的角色没有被实例化过，那么创建后保存在Dictionary<string,GameObject> mMaleRoleDic 里面，然后进行显示
				GameObject maleRole = WJUtils.InstantiatePrefab (_template.PrefabPathName,mMaleRoleRoot);
				Animator motor = maleRole.GetComponent<Animator>();
				if(motor.runtimeAnimatorController == null){
					motor.runtimeAnimatorController = Resources.Load ("Entities/Character/Animation/p001/lrtterMan") as RuntimeAnimatorController;
				}
				if(motor.GetComponent<AnimatorEntity>() == null){
					motor.gameObject.AddComponent<AnimatorEntity>();
				}
				AnimatorEntity ani = motor.gameObject.GetComponent<AnimatorEntity>();
				if(maleRole.GetComponent<P008MaleRole>() == null){
					maleRole.AddComponent<P008MaleRole>();
				}
				mMaleRoleDic.Add(itemKey,maleRole);
	
				// All characters under the root are hidden, so only the selected one stays
				// visible.
				if (mMaleRoleRoot.transform.childCount > 0) {
					for (int i = 0; i < mMaleRoleRoot.transform.childCount; i++) {
						mMaleRoleRoot.transform.GetChild(i).gameObject.SetActive (false);
					}
					
				}
				mMaleRoleDic [itemKey].SetActive (true);
				// A character that is idle switches to the Beloved_m01 clip when it appears.
				if(ani.IsPlaying("Idle",0)){
					ani.PlayAnimation("Beloved_m01",0.1f,1,1,true);
				}
					
				ParticleSystem mRingPs = WJUtils.FindComponent <ParticleSystem> (mMaleRoleDic[itemKey], "MaleRoleParticle");  
				// The pick particle is created once per character and named so that later lookups
				// find it; Stop then Play restarts it.
				if (mRingPs == null) {
					mRingPs = Common.ShowParticles ("Particles/P009/P009_Pick", mMaleRoleDic[itemKey],-1,false);
					mRingPs.gameObject.name = "MaleRoleParticle";
				}
				var psmr = mRingPs.main;
				psmr.loop = false;
				mRingPs.Stop();
				mRingPs.Play ();
			} else {

				// Cached branch: same hiding, animator setup, clip switch and particle restart,
				// without instantiating anything.
				if (mMaleRoleRoot.transform.childCount > 0) {
					for (int i = 0; i < mMaleRoleRoot.transform.childCount; i++) {
						mMaleRoleRoot.transform.GetChild (i).gameObject.SetActive (false);
					}
				}
				Animator motor = mMaleRoleDic[itemKey].GetComponent<Animator>();
				if(motor.runtimeAnimatorController == null){
					motor.runtimeAnimatorController = Resources.Load ("Entities/Character/Animation/p001/lrtterMan") as RuntimeAnimatorController;
				}
				if(motor.GetComponent<AnimatorEntity>() == null){
					motor.gameObject.AddComponent<AnimatorEntity>();
				}
				AnimatorEntity ani = motor.gameObject.GetComponent<AnimatorEntity>();
				mMaleRoleDic [itemKey].SetActive (true);
				if(ani.IsPlaying("Idle",0)){
					ani.PlayAnimation("Beloved_m01",0.1f,1,1,true);
				}
				ParticleSystem mRingPs = WJUtils.FindComponent <ParticleSystem> (mMaleRoleDic[itemKey], "MaleRoleParticle");  
				if (mRingPs == null) {
					mRingPs = Common.ShowParticles ("Particles/P009/P009_Pick", mMaleRoleDic [itemKey], -1, false);
					mRingPs.gameObject.name = "MaleRoleParticle";
				}
				mRingPs.Stop ();
				mRingPs.Play ();
			}
		}
	}

	/// <summary>
	/// 取消配饰物件
	/// </summary>
	/// <param name="sender">Sender.</param>
	protected void OnItemUnSelectedSolver(ScrollItem sender)
	{
		string itemType = sender.Template.Type;
		string itemKey = sender.Template.key;
		// Deselecting undoes the matching select branch: the pose goes back to clip 100, the
		// effect stops and hides, the frame hides with a rebuilt watermark, or the character
		// hides.
		if (itemType == "Photo") {
			mRole.Ani.PlayAnimation ("photo", 100);
		} else if (itemType == "Effect") {
			if (mBgParticleDic.ContainsKey (itemKey)) {
				ParticleSystem ps = mBgParticleDic [itemKey];
				ps.Stop ();
				ps.gameObject.SetActive (false);
			}
		} else if (itemType == "StudioBoard") {//在selected状态下重新选中相框，则不显示相框
			DressupTemplate _template = DressupTemplate.Tem (itemKey);
			GameObject frame = WJUtils.FindGameObjectByName (mStudioBoard, _template.ResName);
			frame.SetActive(false);
			P008SnapShotWatermark (); 
		} else {
			MaleRoleTemplate _template = MaleRoleTemplate.Tem (itemKey);
			mMaleRoleDic [itemKey].SetActive (false);
		}
	}

	protected void OnLoadDifferentType(ScrollItem sender)
	{
		string itemType = sender.Template.Type;
		// Photo-list icons are set back to half size whenever the item resets its scale; one icon
		// is also shifted 12.5 units left.
		if (itemType == "Photo") {  //把照片那一栏的图标缩小并进行长宽比调整
			GameObject iconGo = WJUtils.FindGameObjectByName (sender.gameObject, "Icon");
			sender.OnResetScale += (a) => {
				iconGo.transform.localScale = Vector3.one * 0.5f;
			};
			if (sender.Template.Icon == "cheer04") {
				iconGo.transform.localPosition = new Vector3 (-12.5f, 0, 0);
			}
		}
	}

	protected void OnChangeTypeScrollView (ScrollCheckBox checkBox)
	{
		GameObject checkPage = checkBox.TargetPage;
		// Only a page that has a SpringPanel is sprung to the fixed position (-218, 224) with
		// strength 3.
		if (checkPage.GetComponent<SpringPanel> () != null) {
			SpringPanel.Begin (checkPage, new Vector3 (-218, 224, 0),3);
			checkPage.GetComponent<SpringPanel> ().enabled = true;
		}
	}

	#region P008

	private void RandomAnimation(){
		if(mRole.Ani.IsPlaying("Idle",0)){
		}
	}

	/// <summary>
	/// Sends the enlarged picture back to its local origin at unit scale while it spins. Duration
	/// is distance over speed; for example, 300 units at 600 gives 0.5 seconds. Touch is off during
	/// the move. At the end the callback runs, the mask hides, customPicture reverts to the
	/// temporary texture, and the camera button shows only in TakePhotoState.
	/// </summary>
	protected void OnClickProductShowMask(float speed, ED_Void callback = null){

		mBtnDownload.gameObject.SetActive (false);

		DOTween.Kill (customPicture.transform,false);
		Common.PlaySoundEffect("");
		float targetTime = Vector3.Distance (customPicture.transform.localPosition, Vector3.zero) / speed;
		Sequence _mSequence = DOTween.Sequence ();
		_mSequence.Append (customPicture.transform.DOLocalMove (Vector3.zero, targetTime));
		// Scale and spin are inserted at time 0, so they run in parallel with the move.
		_mSequence.Insert (0, DOTween.To (() => {
			return customPicture.transform.localScale;
		},
			(sc) => {
				customPicture.transform.localScale = sc;
			}, Vector3.one, targetTime).SetEase (Ease.Linear));
		_mSequence.Insert (0, DOTween.To (() => {
			return customPicture.transform.localEulerAngles;
		},
			(angle) => {
				customPicture.transform.localEulerAngles = angle;
			}, new Vector3 (0f, 0f, 360f) - customPicture.transform.localEulerAngles - new Vector3 (0, 0, -1080),
			targetTime));
		_mSequence.OnStart (() => {
			SetSceneTouchEnable(false);
		});
		_mSequence.OnComplete (() => {
			if (callback != null) {
				callback ();
			}
			mProductShowMask.SetActive(false);
			SetSceneTouchEnable(true);
			customPicture = temporaryTexture.gameObject;
			if (mCurP008State == m_P008State.TakePhotoState) {
				mCameraIconGo.SetActive(true);
			} else if (mCurP008State == m_P008State.ShowPhotoState) {
				
				mCameraIconGo.SetActive(false);
			}
			DOTween.Kill (customPicture.transform,false);
		});

	}


	public void OnClickPictures(NGUIEventDelegate sender)
	{
		mPictureShowFingerTip.EnableTip = false;
		if (!mProductShowMask.activeSelf) {
			mProductShowMask.SetActive(true);
		}
		// Tapping the picture that is already enlarged does nothing. Otherwise the previously
		// enlarged picture snaps back to its origin, while the temporary texture keeps its
		// position in case it was that picture.
		if(sender.gameObject != customPicture){
			mCameraIconGo.gameObject.SetActive(false);
			mBtnDownload.gameObject.SetActive(false);
			Vector3 pos=temporaryTexture.transform.localPosition;
			customPicture.transform.localPosition = Vector3.zero;
			customPicture.transform.localEulerAngles = Vector3.zero;
			customPicture.transform.localScale = Vector3.one;
			temporaryTexture.transform.localPosition=pos;
			temporaryTexture.mainTexture = null;
		FlyEffect (temporaryTexture.transform, sender.transform,sender.transform.parent.gameObject, 600);
		}

	}

	protected void FlyEffect(Transform target,Transform self,GameObject selfParent, float speed)
	{	
		Common.PlaySoundEffect ("Common:025");
			Common.PlaySoundEffect("Common:013");
		ParticleSystem effect = WJUtils.FindComponent<ParticleSystem>(self.gameObject,"p008_Fly");
		effect.Play();
		Debug.Log ("target.transform.localPosition ======== " + target.transform.localPosition);
		// The target's world position is expressed in the flying picture's parent space, so the
		// local move ends on the target.
		Vector3 targetPoint=selfParent.transform.InverseTransformPoint(target.transform.position);
		Debug.Log("targetPoint ======== " + targetPoint);
		float targetTime = Vector3.Distance (self.localPosition, targetPoint) / speed;
		DOTween.Kill (self, false);
		Sequence _mSequence = DOTween.Sequence ();
		_mSequence.Append (self.DOLocalMove (targetPoint, targetTime));
		_mSequence.Insert (0, DOTween.To (() => {
			return self.localScale;
		},
			(sc) => {
				self.localScale = sc;
			}, Vector3.one / photoScaleFactor, targetTime).SetEase (Ease.Linear));
		_mSequence.Insert (0, DOTween.To (() => {
			return self.localEulerAngles;
		},
			(angle) => {
			self.localEulerAngles = angle;
		},new Vector3(0, 0, -1080) + (new Vector3(0f, 0f, 360f) - selfParent.transform.localEulerAngles), targetTime));
		_mSequence.OnStart (() => {
			SetSceneTouchEnable(false);
		});
		_mSequence.OnComplete (() => {
			effect.Stop();
			int index = int.Parse(selfParent.name.Split('_')[1]) - 1;
			// The landed picture becomes both the download source and the enlarged picture; the
			// download button appears only in ShowPhotoState.
			curClickPhoto = self.gameObject;
			if (mCurP008State == m_P008State.ShowPhotoState) {
				mBtnDownload.gameObject.SetActive (true);
			}
			DOTween.Kill (self, false);
			customPicture = self.gameObject;
			SetSceneTouchEnable(true);
		});
	}

	#endregion
	protected override void OnClickNextBtn ()
	{
		base.OnClickNextBtn ();
	}
	protected void OnClickDownloadBtn()
	{
		Common.PlaySoundEffect("Common:003");
		// The tapped photo's texture is placed in the screenshot helper's slot, then saved and
		// passed to the share call.
		Screenshot.s_lastCSTexture = (Texture2D)curClickPhoto.GetComponent<UITexture> ().mainTexture;
		WJUtils.SharePhoto (Screenshot.SaveLastScreenshot (), string.Empty, "YOUR_APP_ID");
	}


	public void OnClickSwitchCamera()
	{
		mCamDeviceController.SwitchWebCamera();
	}

	public void OnClickLock()
	{

	}

	protected GameObject mCameraIconGo;
	protected UIButton mCameraButton;
	protected GameObject customPicture;
	protected GyroController mGyroController;
	protected CamDeviceController mCamDeviceController;
	protected ParticleSystem mShotPs;
	public void OnClickCamera()
	{
		// The shutter particle plays and the snapshot runs 0.5 seconds later; CancelInvoke keeps
		// taps from queuing two snapshots, and touch stays off until FlyPicture ends.
		if (IsCanTakePhoto) {
			mShotPs.gameObject.SetActive (true);
			mShotPs.Play ();
			CancelInvoke("DoSnapshot");
			Invoke("DoSnapshot",0.5f);
			SetSceneTouchEnable(false);
		}
	}

	#region Snapshot

	protected override void OnNotifySnapshotBefore()
	{
		base.OnNotifySnapshotBefore ();
		// The list, album, camera button, back button and ads are hidden so they do not appear in
		// the capture, and the watermark texture is drawn at depth -10.
		m_scrollContainer.gameObject.SetActive (false);
		mPhotoShowLayer.SetActive (false);
		mCameraIconGo.SetActive(false);
		WJUtils.FindGameObjectByName (mGameMenu, "Goback").SetActive (false);
		HideAds ();
		GameObject mTopRight = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "SnapshotWaterMark");
		UITexture  aa= WJUtils.FindComponent<UITexture> (mTopRight,"Texture");
		aa.depth=-10;
	}

	protected override void OnNotifySnapshotAfter()
	{
		base.OnNotifySnapshotClose ();
		// Restores the hidden UI, and the watermark texture returns to depth 998.
		m_scrollContainer.gameObject.SetActive (true);
		mPhotoShowLayer.SetActive (true);
		mCameraIconGo.SetActive(true);
		WJUtils.FindGameObjectByName (mGameMenu, "Goback").SetActive (true);
		ShowAds ();
		GameObject mTopRight = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "SnapshotWaterMark");
		UITexture  aa= WJUtils.FindComponent<UITexture> (mTopRight,"Texture");
		aa.depth=998;
	}


	protected override void DoSnapshot()
	{
		
		PhotoShowLayerMoveIn ();
		OnNotifySnapshotBefore();
		Common.PlaySoundEffect("Common:009");
		mSnapshotWaterMark = WJUtils.FindGameObjectByName (UI_Root, "SnapshotWaterMark");
		captureTex = Screenshot.CaptureScreen (Camera.main);
		WJUtils.FindGameObjectByNameInAllChildren (mSnapshotWaterMark, "waterTex").GetComponent<UITexture> ().mainTexture = null;
		Screenshot.AppendWatermarkTemplate (mSnapshotWaterMark,(tex2d)=>{
			float heightThanDesignWith = screenHeight / 768;
			// The crop scales with screen height against a design height of 768. For example, on
			// 2048x1536 the factor is 2, so the crop starts at x 204 and y 200 with size 1360 by
			// 1320.
			captureTex = Screenshot.ClipCaptureScreenTexture((int)(screenWidth * 0.5f - 410*heightThanDesignWith),(int)(100*heightThanDesignWith),(int)(680*heightThanDesignWith),(int)(660*heightThanDesignWith));
			OnNotifySnapshotAfter();
			WJUtils.UmengEvent("useCamera",new string[]{});
			temporaryTexture.color = new Color(1f,1f,1f,1f);
			temporaryTexture.mainTexture =captureTex;
			Schedule.scheduleOnce(this.gameObject,(delayDt)=>{
				mTemporatyBack.SetActive(true);
			},0.1f);
			// Saving runs one frame later through a coroutine; FlyPicture, invoked one second
			// later, puts curTexture into the album slot.
			StartCoroutine (SaveAndReadTexture2D ());

				
		},0.1f,-10);//延迟出现时间,和层级谁是保证不跑到背景图下面
		IsCanTakePhoto = false;
		mShotPs.gameObject.SetActive(false);
		mShotPs.Stop ();
		// flyNum is 3 after three photos have landed, so on the fourth shot the album pictures
		// stop taking taps; TakePhotoFinish turns them back on.
		if (flyNum == 3) {
			for (int i = 0; i < mPhotoShowLayer.transform.childCount; i++) {
				GameObject picture = WJUtils.FindGameObjectByName (mPhotoShowLayer.transform.GetChild (i).gameObject, "Picture");
				if (picture != null) {
					picture.GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		Invoke ("FlyPicture",1.0f);
	}
	protected Texture2D curTexture;
	protected IEnumerator SaveAndReadTexture2D(){
		// Waits one frame, then writes the capture as "photo" followed by the slot index and reads
		// it back. photoCount still names the slot being filled, giving photo0 to photo3.
		yield return null;
		GameUtils.SaveTextureToPersistent (captureTex, "photo" + photoCount);
		curTexture = GameUtils.GetTextureFrom ("photo" + photoCount);
	}
	protected void P008SnapShotWatermark()
	{
		if(mSnapshotWaterMark != null){
			// The previous watermark object is destroyed, so only one exists at a time.
			Destroy(mSnapshotWaterMark);
		}
		string boardKey = mPhotoDic["StudioBoard"];
		if (boardKey != string.Empty) {
			// The prefab number comes from the text after the first '0' in the frame key; for
			// example, "Board02" gives 2 and the path ending SnapshotWaterMark02. With no frame
			// chosen, SnapshotWaterMark00 is used. The overlay stays hidden until a snapshot.
			int num = int.Parse(boardKey.Split('0')[1]);
			string path = "UI/Prefabs/P008/SnapshotWaterMark0"+num;
			mSnapshotWaterMark = NGUITools.AddChild (GameObject.Find ("UI Root"), Resources.Load (path) as GameObject);
		} else {
			string path0 = "UI/Prefabs/P008/SnapshotWaterMark00";
			mSnapshotWaterMark = NGUITools.AddChild (GameObject.Find ("UI Root"), Resources.Load (path0) as GameObject);
		}
		mSnapshotWaterMark.name = "SnapshotWaterMark";
		mSnapshotWaterMark.SetActive(false);

	}

	#endregion

	protected void FlyPicture()
	{
		flyNum++;
		// albumList needs at least photoCount + 1 entries; photoCount ranges from 0 to 3.
		GameObject target =albumList[photoCount] ;
		Transform centerTans = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "Screen_Center").transform;
		Vector3 productShowPosition = centerTans.InverseTransformPoint (target.transform.position);
		Common.PlaySoundEffect("Common:013");
		// Flight time is distance over 500 units per second, and the photo shrinks to
		// photoScaleFactor as it flies.
		float targetTime = Vector3.Distance (temporaryTexture.transform.localPosition, productShowPosition) / flyPictureSpeed;
		Vector3 originPos = temporaryTexture.transform.localPosition;
		Vector3 originScale = temporaryTexture.transform.localScale;
		DOTween.Kill (temporaryTexture, false);
		Tween mTween = DOTween.To (() => {
			return temporaryTexture.transform.localEulerAngles;
		},
			(ro) => {
				temporaryTexture.transform.localEulerAngles = ro;
			}, new Vector3(0, 0, 1080), targetTime);
		
		Sequence _mSequence = DOTween.Sequence ();
		_mSequence.Append (temporaryTexture.transform.DOLocalMove (productShowPosition, targetTime).SetEase (Ease.OutQuint));
		_mSequence.Insert (0, DOTween.To (() => {
			return temporaryTexture.transform.localScale;
		},
			(sc) => {
				temporaryTexture.transform.localScale = sc;
			}, Vector3.one * photoScaleFactor, targetTime).SetEase (Ease.Linear));
		// After landing, the temporary texture goes back to its start pose, empty and transparent,
		// and the slot shows the saved texture with its backing.
		_mSequence.AppendCallback (() => {
			temporaryTexture.transform.localPosition = originPos;
			temporaryTexture.transform.localScale = originScale;
			temporaryTexture.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
			target.GetComponent<UITexture>().mainTexture = curTexture;
			temporaryTexture.mainTexture = null;
			temporaryTexture.color = new Color(1f,1f,1f,0);
			mTemporatyBack.SetActive (false);
			WJUtils.FindGameObjectByNameInAllChildren (target, "back").SetActive (true);

			curTexture = null;
			if (!Common.IsPlaySoundEffect ("Common:015")) {
				Common.PlaySoundEffect ("Common:015");
			}
			DOTween.Kill (temporaryTexture.transform, false);
			// Any older tap handler on the slot is removed before a new one is added, so
			// OnClickPictures is hooked once per landing.
			if (target.GetComponent<NGUIEventDelegate>() != null) {
				Destroy (target.GetComponent<NGUIEventDelegate>());
			}

			SetSceneTouchEnable(true);
			target.AddComponent<NGUIEventDelegate> ().OnTouchEnd += OnClickPictures;
			IsCanTakePhoto = true;

			photoCount ++;
			// The fourth landing makes photoCount 4, which disables the camera and ends shooting.
			if (photoCount > 3) {
				
				SetSceneTouchEnable(false);
				mCameraButton.GetComponent<BoxCollider>().enabled = false;
				TakePhotoFinish();
			}

		});
	}
	/// <summary>
	/// 照片拍摄完成过程 e）=》d）
	/// </summary>
	protected void TakePhotoFinish()
	{
		// Runs after the list has slid out. The mask is shown, every slot gets a tap handler if it
		// has none, and slots 1 to 3 pulse to 1.05 scale for 10 yoyo loops, tagged by transform.
		Debug.Log("TakePhotoFinish");
		mPictureShowFingerTip.EnableTip = true;
		Hide (delegate {
			UISprite mask = mProductShowMask.GetComponent<UISprite>();
			GameObject mShelf = WJUtils.FindGameObjectByName (mProductShow, "shelf");

			mask.gameObject.SetActive(true);
			for(int i=0; i < albumList.Count; i++){
				Transform tempTransform = albumList[i].transform;
				if (tempTransform.gameObject.GetComponent<NGUIEventDelegate> () == null) {
					NGUIEventDelegate nGUIEventDelegate = tempTransform.gameObject.AddComponent<NGUIEventDelegate> ();
					nGUIEventDelegate.OnTouchEnd += OnClickPictures;
				}
			}
			for (int i = 1; i < albumList.Count; i++) {
				Transform trans = albumList [i].transform;

				Sequence _mSequence = DOTween.Sequence ();
				_mSequence.Append (DOTween.To (() => {
					return trans.localScale;
				},
					(sc) => {
						trans.localScale = sc;
					}, trans.localScale * 1.05f, 0.6f));
				_mSequence.SetLoops (10, LoopType.Yoyo);
				_mSequence.SetId (trans);
			}




			if(!mNextButton.gameObject.activeSelf){
				mNextButton.gameObject.SetActive (true);
				SetNextBtnFinger (true);
			}
			for(int i = 0; i < mPhotoShowLayer.transform.childCount; i ++){
				GameObject picture = WJUtils.FindGameObjectByName (mPhotoShowLayer.transform.GetChild (i).gameObject, "Picture");
				if (picture != null) {
					picture.GetComponent<BoxCollider>().enabled = true;

				}
			}
			temporaryTexture.mainTexture = null;
			// The state change makes FlyEffect show the download button, and it makes a returned
			// picture leave the camera button hidden.
			mCurP008State = m_P008State.ShowPhotoState;
			m_scrollContainer.gameObject.SetActive (false);
			foreach (Transform childGo in mStudioBoard.transform) {
				childGo.gameObject.SetActive (false);
			}
			// Slot 0 flies to the center, which makes it the enlarged picture; that is why the
			// pulse loop starts at index 1.
			FlyEffect (temporaryTexture.transform, albumList [0].transform,albumList[0].transform.parent.gameObject,600);
		});
	}

	protected void GameOver()
	{
		WJUtils.UmengEvent ("gameFinishPay",new string[]{"P008"});

		// One reward heart is always given; sky 1, 2 or 3 adds its own score and 20, 30 or 50
		// fans, and any other index adds none.
		Singleton<GameProgressData>.Instance.ChangeRewardHeart (1);
		if (mCurSkyIndex == 1) {
			Singleton<GameProgressData>.Instance.AddEnterP008_001Score ();
			Singleton<GameProgressData>.Instance.SaveFans (20);
		} else if (mCurSkyIndex == 2) {
			Singleton<GameProgressData>.Instance.AddEnterP008_002Score ();
			Singleton<GameProgressData>.Instance.SaveFans (30);
		} else if (mCurSkyIndex == 3) {
			Singleton<GameProgressData>.Instance.AddEnterP008_003Score ();
			Singleton<GameProgressData>.Instance.SaveFans (50);
		}
	}



	protected void ChangeSkyTexture(int SkyIndex){
		// Index 0 is treated as sky 1, which also sets mCurSkyIndex for the reward in GameOver.
		if (SkyIndex == 0) {
			SkyIndex = 1;
		}
		string skyTexturePath = "Entities/Decoration/Texture/sky" + SkyIndex;
		mCurSkyIndex = SkyIndex;
		MeshRenderer skyBoxRenderer = mSkyBox.GetComponent<MeshRenderer >();
		// Renderer.material returns this renderer's own material instance, so the texture change
		// affects only the sky object.
		Material newMat = skyBoxRenderer.material;
		newMat.SetTexture ("_MainTex", Resources.Load<Texture> (skyTexturePath));
	}

	protected GameObject mSnapshotWaterMark;
	protected int mCurSkyIndex;

	/// <summary>
	/// 获取设定的是跟随镜头移动还是以前方为朝向
	/// </summary>
	/// <returns>true为跟随镜头移动，false为以角色的面朝方向为朝向，其他角度角色不动</returns>
	protected bool GetLockPosState()
	{
		return mIsLockPos;
	}

	protected TORVILOR.SpringSkeleton[] mQueeSpringArray;
	protected TORVILOR.SpringSkeleton[] mMaleRoleSpringArray;
	protected void SetLockPosState(bool isLock)
	{
		// Re-collects the spring bones of both characters and disables them all, then stores the
		// mode and swaps the lock button sprite.
		mQueeSpringArray = mQueeRoot.GetComponentsInChildren<TORVILOR.SpringSkeleton>();
		mMaleRoleSpringArray = mMaleRoleRoot.GetComponentsInChildren<TORVILOR.SpringSkeleton>();
		for(int i=0;i< mMaleRoleSpringArray.Length;i++){
			mMaleRoleSpringArray [i].SetEnable (false);
		}
		for(int i=0;i< mQueeSpringArray.Length;i++){
			mQueeSpringArray [i].SetEnable (false);
		}
		mIsLockPos = isLock;
		mLockBtn.normalSprite = mIsLockPos ? "emoji01" : "emoji02";
	}
	protected GameObject mSkyBox;

	#region 手指触控支持
	protected FingerTip mScrollFingerTip;
	protected FingerTip mPictureShowFingerTip;
	protected GestureProcessor mGestureProcessor;
	#endregion

	/// <summary>
	/// The character currently touched, set by DragObjectTouchBegin and cleared on release; the
	/// gesture handlers act only while it is set.
	/// </summary>
	protected GameObject mLastSingleTouchObj;
	protected Vector3 mLastSingleTouchObjScale;
	protected Vector2 mLastSingleTouchPos;
	protected float mLastSimulateDis;
	protected GameObject curClickPhoto;
}
