/*
 * Runs the letter-decorating mini game in four stages that share one paper canvas. Brush strokes
 * are painted into a HairCanvas, and the result is saved as the persistent "paper" texture.
 * Stickers are then placed on the UI, converted to world sprites, and captured again into "paper".
 * The captured texture is applied to the letter, a butterfly is attached, and the letter is
 * sprayed with perfume. Each next button tears down its own stage and shows the next, and the last
 * stage ends in a timed talk dialog before leaving the scene. Fields such as lastPos, curColorKey,
 * textureNum and perfumeNum carry the painting, sticker and spray state between the event
 * callbacks.
 */
using UnityEngine;
using DG.Tweening;

public class P009Scenes : PMiniGame
{


	/// <summary> art root root </summary>///
	protected GameObject Art_Root;
	protected GameObject UI_Root;
	protected BrushToolManger mBrushToolManger;
	protected ScrollLayer p009ScrollLayer;
	/// <summary>
	/// Key of the color picked in the color layer; null means strokes use the current brush's own
	/// color from originalColor.
	/// </summary>
	protected string curColorKey;
	protected HairCanvas paperCanvas;
	protected UIButton nextButton_01;
	protected UIButton nextButton_02;
	protected UIButton nextButton_03;
	protected TextureScrollContainer textureScrollContainer;
	protected ScrollCheckBox CurCheckBox;
	protected Camera mCanvasCamera;
	protected Transform textureContainer;
	protected Lovelrtter mLovelrtter;
	[HideInInspector]
	public ButterFlyScrollLayer butterflyScrollLayer;
	protected GameObject butterflyRoot;
	protected GameObject curButterfly;
	protected TrayContainer mTrayContainer;
	/// <summary>
	/// Counts spray move events in which the tray's collision point hits the letter; above 150 the
	/// spray step counts as finished.
	/// </summary>
	protected int perfumeNum;
	/// <summary>
	/// Painting from the brush plane only happens in Brush; the brush stage's next button switches
	/// to Other so later touches stop painting.
	/// </summary>
	protected P009State curState = P009State.None;
	/// <summary> 因为PC上UIDragObject拖拽效率严重低下 所以直接用NGUIEventDelegate回调实现功能 </summary>
	protected NGUIEventDelegate brushPlane;
	/// <summary> 控制纹理在画布上的 </summary>	///
	protected UITextureContainer uiTextureContainer;
	/// <summary>
	/// Chooses which render texture SavePaperPaint reads: false for the canvas's own texture in the
	/// brush stage, true for the canvas camera's target once stickers are in use.
	/// </summary>
	protected bool isTexture = false;
	protected TextureItem curTextureItem;
	protected bool isScendClose = false;
	protected bool isFirstClose = false;
	protected UIScrollBar bar;
	protected GameObject corridor;
	protected GameObject mCamera;
	protected GameObject perfumeHead01;
	protected GameObject perfumeHead02;
	protected GameObject perfumeHead02Point;
	protected GameObject upPoint;
	protected ParticleSystem washPart;
	/// <summary>
	/// Number of stickers currently on the paper; new ones are refused at 100 and a sticker thrown
	/// off the paper lowers it again.
	/// </summary>
	protected int textureNum = 0;
	/// <summary>
	/// Highest sprite depth handed out so far; each new or touched sticker gets the next value so
	/// it draws on top.
	/// </summary>
	protected int textureDepth;
	/// <summary>
	/// Paired by index with boxArr: OnCliCkBox opens typeArr[i] when boxArr[i] is clicked and
	/// closes the other, so both arrays need two assigned entries.
	/// </summary>
	public P009TextureTypeBoxInfo [] typeArr = new P009TextureTypeBoxInfo[2];
	public ScrollCheckBox [] boxArr = new ScrollCheckBox[2];

	protected string butterPath = "Entities/Item/Prefab/";
	/// <summary>
	/// Blocks a second arrow press while the 0.8 second scroll tween is still running.
	/// </summary>
	protected bool canClick = true;
	protected Vector3 headPos = Vector3.zero;
	/// <summary>
	/// Rest position of the closed spray head, used to detect that it is idle and to put it back
	/// after a spray.
	/// </summary>
	protected Vector3 localheadPos = Vector3.zero;
	protected KeepSideWidget chooseManTitle;
	/// <summary>
	/// Stroke size passed to DrawPoint as a square Vector2, set per brush style in OnSelectedItem.
	/// </summary>
	protected float brushSize = 1.0f;
	/// <summary>
	/// Last painted point of the current stroke; Vector3.zero marks "no stroke yet", so the first
	/// point of a stroke is drawn without interpolation.
	/// </summary>
	protected Vector3 lastPos = Vector3.zero;
	protected ScrollItem curBrush;
	/// <summary>
	/// Hue in degrees for brushes with no fixed color; it advances by one per move event and wraps
	/// from 359 back to 0.
	/// </summary>
	protected int randomColor;
	/// <summary>
	/// Spacing between interpolated stamps in world units. With 0.0001, a move of 0.00035 gives
	/// (int)3.5 = 3 extra stamps at 0.0001, 0.0002 and 0.0003 along the move, then the end point
	/// itself.
	/// </summary>
	protected float _paintLerpSize = 0.0001f;
	/// <summary>
	/// Set when a dragged sticker is dropped on the paper; the next click callback from the sticker
	/// list is then swallowed once and only clears this flag.
	/// </summary>
	private bool isAdd = false;
	/// <summary>
	/// Lets a dragged butterfly be applied only once per drag; OnButterflyBack re-arms it.
	/// </summary>
	private bool canPut = true;

	/// <summary>
	/// Checked together with the page number before ads are shown again after a snapshot closes.
	/// </summary>
	public static bool isHaveAds  = true;

