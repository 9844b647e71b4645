/*
 * Provides the shared base for scene controllers. On Awake it sets itself as the static Instance,
 * adds the touch-blocking event mask under UI Root, and subscribes to store, reward-video and ad
 * events, which OnDestroy unsubscribes again. A repeating 0.1 s check waits until
 * LoadingScene.IsLoading is false, then hides the mask and calls OnLoaded once. Subclasses supply
 * GetPageNum, whose value decides ad visibility, back-key navigation and analytics events, and
 * extend setup and teardown by overriding SuperAwake, SuperStart and SuperDestroy. Screenshots run
 * through DoSnapshot, which wraps the capture in the OnNotifySnapshotBefore and
 * OnNotifySnapshotAfter hooks.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using Holoville.HOTween;
using DG.Tweening.Core;
using TORVILOR;

/// <summary>
/// 所有场景的父类脚本
/// </summary>
public abstract class PBase : MonoBehaviour
{
	#region 属性

	/// <summary>
	/// Each Awake overwrites this, so when two scenes are alive it refers to the one that awoke
	/// last.
	/// </summary>
	private static PBase instance;
	/// <summary>
	/// 全局唯一实例
	/// </summary>
	public static PBase Instance
	{
		get { return PBase.instance; }
		private set { PBase.instance = value; }
	}

    protected Snapshot              mSnapshot;                  //屏幕截图
	protected GameObject            mSnapshotWaterMark;           //截图水印
    protected UIPanel               mEventMask;                 //事件层
    protected GameObject            mGameMenu;                  //游戏顶部菜单
    protected GameObject            mPopupMenu;                 //游戏弹出菜单

    /// <summary>
    /// Holds the last watermarked capture made by DoSnapshot, which is handed to LBSnapshot for
    /// display.
    /// </summary>
    protected Texture2D             captureTex;
    /// <summary>
    /// Resources path of the watermark texture, chosen in Awake from the configured language.
    /// </summary>
    protected string                texturePath;                 //（水印）媒体号文件名
    
    protected UIAnchor              mAdsReferenceAnchor;        //广告参考锚点
    /// <summary>
    /// AutoInitTopAnchor reads this during SuperAwake, so a subclass that wants Top must set it
    /// before base.SuperAwake runs.
    /// </summary>
    protected Common.AdsPosition    mAdPos          = Common.AdsPosition.Bottom;        // 当前场景的广告位置
	#endregion

    #region  用户回调
    /// <summary>
    /// 查询获取场景序列号
    /// </summary>
    protected abstract PageNumber GetPageNum();

    #endregion

    #region Mono事件
    /// <summary>
    /// Awake回调
    /// </summary>
    void Awake()
    {
        // Assigned first, so the handlers and helpers set up below can already reach this scene
        // through Instance.
        Instance = this;

        Application.targetFrameRate = 60;

        // The comparison uses the lowercased enum name, so only a language named Chinese picks the
        // Chinese watermark and every other language gets the English one.
        string language = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        if (language == "chinese")
            texturePath = "Entities/Decoration/Texture/logo_cn_photo";
        else
            texturePath = "Entities/Decoration/Texture/logo_eng_photo";

        // The GUILayer is added only when an object named "FPS Counter" exists and the main camera
        // does not already have one.
        if (GameObject.Find("FPS Counter") && Camera.main.gameObject.GetComponent<GUILayer>() == false)
            Camera.main.gameObject.AddComponent<GUILayer>();

        HOTween.Init(true, true, false);

        // OnIsLoadingCheck cancels this repeat itself once loading has finished, so OnLoaded runs
        // only once per scene.
        InvokeRepeating("OnIsLoadingCheck", 0.1f, 0.1f);

        // Each subscription here has a matching removal in OnDestroy. A new handler needs to be
        // added to both lists so they stay in step.
        WJUtils.OnGetFreeRewardVideoClose += this.OnNotityGetFree;
        Store.OnStorePurchasedCallback += this.OnNotityPurchased;
        Store.OnHide += this.OnNotityStoreClose;
        WJUtils.onAdsClick += this.OnClickAds;
        WJUtils.onInterstitialStop += this.OnNotityInterstitialStop;

        // The mask is created active before SuperAwake, so touches are blocked for the whole load
        // until OnIsLoadingCheck hides it.
        AutoInitEventMask();
        // Turns off multi-touch on every UICamera found at Awake. Subclasses can call
        // OpenTheMultiTouch to turn it back on.
        CloseTheMultiTouch();
        SuperAwake();
    }

    /// <summary>
    /// Start回调
    /// </summary>
    void Start()
    {
        SuperStart();
        // 调节位置
		GameObject go = GameObject.Find("UI Root");
		// Moves UI Root to local (90, 90, 0) after SuperStart. If no object named UI Root exists,
		// this step is skipped.
		if(go)
			go.transform.localPosition = new Vector3(90,90,0);
    }

    /// <summary>
    /// OnDestroy回调
    /// </summary>
    void OnDestroy()
    {
        // SuperDestroy runs first, while the page number and scene objects are still usable for
        // exit events, and only then are tweens and sounds stopped.
        SuperDestroy();


        Store.OnStorePurchasedCallback -= this.OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= this.OnNotityGetFree;
        Store.OnHide -= this.OnNotityStoreClose;
        WJUtils.onAdsClick -= this.OnClickAds;
        WJUtils.onInterstitialStop -= this.OnNotityInterstitialStop;

        // Kills every tween of both tween libraries and stops all 2D sound effects, not only those
        // started by this scene.
        HOTween.Kill();
        DOTween.KillAll(false);
        WJSound2D.StopAllEffect();
    }


   

    /// <summary>
    /// The snapshot and watermark objects are created under UI Root before the anchor lookup. The
    /// lookup needs UI Root/Screen_Bottom, or Screen_Top when mAdPos is Top, to exist, or
    /// GetComponent is called on null.
    /// </summary>
    protected virtual void SuperAwake()
    {
        AutoInitSnapShot();
		AutoInitSnapShotWatermark();
        AutoInitTopAnchor();
    }

    protected virtual void SuperStart()
    {
        // For pages that show ads, ShowAds also starts the OnCheckAdTimer polling.
        ShowAds();

        // Sets the UI camera clip range to 0 to 10 and puts the camera at z = -800 every time a
        // scene starts.
        UICamera.mainCamera.nearClipPlane = 0f;
        UICamera.mainCamera.farClipPlane = 10f;
        UICamera.mainCamera.transform.localPosition = new Vector3(0f, 0f, -800);
    }

    protected virtual void OnLoaded()
    {
        // Only P003, P004, P005, P006 and P009 send the entry event. SuperDestroy sends the
        // matching exit event for the same set of pages.
        string pageString = QueryCurrentPage();
        if (pageString == "P003" || pageString == "P004" || pageString == "P005" || pageString == "P006" || pageString == "P009")
            WJUtils.UmengEvent("gameInFree", pageString);
    }

    protected virtual void SuperDestroy()
    {
        string pageString = QueryCurrentPage();
        if (pageString == "P003" || pageString == "P004" || pageString == "P005" || pageString == "P006" || pageString == "P009")
            WJUtils.UmengEvent("gameBackFree", pageString);
    }

    void LateUpdate()
    {
        // The back key is ignored while a load is running, so it cannot start a second transition.
        // Main passes action 16 to WJUtils, the listed pages return to Main, and every other page,
        // for example P021 or P013, does nothing.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (LoadingScene.IsLoading == false)
            {
                switch (GetPageNum())
                {
                    case PageNumber.Main:
                        WJUtils.CallAction_Void(16, string.Empty);
                        break;
                    case PageNumber.P001:
                    case PageNumber.P002:
                    case PageNumber.P003:
                    case PageNumber.P004:
                    case PageNumber.P005:
                    case PageNumber.P006:
                    case PageNumber.P007:
                    case PageNumber.P008:
                    case PageNumber.P009:
                    case PageNumber.P014:
                    case PageNumber.P001_1:
                    case PageNumber.P001_2:
                    case PageNumber.P001_3:
                    case PageNumber.P001_4:
                        GotoScene(PageNumber.Main.ToString());
                        break;
                    default:
                        break;
                }
            }

        }

        // Adds this frame's duration to a shared static counter on every frame, whether or not the
        // back key was pressed.
        Common.s_chartBoostINterval += Time.deltaTime;
    }
    #endregion

    #region 自动功能
    /// <summary>
    /// 自动初始化顶部锚点
    /// </summary>
    protected void AutoInitTopAnchor()
    {
        // Picks the anchor on the edge where the ad sits. OnCheckAdTimer then compares its
        // pixelOffset.y with the ad height.
        mAdsReferenceAnchor = (GameObject.Find(mAdPos == Common.AdsPosition.Top ?
                                    "UI Root/Screen_Top" : "UI Root/Screen_Bottom")).GetComponent<UIAnchor>();
    }

    /// <summary>
    /// 自动添加一个事件屏蔽层
    /// </summary>
    protected void AutoInitEventMask()
    {
        if (mEventMask != null)
            GameObject.Destroy(mEventMask);

        // A depth-999 panel with a 9999 x 9999 box collider child covers the screen above ordinary
        // panels, so while active it swallows all touches. SetSceneTouchEnable switches its
        // GameObject on and off.
        mEventMask = NGUITools.AddChild<UIPanel>(GameObject.Find("UI Root"));
        mEventMask.name = "Event Mask";
        mEventMask.depth = 999;
        mEventMask.gameObject.SetActive(true);

        UIWidget widget = NGUITools.AddChild<UIWidget>(mEventMask.gameObject);
        BoxCollider widgetCollider = widget.gameObject.AddComponent<BoxCollider>();
        widgetCollider.size = new Vector3(9999f, 9999f);
    }

    /// <summary>
    /// 自动创建一个截图预制体
    /// </summary>
    protected virtual void AutoInitSnapShot()
    {
        // Any earlier snapshot object is destroyed first, so repeated calls leave only one.
        if (mSnapshot != null)
            GameObject.Destroy(mSnapshot.gameObject);

        GameObject snapShot = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Prefabs/Base/Snapshot") as GameObject);
        snapShot.name = "Snapshot";

        mSnapshot = snapShot.GetComponent<Snapshot>();

        // Closing the snapshot view leads through OnSnapshotClickClose into the overridable
        // OnNotifySnapshotClose.
        mSnapshot.OnClickClose += OnSnapshotClickClose;
    }

	/// <summary>
	/// 自动创建一个截图水印预制体
	/// </summary>
	protected virtual void AutoInitSnapShotWatermark()
	{
		if (mSnapshotWaterMark != null)
			GameObject.Destroy(mSnapshotWaterMark.gameObject);
		string prefabName = "UI/Prefabs/Base/SnapshotWaterMark";

		mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(prefabName) as GameObject);

		mSnapshotWaterMark.name = "SnapshotWaterMark";

		mSnapshotWaterMark.SetActive (false);
	}

    /// <summary>
    /// 场景加载是否完成检查
    /// </summary>
    protected void OnIsLoadingCheck()
    {
        if (LoadingScene.IsLoading == false)
        {
            if (mEventMask)
                mEventMask.gameObject.SetActive(false);

            // The repeat is cancelled before OnLoaded is called, so an override of OnLoaded cannot
            // trigger a second run.
            CancelInvoke("OnIsLoadingCheck");
            OnLoaded();
        }
    }

    /// <summary>
    /// 广告容器更新
    /// </summary>
    protected void AdsUpdate()
    {
        // Only bottom-side anchor names are passed, whatever mAdPos is.
        string[] uiRootPaths = new string[] { "Screen_Bottom", "Screen_BottomRight", "Screen_BottomLeft" };
        Common.SetUIAnchorOffsetByAds(uiRootPaths);
    }

    /// <summary>
    /// 检查广告的显示状况
    /// </summary>
    protected void OnCheckAdTimer()
    {
        // Decides whether the layout offset still has to follow the ad. Example for Bottom with a
        // visible ad 100 px tall: an offset of 40 is below 99, so an update is needed, and updates
        // stop once the offset reaches 99. If the ad is hidden and the offset is still 5, which is
        // above 1, updates resume to move content back. For Top the signs flip and the target is
        // about -100.
        float pixelYPos = mAdsReferenceAnchor.pixelOffset.y;

        bool needUpdate;
        if (mAdPos == Common.AdsPosition.Top)
            needUpdate = (pixelYPos > -Common.GetAdsRealSize().y + 1 && Common.IsAdsReallyVisible()) ||
                         (pixelYPos < -1 && Common.IsAdsReallyVisible() == false);
        else
            needUpdate = (pixelYPos < Common.GetAdsRealSize().y - 1 && Common.IsAdsReallyVisible()) ||
                         (pixelYPos > 1 && Common.IsAdsReallyVisible() == false);

        if (needUpdate)
        {
            // AdsUpdate is started at 0.03 s intervals only when it is not already repeating, and
            // cancelled when no update is needed, so at most one repeat is ever active.
            if (IsInvoking("AdsUpdate") == false)
            {
                InvokeRepeating("AdsUpdate", 0.03f, 0.03f);
            }
        }
        else
        {
            if (IsInvoking("AdsUpdate"))
            {
                CancelInvoke("AdsUpdate");
            }
        }
    }

    /// <summary>
    /// 拍照
    /// </summary>
    protected void OnClickTakePhoto()
    {
        // Cancelling first means quick repeated taps give one capture. Touch is blocked at once,
        // and DoSnapshot runs 0.15 s later.
        CancelInvoke("DoSnapshot");
        Invoke("DoSnapshot", 0.15f);
        SetSceneTouchEnable(false);
    }

    protected void OnSnapshotClickClose()
    {
        OnNotifySnapshotClose();
    }

    protected virtual void OnNotifySnapshotBefore()
    {
        // Ads, the AdsMask object and the click particles parented to the UI camera are removed so
        // they do not appear in the capture.
        HideAds();
		GameObject adMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
		if (adMask != null) {
			adMask.SetActive(false);
		}

        SetSceneTouchEnable(false);

        // 先删除已经存在的特效
        foreach (Transform trans in UICamera.mainCamera.transform)
        {
            if (trans.name == "general_Click(Clone)")
            {
                Destroy(trans.gameObject);
            }
        }
    }

    protected virtual void OnNotifySnapshotAfter()
    {
		GameObject adMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
		if (adMask != null) {
			adMask.SetActive(true);
		}


        // Touch comes back right after the capture, but ads are shown again only when the snapshot
        // is closed.
        SetSceneTouchEnable(true);
    }

    protected virtual void OnNotifySnapshotClose()
    {
        WJUtils.ReleaseLastScreenshot();

        // Main, P021, P013, P001_1 to P001_4 and P025 never get the banner back. ShowAds uses the
        // same list, and the two need to change together.
        if (GetPageNum() != PageNumber.Main && GetPageNum() != PageNumber.P021 && GetPageNum() != PageNumber.P013 && GetPageNum() != PageNumber.P001_1 && GetPageNum() != PageNumber.P001_2 && GetPageNum() != PageNumber.P001_3 && GetPageNum() != PageNumber.P001_4 && GetPageNum() != PageNumber.P025)
            Common.ShowAdsLastPos();


        // Common.ShowChartBoost runs on every snapshot close except on P008.
        if (GetPageNum() != PageNumber.P008)
            Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.Default);
    }

    protected virtual void OnNotityPurchased()
    {
        // After a purchase on P002, the Photo button is shown and reset to white when the spa
        // purchase check passes. OnNotityGetFree repeats this same step.
        if (Common.IsSpaPurchased() && QueryCurrentPage() == PageNumber.P002.ToString())
        {
            GameObject go = WJUtils.FindGameObjectByName(mGameMenu, "Photo");
            if (go != null)
            {
                go.SetActive(true);
                go.GetComponent<UISprite>().color = new Color(1, 1, 1);
            }
        }
    }

    protected virtual void OnNotityStoreClose()
    {
    }

    protected virtual void OnClickAds(int num)
    {

        // Click codes 1, 2 and 3 map to banner, interstitial and video click events. Any other
        // code is only logged.
        Debug.Log("PPFF Umeng: 点击广告: " + num);

        switch (num)
        {
            case 1:
                {
                    WJUtils.UmengEvent("clickBanner");
                }
                break;
            case 2:
                {
                    WJUtils.UmengEvent("clickInterstitial");
                }
                break;
            case 3:
                {
                    WJUtils.UmengEvent("clickVideo");
                }
                break;
            default:
                break;
        }

    }

    protected virtual void OnNotityInterstitialStop()
    {
        WJUtils.UmengEvent("watchInterstitial");
        Debug.Log("PPFF Umeng: Interstitial");
    }

    protected virtual void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        // Adds the score on every reward-video close, whatever rewarded holds.
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();

        if (Common.IsSpaPurchased() && QueryCurrentPage() == PageNumber.P002.ToString())
        {
            GameObject go = WJUtils.FindGameObjectByName(mGameMenu, "Photo");
            if (go != null)
            {
                go.SetActive(true);
                go.GetComponent<UISprite>().color = new Color(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// 找到该场景的序列名
    /// </summary>
    public string QueryCurrentPage()
    {
        return GetPageNum().ToString();
    }

    /// <summary>
    /// 创建游戏中间顶部菜单
    /// </summary>
    protected virtual void CreateGameMenu(string prefabName)
    {
        if (mGameMenu != null)
            GameObject.Destroy(mGameMenu);

        // The prefab goes under Screen_TopLeft and must contain children named Goback and Photo.
        // Their clicks are bound by method name, so the concrete class needs OnClickGoback, which
        // PMiniGame provides.
        mGameMenu = NGUITools.AddChild(GameObject.Find("UI Root/Screen_TopLeft"), Resources.Load(prefabName) as GameObject);

        mGameMenu.name = "GameMenu";


        WJUtils.FindGameObjectByName(mGameMenu, "Goback").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickGoback"));
        WJUtils.FindGameObjectByName(mGameMenu, "Photo").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickTakePhoto"));

    }

    /// <summary>
    /// 创建游戏弹出菜单
    /// </summary>
    protected virtual void CreatePopupMenu()
    {
        if (mPopupMenu != null)
            GameObject.Destroy(mPopupMenu);

        mPopupMenu = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Base/Prefabs/PopupMenu") as GameObject);
        mPopupMenu.name = "PopupMenu";

        // The popup's photo action calls DoSnapshot directly, without the 0.15 s delay or the
        // early touch block used by OnClickTakePhoto.
        mPopupMenu.GetComponent<PopupMenu>().OnClickTakePhoto += DoSnapshot;
        mPopupMenu.GetComponent<PopupMenu>().OnClickGoHome += ClickGoHome;
    }

    /// <summary>
    /// 执行截图
    /// </summary>
    protected virtual void DoSnapshot()
    {
        OnNotifySnapshotBefore();

        Common.PlaySoundEffect("Common:009");

		// The capture happens between the Before and After hooks, so ads, the ad mask and click
		// effects are hidden at that moment and touch is blocked.
		captureTex = WJUtils.CaptureScreenWithWaterMark3D(texturePath, false, -1);

        LBSnapshot.Current.ShowSnapshot(captureTex);

        OnNotifySnapshotAfter();

        WJUtils.UmengEvent("useCamera");
    }

    /// <summary>
    /// 点击Go Home按钮
    /// </summary>
    protected virtual void ClickGoHome()
    {
        GotoScene(PageNumber.P021.ToString());
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    protected void ShowAds()
    {
        // Pages outside the excluded list show the ad at mAdPos.
        if (GetPageNum() != PageNumber.Main && GetPageNum() != PageNumber.P021 && GetPageNum() != PageNumber.P013 && GetPageNum() != PageNumber.P001_1 && GetPageNum() != PageNumber.P001_2 && GetPageNum() != PageNumber.P001_3 && GetPageNum() != PageNumber.P001_4 && GetPageNum() != PageNumber.P025)
        {
            Debug.Log("有广告");
            Common.ShowAds(mAdPos);
            // Checks the ad layout every 0.25 s after a 0.1 s start. This keeps running until the
            // object is destroyed.
            InvokeRepeating("OnCheckAdTimer", 0.1f, 0.25f);
        }
    }

    /// <summary>
    /// 隐藏广告
    /// </summary>
    protected void HideAds()
    {
        WJUtils.HideAds();
    }

    /// <summary>
    /// 打开场景中多点触控
    /// </summary>
    protected void OpenTheMultiTouch()
    {
        // Affects only UICameras active when this is called, since FindObjectsOfType skips
        // inactive objects.
        UICamera[] uicameras = FindObjectsOfType<UICamera>();
        for (int i = 0; i < uicameras.Length; ++i)
        {
            uicameras[i].allowMultiTouch = true;
        }
    }

    /// <summary>
    /// 关闭场景中多点触控
    /// </summary>
    protected void CloseTheMultiTouch()
    {
        UICamera[] uicameras = FindObjectsOfType<UICamera>();
        for (int i = 0; i < uicameras.Length; ++i)
        {
            uicameras[i].allowMultiTouch = false;
        }
    }

    /// <summary>
    /// 按指定的持续时间(duration) 移动摄像机
    /// </summary>
    /// <param name="dest">目的地</param>
    /// <param name="duration">持续时间(s)</param>
    /// <param name="callback">移动完成后的回调</param>
    /// <param name="ease">速率</param>
    public void MoveCamera(GameObject dest, float duration, TweenCallback callback = null, Ease ease = Ease.Linear)
    {
        // Kills any running camera tweens first, so the new move does not fight an old one.
        // Position and rotation tween together, and the callback fires when the rotation finishes.
        DOTween.Kill(Camera.main.transform, false);
        // 位移
        Camera.main.transform.DOMove(dest.transform.position, duration).SetEase(ease);
        // 旋转
        Camera.main.transform.DORotateQuaternion(dest.transform.rotation, duration).SetEase(ease).OnComplete(callback);
    }

    #endregion

    #region 公用导航功能
    /// <summary>
    /// Hides ads, starts the load through the loading scene (named "LoadingScene" by default) with
    /// a 0.3 s argument, then blocks touch so the outgoing scene gets no more input.
    /// </summary>
    public void GotoScene(string sceneName, string loadingSceneName = "LoadingScene")
    {
        // 屏蔽广告
        HideAds();

        LoadingScene.GotoScene(sceneName, loadingSceneName, 0.3f);

        SetSceneTouchEnable(false);
    }
    /// <summary>
    /// 点击事件屏蔽层的开关
    /// </summary>
    public void SetSceneTouchEnable(bool enable)
    {
        // Passing true hides the mask and false shows it. AutoInitEventMask must have run first,
        // since mEventMask is used without a null check.
        mEventMask.gameObject.SetActive(!enable);
		Debug.Log("Find" + mEventMask.gameObject.activeSelf);
    }

    #endregion
}