	/// <summary>
	/// Stage of input handling; only Brush lets brush-plane moves paint.
	/// </summary>
	public enum P009State
	{
		None = 0,
		Brush = 1,
		Other = 2,
	}

	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P009;
	}

	/// <summary>
	/// Init must run first because InitDialog and InitTalk use UI_Root, chooseManTitle and dialog,
	/// which Init looks up.
	/// </summary>
	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		AutoInitRightTopButton ();
		Init ();
		InitDialog ();
		InitTalk ();
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();
	}

	protected override void OnLoaded ()
	{
		base.OnLoaded ();
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}

	/// <summary>
	/// With a letter already saved, the letter dialog opens; otherwise the ChooseMan panel is shown
	/// and its title slides in over 0.6 seconds.
	/// </summary>
	public void InitDialog ()
	{
		if (Singleton<GameDataPerson>.Instance.HaveLovelrtter()) {
			LovelrtterDialog.ShowDialog (this);
		} else {
			WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "ChooseMan").SetActive (true);
			chooseManTitle.MoveIn (0.6f, Ease.OutSine, null, 0.0f);
		}
	}


	protected SpeakWindow dialog;
	protected CustomAnimator roleAni;
	protected string curSoundKey;
	#region publicFunction
	/// <summary>
	/// Finds all scene objects by name under "Art" and "UI Root" and wires the callbacks of each
	/// stage's list, the tray, the brush plane and the sticker container. A missing object name
	/// makes the following member access fail, so these names must match the scene.
	/// </summary>
	protected void Init ()
	{
		Art_Root = GameObject.Find ("Art");
		UI_Root = GameObject.Find ("UI Root");
		chooseManTitle = WJUtils.FindComponent<KeepSideWidget> (UI_Root, "Title");
		dialog = WJUtils.FindComponent<SpeakWindow> (UI_Root, "SpeakWindow");
		//init dialog
		dialog.gameObject.SetActive (true);
		mCamera = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "Camera");
		corridor = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "corridor");
		paperCanvas = WJUtils.FindComponent<HairCanvas> (Art_Root, "paper");
		paperCanvas.SetDefaultCanvasMaterial ();
		paperCanvas.enabled = true;
		mCanvasCamera = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "CanvasCamera").GetComponent<Camera> ();
		textureContainer = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "container").transform;
		mBrushToolManger = gameObject.GetComponent<BrushToolManger> ();
		// Brush list events drive painting: dragging a brush over the paper paints through
		// OnMovingItem, and OnMovingEnd ends the stroke.
		mBrushToolManger.OnItemTouchBegin += OnTouchBeginItem;
		mBrushToolManger.OnItemTouchEnd += OnTouchEndItem;
		mBrushToolManger.OnItemClick += OnSelectedItem;
		mBrushToolManger.OnItemDragOut += OnDragOutItem;
		mBrushToolManger.OnItemDraMove += OnMovingItem;
		mBrushToolManger.OnItemMoveEnd += OnMovingEnd;
		mBrushToolManger.OnItemBack += OnReturnBackItem;
		mBrushToolManger.OnQueryItem += QueryBrushListKeyByType;


		p009ScrollLayer = WJUtils.FindComponent<ScrollLayer> (UI_Root, "P009ScrollLayer");
		p009ScrollLayer.OnItemTouchBegin += OnTouchColorBegin;
		p009ScrollLayer.OnItemTouchEnd += OnTouchColorEnd;
		p009ScrollLayer.OnItemClick += OnSelectedColor;

		textureScrollContainer = WJUtils.FindComponent<TextureScrollContainer> (UI_Root, "textureScrollContainer");
		textureScrollContainer.OnItemTouchBegin += OnTouchTextureBegin;
		textureScrollContainer.OnItemClick += OnClickTexture;
		textureScrollContainer.OnItemDragOut += OnDragOutTexture;
		textureScrollContainer.OnItemDraMove += OnMovingTexture;
		textureScrollContainer.OnItemMoveEnd += OnDragTextureEnd;
		textureScrollContainer.OnItemBack += OnItemReturnBack;
		textureScrollContainer.OnQueryItem += QueryTextureKeyByType;
		textureScrollContainer.ResolveDifferentType += OnLoadDifferentType;
		textureScrollContainer.ClickType += OnCliCkBox;

		butterflyScrollLayer = WJUtils.FindComponent<ButterFlyScrollLayer> (UI_Root, "butterflyScrollLayer");
		butterflyScrollLayer.OnItemTouchBegin += OnButterflyTouchBegin;
		butterflyScrollLayer.OnItemTouchEnd += OnButterflyTouchEnd;
		butterflyScrollLayer.OnItemClick += OnButterflyClick;
		butterflyScrollLayer.OnItemDragOut += OnButterDragOut;
		butterflyScrollLayer.OnItemDraMove += OnButterflyMoving;
		butterflyScrollLayer.OnItemMoveEnd += OnButterflyMoved;
		butterflyScrollLayer.OnItemBack += OnButterflyBack;
		butterflyScrollLayer.OnQueryItem += QueryBrushListKeyByType;


		nextButton_01 = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "NextSceneBtn_01").GetComponent<UIButton> ();
		nextButton_02 = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "NextSceneBtn_02").GetComponent<UIButton> ();
		nextButton_03 = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "NextSceneBtn_03").GetComponent<UIButton> ();
		nextButton_01.onClick.Add (new EventDelegate (this, "OnClickNextButtonBrush"));
		nextButton_02.onClick.Add (new EventDelegate (this, "OnClickNextButtonTexture"));
		nextButton_03.onClick.Add (new EventDelegate (this, "OnClickNextButtonButterfly"));


		mLovelrtter = WJUtils.FindComponent<Lovelrtter> (Art_Root, "Lovelrtter");
		// Butterflies are parented under Root_05 in the fifth entry of the letter's lrtterList, so
		// that list needs at least five entries.
		butterflyRoot = WJUtils.FindGameObjectByNameInAllChildren (mLovelrtter.lrtterList [4], "Root_05");
		mTrayContainer = WJUtils.FindComponent<TrayContainer> (UI_Root, "TrayContainer");
		mTrayContainer.OnTouchBegin += OnTrayContainerTouchBegin;
		mTrayContainer.OnTouchEnd += OnTrayContainerTouchEnd;
		mTrayContainer.OnMoving += OnTrayContainerMoving;
		mTrayContainer.OnGoBack += OnTrayContainerGoBack;
		mTrayContainer.isPlaySound = false;
		perfumeHead01 = WJUtils.FindGameObjectByNameInAllChildren (mTrayContainer.gameObject, "washing_head");
		// Both the world and local rest positions are recorded before any tween moves the head.
		headPos = perfumeHead01.transform.position;
		localheadPos = perfumeHead01.transform.localPosition;
		perfumeHead02 = WJUtils.FindGameObjectByNameInAllChildren (mTrayContainer.gameObject, "washing_head_open");
		perfumeHead02Point = WJUtils.FindGameObjectByNameInAllChildren (mTrayContainer.gameObject, "point");
		upPoint = WJUtils.FindGameObjectByNameInAllChildren (mTrayContainer.gameObject, "upPoint");
		washPart = WJUtils.FindComponent<ParticleSystem> (mTrayContainer.gameObject, "P009_Perfume");
		brushPlane = WJUtils.FindComponent<NGUIEventDelegate> (UI_Root, "brushPlane");
		brushPlane.OnMoving += OnMovingBrushPlane;
		brushPlane.OnTouchEnd += OnTouchEndBrushPlane;
		uiTextureContainer = WJUtils.FindComponent<UITextureContainer> (UI_Root, "textureContainer");
		uiTextureContainer.OnItemTouchBegin += OnTexTouchBegin;
		uiTextureContainer.OnItemMoveEnd += OnTexMoveEnd;
		uiTextureContainer.OnItemTouchEnd += OnTexTouchEnd;
		uiTextureContainer.OnItemDoubleBegin += OnTexDoubleBegin;
		uiTextureContainer.OnItemDoubleMoving += OnTexDoubleMoving;
		uiTextureContainer.OnItemDoubleEnd += OnTexDoubleEnd;
		// Fades the color layer out in 0.01 seconds so it starts hidden until P009ScrollLayerShow
		// fades it in.
		P009ScrollLayerHide ();

		bar = WJUtils.FindComponent<UIScrollBar> (UI_Root, "Scroll Bar");
	}


	/// <summary>
	/// Slides the title out, fades the color layer to full alpha over 0.5 seconds and shows the
	/// brush tools.
	/// </summary>
	public void P009ScrollLayerShow ()
	{
		chooseManTitle.MoveOut (0.6f, Ease.InSine, null, 0.0f);
		UIPanel panel = p009ScrollLayer.GetComponent<UIPanel> ();
		DOTween.To (() => {
			return panel.alpha;
		}, (al) => {
			panel.alpha = al;
			
		}, 1, 0.5f);
		HideAds();
		mBrushToolManger.Show ();
		// MoveComplete is delayed by one second, after the 0.5 second fade has ended.
		Schedule.scheduleOnce (gameObject, (a) => {
			p009ScrollLayer.MoveComplete ();

		}, 1);
	}

	/// <summary>
	/// Tweens the color panel's alpha to 0 over time seconds and runs callBack, if given, once the
	/// fade completes.
	/// </summary>
	public void P009ScrollLayerHide (float time = 0.01f, ED_Void callBack = null)
	{
		UIPanel panel = p009ScrollLayer.GetComponent<UIPanel> ();
		DOTween.To (() => {
			return panel.alpha;
		}, (al) => {
			panel.alpha = al;
			
		}, 0, time).OnComplete (() => {

			if (callBack != null) {
				callBack ();
			}

		});
	}

	/// <summary>
	/// Switches from the character choice to the drawing view: hides ChooseMan and the corridor,
	/// enables the art camera and activates the color layer.
	/// </summary>
	public void ChangeScene ()
	{
		WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "ChooseMan").SetActive (false);
		corridor.SetActive (false);
		mCamera.SetActive (true);
		p009ScrollLayer.gameObject.SetActive (true);
		Common.PlaySoundEffect ("P009:006");
	}

	#endregion
	#region click button

	/// <summary>
	/// Ends the brush stage and starts the sticker stage. Input is shut off first (state Other,
	/// brush plane disabled), the brush containers slide apart, and the rest waits for the color
	/// layer fade.
	/// </summary>
	protected void OnClickNextButtonBrush ()
	{
		Common.PlaySoundEffect ("Common:001");
		nextButton_01.gameObject.SetActive (false);
		Singleton<GameProgressData>.Instance.SetDress ("1001", "Brush", "00");
		textureScrollContainer.gameObject.SetActive (true);
		// Leaving Brush makes OnMovingBrushPlane ignore further touches.
		curState = P009State.Other;
		brushPlane.gameObject.SetActive (false);
		// MoveLayer with isUp 0 and isLeft 1 moves this container 600 left; the second call with
		// isLeft -1 moves the other 500 right, then destroys the brush manager.
		GameObject tempObj = mBrushToolManger.mBrushContainer001;
		MoveLayer (tempObj, 0, 1, null, 600);
		tempObj = mBrushToolManger.mBrushContainer002;
		MoveLayer (tempObj, 0, -1, () => {
			mBrushToolManger.OnDestroy ();
		}, 500);
		// Everything below runs only after the 0.5 second fade, so the color layer is destroyed
		// only once it is invisible.
		P009ScrollLayerHide (0.5f, () => {
			ShowAds();
			Destroy (p009ScrollLayer.gameObject);
			Common.PlaySoundEffect ("Common:14");
			textureScrollContainer.isPlaySound = true;
			textureScrollContainer.MoveComplete ();
			textureScrollContainer.Show (() => {
				
				Schedule.scheduleOnce (gameObject, (a) => {
					textureScrollContainer.InitDressType ();
				}, 1);

			});
			paperCanvas.transform.DOLocalMoveX (-0.24f, 0.8f).SetEase (Ease.OutBack);
			// Saved while isTexture is still false, so the capture comes from the canvas's own
			// render texture, which holds the brush strokes.
			SavePaperPaint ();
			// From here on the canvas camera renders into the canvas texture, and later captures
			// read it through mCanvasCamera.targetTexture.
			mCanvasCamera.targetTexture = paperCanvas.mRenderTexture;

			Texture2D base_tex = null;
			base_tex = GameUtils.GetTextureFrom ("paper");
			GameObject Stage = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "base");
			Stage.GetComponent<Renderer> ().material.mainTexture = base_tex;
			isTexture = true;
		});
	}

	/// <summary>
	/// Ends the sticker stage. Each UI sticker is rebuilt as a world sprite under textureContainer
	/// so the canvas camera can render it, then the paper is captured and moved onto the letter.
	/// </summary>
	protected void OnClickNextButtonTexture ()
	{
		nextButton_02.gameObject.SetActive (false);
		Common.PlaySoundEffect ("Common:001");

		butterflyScrollLayer.gameObject.SetActive (true);
		textureScrollContainer.Hide (null);
		Singleton<GameProgressData>.Instance.SetDress ("1001", "Gem", "00");
		Singleton<GameProgressData>.Instance.SetDress ("1001", "Sticker", "00");

		// Each child of the sticker container is expected to carry a TextureItem and a UISprite.
		foreach (Transform child in uiTextureContainer.transform) {
			TextureItem item = child.GetComponent<TextureItem> ();
			Vector2 hitpos = new Vector2 (item.hitPos.x, item.hitPos.y);
			Vector3 pos;
			pos = new Vector3 ();
			// Converts the sticker's hit position to local coordinates centered on the canvas
			// camera. With orthographicSize 5, a hitPos of (7, 3) becomes (2, -2).
			pos.x = hitpos.x - mCanvasCamera.orthographicSize;
			pos.y = hitpos.y - mCanvasCamera.orthographicSize;
			pos.z = 0;
			GameObject temp = WJUtils.InstantiatePrefab ("UI/P009/p009Texture", textureContainer.gameObject);
			temp.transform.localPosition = pos;

			string spriteName = child.GetComponent<UISprite> ().spriteName;
			// A sprite name ending in 'a' is cut at its first 'a', so "P009_01a" loads "P009_01"
			// from Entities/Item/Texture.
			spriteName = (spriteName.EndsWith ("a")) ? spriteName.Split (new char[1]{ 'a' })[0] : spriteName;
			temp.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Entities/Item/Texture/" + spriteName);
			// Sprites whose name starts with P009 get a fixed 352.56 degree tilt; every sprite is
			// scaled by the UI sticker's x scale.
			if (spriteName.StartsWith ("P009")) {
				temp.transform.localEulerAngles = new Vector3 (0, 0, 352.56f);
			}
			temp.transform.localScale *= item.transform.localScale.x;

		}

		// Deferred by 0.01 seconds so the capture runs on a later frame than the sprite creation
		// above. With isTexture now true, SavePaperPaint reads the canvas camera's target.
		Schedule.scheduleOnce (gameObject, (a) => {
			uiTextureContainer.gameObject.SetActive (false);

			SavePaperPaint ();
			Texture2D base_tex;
			base_tex = GameUtils.GetTextureFrom ("paper");
			mLovelrtter.gameObject.SetActive (true);
			mLovelrtter.SetTexture (base_tex);
			mLovelrtter.lrtterList [0].SetActive (true);
			paperCanvas.gameObject.SetActive (false);
			mLovelrtter.transform.DOLocalMove (new Vector3 (-0.03f, 0.03f, -8.1f), 0.5f);
			mLovelrtter.transform.DOLocalRotate (new Vector3 (270, 0, 0), 0.5f);
			//销毁纹理 添加到信纸上
			Destroy (textureContainer.gameObject);
			Destroy (uiTextureContainer.gameObject);

		}, 0.01f);
		// After the letter's 0.5 second move and rotate tweens, the letter's collider is enabled
		// and the line tip is shown.
		Schedule.scheduleOnce (gameObject, (a) => {
			isFirstClose = true;
			mLovelrtter.GetComponent<BoxCollider> ().enabled = true; 
			LineTip.ShowLine();
		}, 1.0f);
	}

	/// <summary>
	/// Ends the butterfly stage: the butterfly list slides 300 to the right, then is hidden, and
	/// the perfume tray slides in.
	/// </summary>
	protected void OnClickNextButtonButterfly ()
	{
		Common.PlaySoundEffect ("Common:001");
		nextButton_03.gameObject.SetActive (false);
		Singleton<GameProgressData>.Instance.SetDress ("1001", "Butterfly", "00");
		butterflyScrollLayer.transform.DOLocalMoveX (300, 0.8f).SetEase (Ease.InBack).OnComplete (() => {
			butterflyScrollLayer.gameObject.SetActive (false);
			mTrayContainer.MoveIn (() => {
			}, 0.5f);
			Schedule.scheduleOnce (gameObject, (a) => {
				Common.PlaySoundEffect ("Common:013");
			}, 0.3f);
		});
	}

	#endregion

	#region color function

	protected void OnTouchColorBegin (ScrollItem sender)
	{
		
	}

	protected void OnTouchColorEnd (ScrollItem sender)
	{
		
	}

	/// <summary>
	/// Picking an available color stores its key for later strokes and tints the bubble particle
	/// material. Locked items open the store, and GetFree items play a reward video.
	/// </summary>
	protected void OnSelectedColor (ScrollItem sender)
	{
		switch (sender.CurState) {
		case ScrollItem.State.Normal:
		case ScrollItem.State.Selected:
		case ScrollItem.State.New:
			Common.PlaySoundEffect ("Common:003");
			p009ScrollLayer.RefreshCurScrollList ();
		
			// Re-picking the current color only refreshes the list and plays the sound.
			if (sender.Template.key != curColorKey) {
				curColorKey = sender.Template.key;
			
				Common.ShowParticles ("Particles/P009/P009_Color", sender.mIcon.gameObject, 5, false);
				// The tint is written on the material asset loaded from Resources, so every
				// particle using that material takes the color.
				Material bubble = Resources.Load<Material> ("Particles/Texture_Evlania/Bubble_03_d");

				bubble.SetColor ("_TintColor", DressupTemplate.Tem (sender.key).ResName.StringToColor ());
				// The color at index 5 overrides the template tint with a fixed color string.
				if (sender.index == 5) {
					bubble.SetColor ("_TintColor", "133_82_0".StringToColor ());
				}

			}
			break;
		case ScrollItem.State.LevelLimit:
			break;
		case ScrollItem.State.Locked:
			Store.ShowMiniStore (Store.StoreType.Costumes);		
			break;
		case ScrollItem.State.GetFree:
			sender.isLockState = true;
			WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey);
			break;
		case ScrollItem.State.Costed:
			break;
		default:
			break;
		}
	}

	#endregion

	#region brush function

	/// <summary>
	/// Starting to drag brush004 resets the cycling hue to 0. Switching to a brush other than the
	/// last selected one clears the chosen color, so the new brush starts with its own color.
	/// </summary>
	protected void OnTouchBeginItem (ScrollItem sender)
	{
		curState = P009State.Brush;

		if (sender.key == "brush004") {
			randomColor = 0;
		}
		if (curBrush != sender) {
			curColorKey = null;
		}

	}

	protected void OnTouchEndItem (ScrollItem sender)
	{
	}

	/// <summary>
	/// Selects a brush. The last character of its key sets the stroke size and stamp texture, and
	/// brush004 also hides and disables the color layer. Example: "brush004" gives style 4, so
	/// brushSize 2.0; styles 1 to 3 give 4.0, 5 and 6 give 0.8, 7 gives 0.5.
	/// </summary>
	protected void OnSelectedItem (ScrollItem sender)
	{
		switch (sender.CurState) {
		case ScrollItem.State.Normal:
		case ScrollItem.State.Selected:
		case ScrollItem.State.New:
		
			Common.PlaySoundEffect ("P007:001");
			Singleton<GameProgressData>.Instance.SetDress ("1001", sender.Template.Type + "", sender.Template.key);
			mBrushToolManger.RefreshCurScrollList ();

		
			// int.Parse throws a FormatException if the key's last character is not a digit. A
			// style above 7 matches no branch and keeps the previous brushSize.
			int style = int.Parse (sender.key.Substring (sender.key.Length - 1, 1));

			if(style<=3)
			{
				brushSize = 4.0f;
			}else if(style==4)
			{
				brushSize = 2.0f;
			}else if(style==5)
			{
				brushSize = 0.8f;
			}else if(style==6)
			{
				brushSize = 0.8f;
			}
			else if(style==7)
			{
				brushSize = 0.5f;
			}
			// Only style 6 stamps with the "brush 5" texture; every other style uses "Brush 1".
			if (style == 6) {
				paperCanvas.PaintBrush = Resources.Load<Texture> ("Effect/Texture/brush 5");
			} else {
				paperCanvas.PaintBrush = Resources.Load<Texture> ("Effect/Texture/Brush 1");
			}
		
			curBrush = sender;
		
			// brush004 fades the color layer to 0 and disables it, because that brush ignores
			// color choices. Any other brush fades the layer back in.
			if (curBrush.key == "brush004") {
				p009ScrollLayer.Enabled = false;
				DOTween.To (() => {
					return p009ScrollLayer.GetComponent<UIPanel> ().alpha;
				}, (al) => {
					p009ScrollLayer.GetComponent<UIPanel> ().alpha = al;
					
				}, 0, 0.3f);	
			} else {
				p009ScrollLayer.Enabled = true;
				DOTween.To (() => {
					return p009ScrollLayer.GetComponent<UIPanel> ().alpha;
				}, (al) => {
					p009ScrollLayer.GetComponent<UIPanel> ().alpha = al;
					
				}, 1, 0.3f);	
			}
			break;
		case ScrollItem.State.Locked:
			Store.ShowMiniStore (Store.StoreType.Costumes);		
			break;
		case ScrollItem.State.GetFree:
			sender.isLockState = true;
			WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey);
			break;
		case ScrollItem.State.Costed:
			
			break;
		case ScrollItem.State.LevelLimit:
			
			break;

		
		}

	}

	/// <summary>
	/// Dragging a brush out of the list counts as selecting it, and its list highlight is then
	/// hidden while it is away.
	/// </summary>
	protected void OnDragOutItem (ScrollItem sender)
	{
		OnSelectedItem (sender);
		WJUtils.FindGameObjectByName (sender.gameObject, "Selected").SetActive (false);
	}

	/// <summary>
	/// Paints while a brush icon is dragged over the paper. The icon's Collision child is projected
	/// from the UI camera to screen space, then into the main camera's world at the near clip
	/// plane, and stamped along the move from lastPos.
	/// </summary>
	protected void OnMovingItem (ScrollItem sender, Vector3 collisionPos)
	{
		//刷子动
		Vector3 movePos = Vector3.zero;
		
		// The incoming collisionPos is replaced by the Collision child's position.
		collisionPos = WJUtils.FindGameObjectByName (sender.mIcon.gameObject, "Collision").transform.position;
		movePos = UICamera.mainCamera.WorldToScreenPoint (collisionPos);
		movePos.z = Camera.main.nearClipPlane;
		movePos = Camera.main.ScreenToWorldPoint (movePos);

		// brush004 always drops any chosen color, so it paints with its originalColor entry or the
		// cycling hue.
		if (sender.key == "brush004") {
			if (curColorKey != null) {
				curColorKey = null;
			}
		}

		Color color;
		color = new Color ();
		// Color order: the chosen color template first; otherwise the brush's originalColor entry;
		// an empty entry gives Hue2RGB(randomColor), which steps one degree per call.
		if (curColorKey != null) {
			color = DressupTemplate.Tem (curColorKey).ResName.StringToColor ();
		} else {
			var colorTemp = mBrushToolManger.originalColor [sender.key];
			if (colorTemp == string.Empty) {
				color = WJUtils.Hue2RGB (randomColor, 1.0f);
				randomColor++;
				if (randomColor == 360) {
					randomColor = 0;
				}
			} else {
				color = colorTemp.StringToColor ();
			}
		}

		// Gaps wider than one stamp spacing are filled so fast drags leave a continuous line; the
		// lastPos check skips this on a stroke's first point.
		var distance = Vector3.Distance (movePos, lastPos);
		if (distance > _paintLerpSize && lastPos != Vector3.zero) {
			
			var times = (int)(distance / _paintLerpSize);
			var step = (movePos - lastPos).normalized;
			for (int i = 0; i < times; i++) {
				Vector3 pos = lastPos + step * (i + 1) * _paintLerpSize;
				paperCanvas.DrawPoint (pos, color, Vector2.one * brushSize);
			}
		}

		// The brush particle material is tinted on the shared asset, so the trail particles take
		// the stroke color.
		Material bubble = Resources.Load<Material> ("Particles/Texture_Evlania/brush");
		bubble.SetColor ("_TintColor", color);

		ParticleSystem prabticle = WJUtils.FindComponent<ParticleSystem> (sender.mIcon.gameObject, "P009_brush");
		if (!prabticle.isPlaying) {
			prabticle.Play ();
		}
		// When DrawPoint reports that it painted, the next button appears and the style's stroke
		// sound starts unless already playing: styles up to 3 use P009:005, style 4 uses P009:004,
		// and others use P009:002.
		if (paperCanvas.DrawPoint (movePos, color, Vector2.one * brushSize)) {
			nextButton_01.gameObject.SetActive (true);

			string playStr = string.Empty;
			int style = int.Parse (sender.key.Substring (sender.key.Length - 1, 1));

			if (style <= 3) {
				playStr = "P009:005";
			} else if (style == 4) {
				playStr = "P009:004";
			} else {
				playStr = "P009:002";
			}

			if (!Common.IsPlaySoundEffect (playStr)) {
				Common.PlaySoundEffect (playStr);
			}
		}
		// Stored after drawing so the next move interpolates from this point.
		lastPos = movePos;
	}

	/// <summary>
	/// Ends a drag stroke: stops the brush particles and all three stroke sounds, and clears
	/// lastPos so the next stroke does not join this one.
	/// </summary>
	protected bool OnMovingEnd (ScrollItem sender, Vector3 collisionPos)
	{
		//刷子动
		ParticleSystem prabticle = WJUtils.FindComponent<ParticleSystem> (sender.mIcon.gameObject, "P009_brush");
		prabticle.Stop ();
		Common.StopSoundEffect ("P009:002");
		Common.StopSoundEffect ("P009:004");
		Common.StopSoundEffect ("P009:005");
		lastPos = Vector3.zero;
		return false;
	}

	/// <summary>
	/// Restores a brush that returned to the list: highlight back on, icon toggled off and on, full
	/// white color, and the list refreshed while the icon sits at depth 10 before going to 11.
	/// </summary>
	protected void OnReturnBackItem (ScrollItem sender)
	{
		WJUtils.FindGameObjectByName (sender.gameObject, "Selected").SetActive (true);
		sender.mIcon.gameObject.SetActive (false);
		sender.mIcon.gameObject.SetActive (true);
		sender.mIcon.color = new Color (1, 1, 1, 1);
		//刷新刷子列表
		sender.mIcon.depth = 10;
		mBrushToolManger.RefreshCurScrollList ();
		sender.mIcon.depth = 11;
		Debug.Log ("P009Brush returnback");
	}

	/// <summary>
	/// Returns the stored dress key for a type under the 1001 record; the brush and butterfly lists
	/// both use it.
	/// </summary>
	protected string QueryBrushListKeyByType (string itemTypestr)
	{
		return Singleton<GameProgressData>.Instance.QueryDress ("1001", itemTypestr);
	}

	/// <summary>
	/// Paints from direct touches on the brush plane with the same color, interpolation and sound
	/// rules as OnMovingItem. The touch's screen position is taken to the main camera's world at
	/// the near clip plane.
	/// </summary>
	protected void OnMovingBrushPlane (NGUIEventDelegate sender)
	{
	
		// Nothing is painted until a brush has been selected and a brush drag has set the state to
		// Brush.
		if (curState == P009State.Brush && curBrush != null) {
			Vector3 ccp = UICamera.currentTouch.pos;
			float nearClipP = Camera.main.nearClipPlane;
			ccp.z = nearClipP;
			Vector3 temp = Camera.main.ScreenToWorldPoint (ccp);

			if (curBrush.key == "brush004") {
				if (curColorKey != null) {
					curColorKey = null;
				}
			}


			Color color;
			color = new Color ();
			if (curColorKey != null) {
				color = DressupTemplate.Tem (curColorKey).ResName.StringToColor ();
			} else {
				var colorTemp = mBrushToolManger.originalColor [curBrush.key];
				if (colorTemp == string.Empty) {
					color = WJUtils.Hue2RGB (randomColor, 1.0f);
					randomColor++;
					if (randomColor == 360) {
						randomColor = 0;
					}
				} else {
					color = colorTemp.StringToColor ();
				}
			}

			var distance = Vector3.Distance (temp, lastPos);
			if (distance > _paintLerpSize && lastPos != Vector3.zero) {
				
				var times = (int)(distance / _paintLerpSize);
				var step = (temp - lastPos).normalized;
				for (int i = 0; i < times; i++) {
					Vector3 pos = lastPos + step * (i + 1) * _paintLerpSize;
					paperCanvas.DrawPoint (pos, color, Vector2.one * brushSize);
				}
			}

			if (paperCanvas.DrawPoint (temp, color, Vector2.one * brushSize)) {
				string playStr = string.Empty;
				int style = int.Parse (curBrush.key.Substring (curBrush.key.Length - 1, 1));

				if (style <= 3) {
					playStr = "P009:005";
				} else if (style == 4) {
					playStr = "P009:004";
				} else {
					playStr = "P009:002";
				}

				if (!Common.IsPlaySoundEffect (playStr)) {
					Common.PlaySoundEffect (playStr);
				}
				nextButton_01.gameObject.SetActive (true);
			}
			lastPos = temp;
		}
	}

	/// <summary>
	/// Ends a plane stroke the same way OnMovingEnd does: the sounds stop and lastPos returns to
	/// the zero sentinel.
	/// </summary>
	protected void OnTouchEndBrushPlane (NGUIEventDelegate sender)
	{
		Common.StopSoundEffect ("P009:002");
		Common.StopSoundEffect ("P009:004");
		Common.StopSoundEffect ("P009:005");
		lastPos = Vector3.zero;
	}

	#endregion

	#region texture function

	/// <summary>
	/// Opens the sticker type info whose checkbox was clicked and closes the other; the loop
	/// assumes exactly two entries.
	/// </summary>
	protected void OnCliCkBox (ScrollCheckBox sender)
	{
		for (int i = 0; i < 2; i++) {
			if (boxArr [i] == sender) {
				typeArr [i].Open ();
			} else {
				typeArr [i].Close ();
			}
		}	
	}

	protected void OnTouchTextureBegin (ScrollItem sender)
	{
		
	}

	/// <summary>
	/// Adds a sticker to the paper at a random spot when an available item is clicked, up to 100
	/// stickers; at the limit only the P002:001 sound plays.
	/// </summary>
	protected void OnClickTexture (ScrollItem sender)
	{
		// A drop on the paper sets isAdd, so one click reported right after it only resets the
		// flag instead of adding a second copy.
		if (!isAdd) {
			Debug.Log ("ScrollItem State:" + sender.CurState);
			switch (sender.CurState) {
			case ScrollItem.State.Normal:
			case ScrollItem.State.Selected:
			case ScrollItem.State.New:
				Singleton<GameProgressData>.Instance.SetDress ("1001", sender.Template.Type + "", sender.Template.key);
			
			
				// textureNum counts stickers on the paper, and textureDepth rises by one so the
				// newest sticker draws above all others.
				if (textureNum < 100) {
				
					textureNum++;
					textureDepth++;
					if (!nextButton_02.gameObject.activeSelf) {
						nextButton_02.gameObject.SetActive (true);
					}
					Common.PlaySoundEffect ("P009:006_1");
					GameObject textureObj = WJUtils.InstantiatePrefab ("UI/P009/textureSelf", uiTextureContainer.gameObject);
					textureObj.transform.localPosition = new Vector3 (Random.Range (80, -330), Random.Range (-100, 250), 0f);
					// Gem items use their Icon sprite; every other type uses IconDrag.
					string resPath = (sender.Template.Type.Equals ("Gem")) ? sender.Template.Icon : sender.Template.IconDrag;
					textureObj.GetComponent<UISprite> ().spriteName = resPath;
					textureObj.GetComponent<UISprite> ().depth = textureDepth;
					textureObj.GetComponent<UISprite> ().MakePixelPerfect ();
					Common.ShowParticles ("Particles/P009/P009_Pick_2", textureObj, 1.0f, false);

					// The hit position is refreshed before registration; OnClickNextButtonTexture
					// later reads it to place the world sprite.
					textureObj.GetComponent<TextureItem> ().RefrshHitPos ();
					uiTextureContainer.AddTextureItem (textureObj.GetComponent<TextureItem> ());

					// Wobble: starts at -10 degrees, swings to 10 and back twice (yoyo), then
					// settles at 0.
					textureObj.transform.localEulerAngles = new Vector3 (0, 0, -10);
					textureObj.transform.DOLocalRotate (new Vector3 (0, 0, 10), 0.4f).SetLoops (2, LoopType.Yoyo).OnComplete (() => {
						textureObj.transform.DOLocalRotate (Vector3.zero, 0.4f);
					});
				} else {
				
					Common.PlaySoundEffect ("P002:001");
				
				}



				textureScrollContainer.RefreshCurScrollList ();
				break;
			case ScrollItem.State.Locked:
				Store.ShowMiniStore (Store.StoreType.Costumes);		
				break;
			case ScrollItem.State.GetFree:
				Debug.Log ("TextureGetFree");
				sender.isLockState = true;
				WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey);
				break;
			case ScrollItem.State.Costed:
			
				break;
			case ScrollItem.State.LevelLimit:
			
				break;
			}
		} else {
			isAdd = false;
		}
	}

	/// <summary>
	/// Handles a drag leaving the sticker list: locked and free items behave as on click, and
	/// available gems are resized to their native pixel size while dragged.
	/// </summary>
	protected void OnDragOutTexture (ScrollItem sender)
	{
		switch (sender.CurState) {
		case ScrollItem.State.Locked:
			Store.ShowMiniStore (Store.StoreType.Costumes);		
			break;
		case ScrollItem.State.GetFree:
			sender.isLockState = true;
			WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey);
			break;
		case ScrollItem.State.Normal:
		case ScrollItem.State.Selected:
		case ScrollItem.State.New:
			if (sender.Template.Type == "Gem") {
				sender.mIcon.MakePixelPerfect ();
			}
			break;
		}
	}

	/// <summary>
	/// Lifts the dragged icon to depth 100 and re-registers it with its panel so it draws above the
	/// list while moving.
	/// </summary>
	protected void OnMovingTexture (ScrollItem sender, Vector3 colliderPos)
	{
		
		sender.mIcon.depth = 100;
		sender.mIcon.panel.RemoveWidget (sender.mIcon);
		sender.mIcon.panel.AddWidget (sender.mIcon);


	}

	/// <summary>
	/// Drops a dragged sticker: a ray goes from the main camera through the screen point of the
	/// icon's Collision child. A hit tagged "paper" creates a sticker at the icon's position, hides
	/// the icon and sets isAdd.
	/// </summary>
	protected bool OnDragTextureEnd (ScrollItem sender, Vector3 colliderPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (WJUtils.FindGameObjectByName (sender.mIcon.gameObject, "Collision").transform.position));
		RaycastHit[] hits;
		hits = Physics.RaycastAll (ray);
		for (int i = 0; i < hits.Length; i++) {
			if (hits [i].collider.tag == "paper") {
				if (!nextButton_02.gameObject.activeSelf) {
					nextButton_02.gameObject.SetActive (true);
				}
				isAdd = true;
				if (textureNum < 100) {

					textureNum++;
					textureDepth++;
					sender.mIcon.depth = 3;
					sender.mIcon.gameObject.SetActive (false);
					Common.PlaySoundEffect ("P009:006_1");
					GameObject textureObj = WJUtils.InstantiatePrefab ("UI/P009/textureSelf", uiTextureContainer.gameObject);
					textureObj.transform.position = sender.mIcon.transform.position;
					string resPath = (sender.Template.Type.Equals ("Gem")) ? sender.Template.Icon : sender.Template.IconDrag;
					textureObj.GetComponent<UISprite> ().spriteName = resPath;
					textureObj.GetComponent<UISprite> ().depth = textureDepth;
					textureObj.GetComponent<UISprite> ().MakePixelPerfect ();
					Common.ShowParticles ("Particles/P009/P009_Pick_2", textureObj, 1.0f, false);

					textureObj.GetComponent<TextureItem> ().RefrshHitPos ();
					uiTextureContainer.AddTextureItem (textureObj.GetComponent<TextureItem> ());

					textureObj.transform.localEulerAngles = new Vector3 (0, 0, -10);
					textureObj.transform.DOLocalRotate (new Vector3 (0, 0, 10), 0.4f).SetLoops (2, LoopType.Yoyo).OnComplete (() => {
						textureObj.transform.DOLocalRotate (Vector3.zero, 0.4f);
					});



				} else {
				
					Common.PlaySoundEffect ("P002:001");
				
				}

			}
		}
		return false;
	}

	/// <summary>
	/// A returning gem icon gets back its 68 by 76 list size, and an icon hidden by a drop is shown
	/// again.
	/// </summary>
	protected void OnItemReturnBack (ScrollItem sender)
	{
		if (sender.Template.Type == "Gem") {
			sender.mIcon.SetDimensions (68, 76);
		}
		sender.mIcon.gameObject.SetActive (true);
	}

	/// <summary>
	/// Every call adds one more reset handler, and each handler sets the icon to the 68 by 76 list
	/// size.
	/// </summary>
	protected void OnLoadDifferentType (ScrollItem sender)
	{
		sender.OnResetScale += (a) => {
			sender.mIcon.SetDimensions (68, 76);
		};
	}

	protected string QueryTextureKeyByType (string itemTypestr)
	{

		return Singleton<GameProgressData>.Instance.QueryDress ("1001", itemTypestr);
	}

	/// <summary>
	/// Touching a sticker that is not already on top gives it the next depth so it draws above the
	/// others.
	/// </summary>
	protected void OnTexTouchBegin (TextureItem sender)
	{
		if (sender.sprite.depth != textureDepth) {
			textureDepth++;
			sender.sprite.depth = textureDepth;
		}
	}

	/// <summary>
	/// Checks where a moved sticker was released. Over the paper it is placed at delta; otherwise
	/// it flies outward along its local direction to distance 1000 over one second and is
	/// destroyed, freeing one slot of the 100 limit.
	/// </summary>
	protected void OnTexMoveEnd (TextureItem sender, Vector3 delta)
	{
		Ray ray = Camera.main.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (sender.transform.position));
		RaycastHit[] hits;
		hits = Physics.RaycastAll (ray);
		bool noPaper = false;
		for (int i = 0; i < hits.Length; i++) {
			if (hits [i].collider.tag == "paper") {
				noPaper = true;
				sender.transform.position = delta;
			}
		}
		if (!noPaper) {
			Vector3 tempPos = sender.transform.localPosition.normalized * 1000;
			sender.GetComponent<TweenRotation> ().enabled = true;
			sender.transform.DOLocalMove (tempPos, 1.0f).OnComplete (() => {
				Destroy (sender.gameObject);
			});

			textureNum--;
		}
	}

	/// <summary>
	/// Remembers the last touched sticker as the target for pinch scaling.
	/// </summary>
	protected void OnTexTouchEnd (TextureItem sender)
	{
		curTextureItem = sender;
	}

	/// <summary>
	/// At the start of a two-finger gesture, a ray from the mouse position picks the sticker; when
	/// several "texture" colliders are hit, the last one in the hit array wins.
	/// </summary>
	protected void OnTexDoubleBegin (TextureItem sender)
	{
		UnityEngine.Ray ray = UICamera.mainCamera.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll (ray);
		for (int i = 0; i < hits.Length; i++) {
			if (hits [i].collider.tag == "texture") {
				curTextureItem = hits [i].collider.gameObject.GetComponent<TextureItem> ();
				Debug.Log ("VVVV: " + curTextureItem.GetComponent<UISprite> ().spriteName);
			}
		}		
	}

	/// <summary>
	/// Scales the picked sticker, not the sender. The gesture value is doubled and clamped to 0.8
	/// to 1.5: 0.5 gives 1.0, 0.3 gives 0.6 then 0.8, and 1.0 gives 2.0 then 1.5.
	/// </summary>
	protected void OnTexDoubleMoving (TextureItem sender, float simulate)
	{
		simulate *= 2;
		simulate = Mathf.Clamp (simulate, 0.8f, 1.5f);
		DOTween.To (() => {
			return curTextureItem.transform.localScale;
		}, (scale) => {
			curTextureItem.transform.localScale = scale;
		}, Vector3.one * simulate, 0.2f);
		
		Debug.Log ("XXVVXXVV: " + sender.GetComponent<UISprite> ().spriteName);
	}

	/// <summary>
	/// Clearing the target means scale tweens only run during a gesture that set one.
	/// </summary>
	protected void OnTexDoubleEnd (TextureItem sender)
	{
		curTextureItem = null;
	}

	#endregion

	#region butterfly function

	protected void OnButterflyTouchBegin (ScrollItem sender)
	{

	}

	protected void OnButterflyTouchEnd (ScrollItem sender)
	{

	}

	/// <summary>
	/// Puts the selected butterfly on the letter. Any previous butterfly is destroyed first, so at
	/// most one exists, and the prefab at butterPath plus the item key is placed under
	/// butterflyRoot.
	/// </summary>
	protected void OnButterflyClick (ScrollItem sender)
	{
		switch (sender.CurState) {
		case ScrollItem.State.Normal:
		case ScrollItem.State.Selected:
		case ScrollItem.State.New:
			Singleton<GameProgressData>.Instance.SetDress ("1001", sender.Template.Type + "", sender.Template.key);
			Common.PlaySoundEffect ("P009:006_1");
			if (curButterfly != null) {
				Destroy (curButterfly);
			}
		
		
			// The new butterfly grows to 1.1 over 0.5 seconds, then returns to 1.0 over 0.5
			// seconds.
			curButterfly = WJUtils.InstantiatePrefab (butterPath + sender.Template.key, butterflyRoot);
			DOTween.To (() => {
				return curButterfly.transform.localScale;
			}, (sc) => {
				curButterfly.transform.localScale = sc;
			}, 1.1f * Vector3.one, 0.5f).SetEase (Ease.InBack).OnComplete (() => {
				DOTween.To (() => {
					return curButterfly.transform.localScale;
				}, (sc) => {
					curButterfly.transform.localScale = sc;
				}, 1 * Vector3.one, 0.5f).SetEase (Ease.OutBack);
			});
			Common.ShowParticles ("Particles/P009/P009_Space", WJUtils.FindGameObjectByName (curButterfly, "root"), 5, false);
		
			if (!nextButton_03.gameObject.activeSelf) {
				nextButton_03.gameObject.SetActive (true);
			}
			break;
		case ScrollItem.State.Locked:
			Store.ShowMiniStore (Store.StoreType.Costumes);
			break;
		case ScrollItem.State.GetFree:
			Debug.Log ("TextureGetFree");
			sender.isLockState = true;
			WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey);
			break;
		case ScrollItem.State.Costed:

			break;
		case ScrollItem.State.LevelLimit:

			break;
		}
	}

	/// <summary>
	/// A drag out of the butterfly list only handles locked and free items; available items are
	/// applied in OnButterflyMoving.
	/// </summary>
	protected void OnButterDragOut (ScrollItem sender)
	{
		switch (sender.CurState) {
		case ScrollItem.State.Locked:
			Store.ShowMiniStore (Store.StoreType.Costumes);
			break;
		case ScrollItem.State.GetFree:
			sender.isLockState = true;
			WJUtils.PlayGetFreeRewardVideo (sender.GetFreeKey);
			break;
		}
	}

	/// <summary>
	/// While a butterfly icon is dragged, a ray through its Collision child that hits the object
	/// named Lovelrtter applies the butterfly once, as a click would, and hides the icon.
	/// </summary>
	protected void OnButterflyMoving (ScrollItem sender, Vector3 collisionPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (WJUtils.FindGameObjectByName (sender.mIcon.gameObject, "Collision").transform.position));
		RaycastHit[] hits;
		hits = Physics.RaycastAll (ray);
		for (int i = 0; i < hits.Length; i++) {
			if (hits [i].collider.name == "Lovelrtter" && canPut) {
				canPut = false;
				sender.mIcon.alpha = 0;
				OnButterflyClick (sender);
			}
		}
	}

	protected bool OnButterflyMoved (ScrollItem sender, Vector3 collisionPos)
	{
		return false;
	}

	/// <summary>
	/// Re-arms canPut and restores the returned icon the same way OnReturnBackItem does for
	/// brushes.
	/// </summary>
	protected void OnButterflyBack (ScrollItem sender)
	{
		canPut = true;
		sender.mIcon.gameObject.SetActive (false);
		sender.mIcon.gameObject.SetActive (true);
		sender.mIcon.color = new Color (1, 1, 1, 1);
		//刷新
		sender.mIcon.depth = 10;
		butterflyScrollLayer.RefreshCurScrollList ();
		sender.mIcon.depth = 11;
	}

	#endregion

	#region trayContainer function

	protected bool OnTrayContainerTouchBegin (DragObject sender)
	{
		return false;
	}

	/// <summary>
	/// Runs on each tray drag step. On the first move the closed spray head tilts to the open pose
	/// and is swapped for the open head, and each step that hits the letter counts toward
	/// perfumeNum.
	/// </summary>
	protected bool OnTrayContainerMoving (DragObject sender, Vector2 delta)
	{
		//喷水动画
		washPart.gameObject.SetActive (true);
		// Only starts the open animation when the closed head is at rest; the callback resets it
		// and swaps the objects so later moves skip this.
		if (perfumeHead01.transform.localPosition == localheadPos) {
			perfumeHead01.transform.DOLocalMove (perfumeHead02Point.transform.localPosition, 0.5f);
			perfumeHead01.transform.DOLocalRotate (new Vector3 (0, 0, 54), 0.4f).OnComplete (() => {
				washPart.Play ();
				perfumeHead01.transform.localPosition = localheadPos;
				perfumeHead01.transform.localEulerAngles = Vector3.zero;
				perfumeHead02.SetActive (true);
				perfumeHead01.SetActive (false);
			});
		}

		// Raises the tray and washing_half sprites to depth 10 while dragging;
		// OnTrayContainerTouchEnd sets them back to 1.
		sender.GetComponent<UISprite> ().depth = 10;
		WJUtils.FindComponent<UISprite> (sender.gameObject, "washing_half").depth = 10;

		Ray ray = Camera.main.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (WJUtils.FindGameObjectByName (sender.gameObject, "Collision").transform.position));

		RaycastHit[] hits;
		hits = Physics.RaycastAll (ray);

		for (int i = 0; i < hits.Length; i++) {
			if (hits [i].collider.name.Equals ("Lovelrtter")) {
				// The perfume particles are added once per spray; OnTrayContainerGoBack re-arms
				// isAddParticle and destroys the clone.
				if (isAddParticle) {
					isAddParticle = false;
					Common.ShowParticles ("Particles/P009/P009_Perfume_02", UI_Root, -1, false);
				}
				//添加粒子
				LoveLrtterAnimation (true);
				// One count per move event with a hit, so 151 such events pass the 150 threshold.
				perfumeNum++;
				if (!Common.IsPlaySoundEffect ("P002:002")) {
					Common.PlaySoundEffect ("P002:002");
				}

			}
		}

		// The butterfly particles play only once per scene, and the drag is released at that
		// moment.
		if (perfumeNum > 150 && isPlay) {
			isPlay = false;
			Common.ShowParticles ("Particles/P009/P009_Butterfly", UI_Root, 5, false);
			sender.SetPressFalse ();
		}
		return false;
	}

	/// <summary>
	/// Ends a spray press: restores depths, stops the spray, and if the open head is showing,
	/// tweens it to upPoint and swaps back to the closed head at its stored pose.
	/// </summary>
	protected bool OnTrayContainerTouchEnd (DragObject sender)
	{

		sender.GetComponent<UISprite> ().depth = 1;
		WJUtils.FindComponent<UISprite> (sender.gameObject, "washing_half").depth = 1;
		washPart.Stop ();
		washPart.gameObject.SetActive (false);
		if (perfumeHead02.activeSelf) {
			Vector3 pos = perfumeHead02.transform.localPosition;
			Vector3 rot = perfumeHead02.transform.localEulerAngles;
			Schedule.scheduleOnce (gameObject, (a) => {
				Common.PlaySoundEffect ("P007:005");
			}, 0.3f);
			perfumeHead02.transform.DOLocalMove (upPoint.transform.localPosition, 0.5f);
			perfumeHead02.transform.DOLocalRotate (new Vector3 (0, 0, 0), 0.5f).OnComplete (() => {
				perfumeHead02.transform.localEulerAngles = rot;
				perfumeHead02.transform.localPosition = pos;
				perfumeHead01.transform.localPosition = localheadPos;
				perfumeHead01.transform.localEulerAngles = Vector3.zero;
				perfumeHead02.SetActive (false);
				perfumeHead01.SetActive (true);
			});
		}

		LoveLrtterAnimation (false);
		// Past 150 counts the tray is marked finished, which OnTrayContainerGoBack acts on.
		if (!mTrayContainer.mIsFinish && perfumeNum > 150) {
			mTrayContainer.mIsFinish = true;
		}
		return false;
	}

	/// <summary>
	/// When the tray returns after a finished spray, the result is recorded and the talk starts.
	/// </summary>
	protected bool OnTrayContainerGoBack (DragObject sender)
	{
		isAddParticle = true;
		Common.PlaySoundEffect ("P009:006_1");
		// Removes the perfume particle clone added during the spray, if one exists.
		GameObject particles2 = WJUtils.FindGameObjectByName (UI_Root, "P009_Perfume_02(Clone)");
		if (particles2 != null) {
			Destroy (particles2);
		}

		// Saves the letter, disables the tray collider so it cannot be dragged again, and starts
		// the talk once the tray has moved out.
		if (mTrayContainer.mIsFinish) {

			WJUtils.UmengEvent ("gameFinishFree", "P009");

			mLovelrtter.transform.DOLocalRotate (new Vector3 (270, 0, 0), 0.5f);

			Singleton<GameDataPerson>.Instance.SaveLovelrtter (1);


			sender.RemoveEventFocus ();

			sender.GetComponent<BoxCollider> ().enabled = false; 

			mTrayContainer.MoveOut (() => {
				ShowTalk ();
			});


			Singleton<GameProgressData>.Instance.ChangeRewardHeart (1);

			// The love progress key is "MaleRole0" plus the chosen man's index, for example
			// "MaleRole02" for index 2.
			int manIndex = Singleton<GameDataPerson>.Instance.GetManIndex ();
			Singleton<GameProgressData>.Instance.AddMaleLoveProgress ("MaleRole0" + manIndex, 10);
			Singleton<GameProgressData>.Instance.AddEnterP009SceneCount ();
			Singleton<GameProgressData>.Instance.AddEnterP009Score ();
			if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
				GameProgressData.FirstTime = 9;
			}
		}
		return false;
	}
	/// <summary>
	/// Allows one perfume particle spawn per spray; reset when the tray goes back.
	/// </summary>
	bool isAddParticle = true;

	/// <summary>
	/// Plays the letter's Animation while spray hits it and stops it when the press ends.
	/// </summary>
	protected void LoveLrtterAnimation (bool isEnable)
	{
		if (isEnable) {
			mLovelrtter.GetComponent<Animation> ().Play ();
		} else {
			mLovelrtter.GetComponent<Animation> ().Stop ();
		}
	}

	/// <summary>
	/// Lets the butterfly particle burst play only once.
	/// </summary>
	bool isPlay = true;

	#endregion

	/// <summary>
	/// Slides go by offect over 0.5 seconds with InBack, then runs delegat. isLeft 0 moves
	/// vertically (isUp 1 up, else down). isUp 0 with a nonzero isLeft moves horizontally (isLeft 1
	/// left, else right). Both nonzero leaves it in place.
	/// </summary>
	protected void MoveLayer (GameObject go, int isUp, int isLeft, ED_Void delegat = null, float offect = 300f)
	{
		Vector3 offset = Vector3.zero;
		if (isLeft == 0) {
			offset = (isUp == 1 ? 1f : -1f) * new Vector3 (0, offect, 0);
		} else if (isUp == 0) {
			offset = (isLeft == 1 ? -1f : 1f) * new Vector3 (offect, 0, 0);
		}
		go.transform.DOLocalMove (go.transform.localPosition + offset, 0.5f).SetEase (Ease.InBack).OnComplete (() => {
			if (delegat != null) {
				delegat ();
			}
		});
	}

	/// <summary>
	/// Scrolls the bar by half its range per arrow press, clamped to 0..1: a value of 0.3 with
	/// arrowL goes to -0.2, clamped to 0.
	/// </summary>
	public void OnClickScrollLayerButton ()
	{
		Common.PlaySoundEffect ("Common:001");
		string buttonName = UIButton.current.name;
		if (buttonName == "arrowL") {
			if (canClick) {
				canClick = false;
				float target = bar.value - 0.5f;
				target = Mathf.Clamp (target, 0, 1);
				DOTween.To (() => {
					return bar.value;
				}, (va) => {
					bar.value = va;
				}, target, 0.8f).OnComplete (() => {
					canClick = true;
				});
			}
		} else if (buttonName == "arrowR" && canClick) {
			canClick = false;
			float target = bar.value + 0.5f;
			target = Mathf.Clamp (target, 0, 1);
			DOTween.To (() => {
				return bar.value;
			}, (va) => {
				bar.value = va;
			}, target, 0.8f).OnComplete (() => {
				canClick = true;
			});
		}
	}

	/// <summary>
	/// Copies the active paper render texture into a new ARGB32 Texture2D and stores it under the
	/// persistent "paper" key, replacing any earlier copy.
	/// </summary>
	public void SavePaperPaint ()
	{
		WJUtils.FindGameObjectByName (Art_Root, "Directional light").SetActive (true);
		RenderTexture renderTexture;
		// In the brush stage the canvas's own texture is read; once stickers are in use, the
		// canvas camera's target is read.
		if (isTexture) {
			renderTexture = mCanvasCamera.targetTexture;
		} else {
			renderTexture = paperCanvas.mRenderTexture;
		}
		// ReadPixels reads from RenderTexture.active, so it must be set to the chosen texture
		// first.
		RenderTexture.active = renderTexture;
		Texture2D paint = new Texture2D (renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
		paint.ReadPixels (new Rect (0, 0, renderTexture.width, renderTexture.height), 0, 0);
		paint.Apply ();
		if (GameUtils.GetTextureFrom ("paper") != null) {
			GameUtils.RemoveTextureToPersistent ("paper");
		}
		GameUtils.SaveTextureToPersistent (paint, "paper");
	}

	/// <summary>
	/// Same capture as SavePaperPaint, always from the canvas camera's target, stored under the
	/// "camera" key.
	/// </summary>
	public void SaveCameraPaint ()
	{
		RenderTexture renderTexture = mCanvasCamera.targetTexture;
		RenderTexture.active = renderTexture;
		Texture2D paint = new Texture2D (renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
		paint.ReadPixels (new Rect (0, 0, renderTexture.width, renderTexture.height), 0, 0);
		paint.Apply ();
		if (GameUtils.GetTextureFrom ("camera") != null) {
			GameUtils.RemoveTextureToPersistent ("camera");
		}
		GameUtils.SaveTextureToPersistent (paint, "camera");
	}

	/// <summary>
	/// Loads the saved "paper" texture back into the canvas's render texture.
	/// </summary>
	public void GetSavePaper ()
	{
		Texture2D paper = null;
		Debug.Log ("isSaved:paper");
		paper = GameUtils.GetTextureFrom ("paper");
		paperCanvas.SaveTextureToRenderTexture (paper);
	}

	protected NGUIEventDelegate clickDel = new NGUIEventDelegate ();
	/// <summary>
	/// Makes the talk end only once, whether by a tap or by the timer in ShowTalk.
	/// </summary>
	private bool isSpeakSkipped = false;
	protected void InitTalk ()
	{
		clickDel = WJUtils.FindComponent<NGUIEventDelegate> (UI_Root, "click");
		clickDel.OnTouchEnd += OnClickJumpsSpeak;	
	}

	/// <summary>
	/// Shows the closing speech. A first run uses talk_005 with sound P000:005; otherwise the key
	/// comes from ScenenNum. Example: ScenenNum 3 and random index 1 give 17, so "talk_017" with
	/// sound "P016:019".
	/// </summary>
	protected void ShowTalk ()
	{
		isSpeakSkipped = false;
		PrefabSingleton<GameUtils>.Instance.invokEvent ("ShowSpeakWindow");
		clickDel.gameObject.SetActive (true);
		WJUtils.FindComponent<BoxCollider> (dialog.gameObject, "mask").enabled = false;

		roleAni = WJUtils.FindComponent<CustomAnimator> (dialog.gameObject, "Quee");

		// Random.Range on integers excludes the upper bound, so one of talk_014 to talk_029 is
		// shown.
		WJUtils.FindGameObjectByNameInAllChildren (dialog.gameObject, "talk_0" + Random.Range (14, 30)).SetActive (true);

		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene ()) {
			dialog.Talk ("talk_005");
			curSoundKey = "P000:005";
		} else {
			int randomIndex = WJUtils.RandomInt (2);
			int talkIndex = ScenenNum * 2 + 10 + randomIndex;
			string talkKey = "talk_0" + talkIndex;
			dialog.Talk (talkKey);
			curSoundKey = "P016:0" + (talkIndex + 2);
		}

		// Timing: after 3 seconds the mouth and voice start, and 7 seconds after that the talk is
		// skipped automatically, 10 seconds after it opened.
		Schedule.scheduleOnce (gameObject, (a) => {

			dialog.GetComponentInChildren<MouthTip> ().CanSpeak = true;
			Common.PlaySoundEffect (curSoundKey);
			PauseMouthAnimation (curSoundKey);
			Schedule.scheduleOnce (gameObject, (b) => {
				OnClickJumpsSpeak (clickDel.GetComponent<NGUIEventDelegate> ());
			}, 7);
		}, 3);

		RandomAnimation ();
	}


	/// <summary>
	/// Plays "speak" RandomInt(2) + 1 times, then switches to a 100-loop "speak".
	/// </summary>
	public void RandomAnimation ()
	{
		roleAni.PlayAnimation ("speak", WJUtils.RandomInt (2) + 1,
		                       (a) => {
			roleAni.PlayAnimation ("speak", 100, null);						
		}
		);
	}

	/// <summary>
	/// Stops the voice and leaves the scene: to Main through the loading scene on a first run,
	/// otherwise through OnClickNextBtn.
	/// </summary>
	protected void OnClickJumpsSpeak (NGUIEventDelegate sender)
	{
		if (isSpeakSkipped) {
			return;
		}
		isSpeakSkipped = true;
		Common.StopSoundEffect (curSoundKey);		
		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
			GotoScene ("Main", "LoadingScene");
		} else {
			OnClickNextBtn ();
		}
	}

	/// <summary>
	/// Resolves the sound key to a clip in the Chinese or English audio folder and stops the mouth
	/// after the clip's length; if no clip loads, the mouth is not stopped here.
	/// </summary>
	protected void PauseMouthAnimation (string path)
	{
		AudioClip curAudio = null;
		if (GameUtils.IsChinese ()) {
			path = "Audio/Chinese/" + SoundTemplate.Tem (path).Name;
		} else {
			path = "Audio/English/" + SoundTemplate.Tem (path).Name;
		}
		curAudio = Resources.Load<AudioClip> (path);
		if (curAudio != null) {
			float time = curAudio.length;
			Schedule.scheduleOnce (gameObject, (a) => {
				dialog.GetComponentInChildren<MouthTip> ().CanSpeak = false;
			}, time);
		}
	}
	/// <summary>
	/// Records that the dialog was hidden for a snapshot so it is shown again when the snapshot
	/// closes.
	/// </summary>
	bool isReset = false;
	/// <summary>
	/// Hides the dialog if it is visible, captures the main camera, and keeps the game menu hidden
	/// until the watermark is applied and the snapshot is shown.
	/// </summary>
	protected override void DoSnapshot ()
	{
		if (dialog.gameObject.activeSelf) {
			isReset = true;
			dialog.gameObject.SetActive (false);
		}
		OnNotifySnapshotBefore ();
		Common.PlaySoundEffect ("Common:009");
		WJUtils.FindComponent<UITexture> (mSnapshotWaterMark, "waterTex").mainTexture = Resources.Load<Texture2D> (texturePath);
		captureTex = WJUtils.CaptureScreen (Camera.main, false);
		mGameMenu.gameObject.SetActive (false);
		WJUtils.AppendWatermarkTemplate (mSnapshotWaterMark, (tex2d) => {
			LBSnapshot.Current.ShowSnapshot (captureTex);
			mGameMenu.gameObject.SetActive (true);
			OnNotifySnapshotAfter ();
			WJUtils.UmengEvent ("useCamera");
		}, 0.1f);
	}

	/// <summary>
	/// Restores the dialog if a snapshot hid it and releases the screenshot. Ads return only when
	/// the page is not one of the listed pages and isHaveAds is set; with GetPageNum returning P009
	/// here, the page checks pass.
	/// </summary>
	protected override void OnNotifySnapshotClose ()
	{
		if (isReset) {
			isReset = false;
			dialog.gameObject.SetActive (true);
		}
		WJUtils.ReleaseLastScreenshot ();
		if ((GetPageNum () != PageNumber.Main) && (GetPageNum () != PageNumber.P021) && (GetPageNum () != PageNumber.P013) && (GetPageNum () != PageNumber.P001_1) && (GetPageNum () != PageNumber.P001_2) && (GetPageNum () != PageNumber.P001_3) && (GetPageNum () != PageNumber.P001_4) && (GetPageNum () != PageNumber.P025) && (isHaveAds)) {
			Common.ShowAdsLastPos();
		}
		if (GetPageNum () != PageNumber.P008) {
			Common.ShowChartBoost (true);
		}

	}
}
