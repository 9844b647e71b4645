/*
 * Captures a camera's view into a cached screen-sized RenderTexture and copies it into a cached
 * Texture2D, which every later call reuses as shared static state. Watermarking shows that capture
 * in an NGUI template, renders the UI camera back into the same textures and hands the result to a
 * callback. Clipping re-reads part of the render texture, and saving writes the cached texture out
 * as PNG. CaptureScreen must run first, and AppendWatermarkTemplate only arms a timer that
 * LateUpdateAppendWatermark, called each frame, completes.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 屏幕截图
/// CaptureScreen(bool isTransparent=false,int cullingMask=-1) 截取屏幕，函数返回值为Texture2D对象
/// 
/// AppendWatermark 追加水印，接受增加水印的游戏对象
/// 
/// SaveLastScreenshot(string toFileNameFullPath,bool isTransparent=false)保存截图文件
/// (保存的是上次调用CaptureScreen的结果，如果以前没有调用CaptureScreen，则最截图保存失败)
/// </summary>
public class Screenshot
{
	public delegate void EventAppendWatermarkOver(Texture2D resultTexture);

	//截图缓存
	static RenderTexture s_lastCSRender = null;
	/// <summary>
	/// Every capture, clip and watermark returns this same object, so a caller's reference is
	/// overwritten by the next capture, or destroyed when the screen size changes or a clip runs.
	/// </summary>
	static public Texture2D s_lastCSTexture = null;
	static string s_lastCSFromFileName = null;

	/// <summary>
	/// Only one watermark request can be pending, because a new AppendWatermarkTemplate call
	/// replaces this state.
	/// </summary>
	static AppendWatermarkInfo s_watermarkInfo = new AppendWatermarkInfo();

	class AppendWatermarkInfo{
		public bool NeedAppendWatermark;
		public GameObject CurWatermarkTemp;
		/// <summary>
		/// Overwritten by AppendWatermarkTemplate's waitTime, so this default only shows before the
		/// first request.
		/// </summary>
		public float WaitTime = 1f;
		/// <summary>
		/// Holds the UI camera depth from before the request so that completing or replacing the
		/// request can restore it.
		/// </summary>
		public float UICameraDepth;


		public Screenshot.EventAppendWatermarkOver OnAppendWatermarkOver;
	}

	//获取NGUI对象中  用于实现截图功能 的子Texture对象
	static private UITexture GetWatermarkTemplateTexture(GameObject watermarkTemplate){
		// Returns null for a null template, or when the "Texture" child or its UITexture is
		// missing; the last two cases also log an error.
		UITexture texture = null;
		if(watermarkTemplate)
		{
			GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(watermarkTemplate, "Texture");
			if(obj != null)
			{
				texture = obj.GetComponent<UITexture>();
				if(texture == null){
					Debug.LogError("Error Watermark Template!");
				}
			}else{
				Debug.LogError("Error Watermark Template!");
			}
		}	
		return texture;
	}

	[System.Obsolete("Please use AppendWatermarkTemplate instead")]
	public static void AppendWatermarkBegin(GameObject watermarkTemplate){
		UITexture texture = GetWatermarkTemplateTexture (watermarkTemplate);

		texture.mainTexture = s_lastCSTexture;		
		// Sizing through Pixel2Ngui makes the widget cover as many NGUI units as the capture has
		// pixels.
		texture.width = (int)Pixel2Ngui (s_lastCSTexture.width);
		texture.height = (int)Pixel2Ngui (s_lastCSTexture.height);
		watermarkTemplate.SetActive (true);
	}

	[System.Obsolete("Please use AppendWatermarkTemplate instead")]
	public static Texture2D AppendWatermark(GameObject watermarkTemplate){
		Camera camera = UICamera.mainCamera;
		// Renders the UI camera, which now shows the template, into the capture's render texture
		// and reads it back, overwriting the cached capture.
		camera.targetTexture = s_lastCSRender;
		camera.Render();
		camera.targetTexture = null;
		RenderTexture.active = s_lastCSRender;
		s_lastCSTexture.ReadPixels(new Rect(0,0,s_lastCSRender.width,s_lastCSRender.height),0,0);
		s_lastCSTexture.Apply();
		RenderTexture.active = null;

		watermarkTemplate.SetActive (false);

		return s_lastCSTexture;
	}


	/// <summary>
	/// Completes the pending request by counting WaitTime down by deltaTime on each call. For
	/// example, with waitTime 0.1 and deltaTime 0.03, four calls bring it to -0.02 and the fifth
	/// call renders. The test is strict, so a WaitTime of exactly 0 still takes one decrement
	/// first.
	/// </summary>
	public static void LateUpdateAppendWatermark(){
		if (s_watermarkInfo.NeedAppendWatermark) {
			if (s_watermarkInfo.WaitTime < 0f) {
				s_watermarkInfo.NeedAppendWatermark = false;

				Camera camera = UICamera.mainCamera;
				camera.targetTexture = s_lastCSRender;

				camera.Render ();

				camera.targetTexture = null;
				camera.depth = s_watermarkInfo.UICameraDepth;

				RenderTexture.active = s_lastCSRender;
				s_lastCSTexture.ReadPixels (new Rect (0, 0, s_lastCSRender.width, s_lastCSRender.height), 0, 0);
				s_lastCSTexture.Apply ();
				RenderTexture.active = null;

				s_watermarkInfo.CurWatermarkTemp.SetActive (false);

				// The callback gets the shared cached texture rather than a copy.
				if (s_watermarkInfo.OnAppendWatermarkOver != null) {
					s_watermarkInfo.OnAppendWatermarkOver (s_lastCSTexture);
				}
			} else {
				s_watermarkInfo.WaitTime -= Time.deltaTime;
			}
		}

	}

	/// <summary>
	/// Cancels any earlier request by hiding its template and restoring the camera depth. It then
	/// lowers the UI camera to cameraDepth until the request completes. Without a prior capture it
	/// clears the state and returns without calling the callback.
	/// </summary>
	public static void AppendWatermarkTemplate(GameObject watermarkTemplate,Screenshot.EventAppendWatermarkOver callback,float waitTime = 0.1f,int cameraDepth=-10){
		if (s_watermarkInfo.CurWatermarkTemp != null) {
			s_watermarkInfo.CurWatermarkTemp.SetActive (false);
		}
		if (s_watermarkInfo.NeedAppendWatermark) {
			UICamera.mainCamera.depth = s_watermarkInfo.UICameraDepth;
		}

		s_watermarkInfo.CurWatermarkTemp = null;

		if (s_lastCSRender == null || s_lastCSTexture == null) {
			Debug.LogError ("Please use CaptureScreen before call me!");

			s_watermarkInfo.WaitTime = 0f;
			s_watermarkInfo.NeedAppendWatermark = false;
			s_watermarkInfo.OnAppendWatermarkOver = null;
			return;
		}

		s_watermarkInfo.OnAppendWatermarkOver = callback;
		s_watermarkInfo.CurWatermarkTemp = watermarkTemplate;
		s_watermarkInfo.WaitTime = waitTime;
		s_watermarkInfo.NeedAppendWatermark = true;
		s_watermarkInfo.UICameraDepth = UICamera.mainCamera.depth;

		UICamera.mainCamera.depth = cameraDepth;


		UITexture texture = GetWatermarkTemplateTexture (s_watermarkInfo.CurWatermarkTemp);	
		texture.mainTexture = s_lastCSTexture;		
		texture.width = (int)Pixel2Ngui (s_lastCSTexture.width);
		texture.height = (int) Pixel2Ngui (s_lastCSTexture.height);
		s_watermarkInfo.CurWatermarkTemp.SetActive (true);
	}

	/// <summary>
	/// 以主摄像机为观察点生成截图   并生成一个3D沾贴图的平面 悬浮在摄像机窗口的右下角上   截图完成后该平面会自动销毁
	/// </summary>
	/// <param name="texResPath">水印贴图的资源路径.</param>
	/// <param name="isTransparent">If set to <c>true</c> is transparent.</param>
	/// <param name="cullingMask">Culling mask.</param>
	public static Texture2D CaptureScreenWithWaterMark3D(string texResPath,bool isTransparent = false,int cullingMask=-1){
		Camera camera = null;
		GameObject watermarkQual = null;

		Texture2D snapshot = null;

		camera = Camera.main;

		// The loaded texture supplies both the plane's image and its size, and it is unloaded once
		// the capture is taken.
		snapshot = Resources.Load<Texture2D> (texResPath);

		watermarkQual = WJUtils.InstantiatePrefab("Prefabs/WaterMark3D", camera.gameObject);
		watermarkQual.GetComponent<MeshRenderer>().material.mainTexture = snapshot;

		// Just past the near clip plane, so the plane sits in front of the scene and inside the
		// view.
		float fDisToModel = camera.nearClipPlane + 0.01f;
		// Projects a point one NGUI unit right of the screen centre into camera-local space; its x
		// is how wide one NGUI unit is at that depth.
		float fUnitScale = camera.transform.worldToLocalMatrix.MultiplyPoint(camera.ScreenToWorldPoint(new Vector3(Screen.width*0.5f + WJUtils.Ngui2Pixel(1f), Screen.height*0.5f, fDisToModel))).x;
		watermarkQual.transform.localScale = new Vector3(snapshot.width*fUnitScale, snapshot.height*fUnitScale, 1f);
		// Centring the plane half its size in from the right and bottom edges puts it in the
		// bottom-right corner.
		watermarkQual.transform.position = camera.ScreenToWorldPoint(new Vector3(Screen.width-WJUtils.Ngui2Pixel((float)snapshot.width)*0.5f, WJUtils.Ngui2Pixel((float)snapshot.height)*0.5f, fDisToModel));

		// The plane is present during this render; it is destroyed only after the capture has been
		// read.
		Texture2D mainBg = CaptureScreen(isTransparent, cullingMask);
		Resources.UnloadAsset (snapshot);
		GameObject.Destroy (watermarkQual);
		return mainBg;

	}


	/// <summary>
	/// 以主摄像机为观察点生成截图
	/// </summary>
	/// <param name="isTransparent">If set to <c>true</c> is transparent.</param>
	/// <param name="cullingMask">Culling mask.</param>
	public static Texture2D CaptureScreen(bool isTransparent=false,int cullingMask = -1)
	{  
		if (Camera.main == null) {
			Debug.Log ("WJUtils CaptureScreen: not found the mainCamera.");
			return null;
		}

		return CaptureScreen (Camera.main, isTransparent, cullingMask);

	}

	//参数是下标是从0开始
	public static Texture2D ClipCaptureScreenTexture(int x,int y,int w,int h){
		if (s_lastCSRender == null || s_lastCSTexture == null) {
			Debug.LogError ("Please use CaptureScreen before call me!");
			return null;
		}

		// Destroys the previous texture, so earlier returned references become invalid.
		GameObject.Destroy (s_lastCSTexture);

		s_lastCSTexture = new Texture2D (w,h,TextureFormat.RGB24,false);

		RenderTexture.active = s_lastCSRender;

		s_lastCSTexture.ReadPixels(new Rect(x,y, w, h),0,0);
		s_lastCSTexture.Apply();
		RenderTexture.active = null;

		return s_lastCSTexture;

	}


	/// <summary>
	/// 以指定摄像机为视点对屏幕进行截图
	/// 截屏来源于按照所给摄像机的拍到的画面  
	/// </summary>
	public static Texture2D CaptureScreen(Camera camera,bool isTransparent=false,int cullingMask = -1)
	{
		// Clearing this makes SaveLastScreenshot encode the fresh texture.
		s_lastCSFromFileName = null;

		int oldCullingMask = -1;
		// A cullingMask of -1 keeps the camera's own mask. Any other value is swapped in for this
		// render and restored afterwards.
		if (cullingMask != -1) {
			Debug.Log (" cullingMask  "+cullingMask);
			oldCullingMask = camera.cullingMask;
			camera.cullingMask = cullingMask;
		}
		Debug.Log (" camera.cullingMask  "+camera.cullingMask);

		// Rebuilt when the screen size changes, like the texture below.
		if (s_lastCSRender != null && (s_lastCSRender.width != Screen.width || s_lastCSRender.height != Screen.height)) {
			s_lastCSRender.Release ();
			GameObject.Destroy (s_lastCSRender);
			s_lastCSRender = null;
		}
		if (s_lastCSRender == null) {
			s_lastCSRender = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.Default, RenderTextureReadWrite.sRGB);
		}

		// The cached texture is reused whenever its size matches, so isTransparent only matters
		// when a texture is created, and an RGB24 texture stays RGB24.
		if (s_lastCSTexture != null) {
			if (s_lastCSTexture.width != Screen.width || s_lastCSTexture.height != Screen.height) {
				GameObject.Destroy (s_lastCSTexture);
				s_lastCSTexture = null;
			}
		}

		if (s_lastCSTexture == null) {
			s_lastCSTexture = new Texture2D(Screen.width, Screen.height, (isTransparent==true)? TextureFormat.RGBA32:TextureFormat.RGB24, false);
			s_lastCSTexture.wrapMode = TextureWrapMode.Clamp;
		}

		camera.targetTexture = s_lastCSRender;
		camera.Render ();
		// Resetting the target lets the camera draw to the screen again. ReadPixels reads from
		// RenderTexture.active, which is why that is set next.
		camera.targetTexture = null;
		RenderTexture.active = s_lastCSRender;
		s_lastCSTexture.ReadPixels (new Rect (0, 0, s_lastCSRender.width, s_lastCSRender.height), 0, 0);
		s_lastCSTexture.Apply ();
		RenderTexture.active = null;

		if (cullingMask != -1) {
			camera.cullingMask = oldCullingMask;
		}

		return s_lastCSTexture;

	}

	//Pixels 转 NGUI坐标大小
	public static float Pixel2Ngui(float pixel){
		UIRoot root = WJNGUITools.GetActiveUIRoot();
		if (root == null) {
			Debug.Log("Pixel2Ngui: not found UIRoot.");
			return pixel;
		}
		return pixel*(root.pixelSizeAdjustment);
	}

	//保存最后的截图
	public static bool SaveLastScreenshot(string toFileNameFullPath,bool isTransparent=false){
		// A recorded source file takes priority and is copied over any existing target. Otherwise
		// the cached texture is encoded as PNG. With neither, nothing is written and the method
		// returns false.
		if (s_lastCSFromFileName != null) {
			File.Copy (s_lastCSFromFileName, toFileNameFullPath, true);
			return true;
		} else if (s_lastCSTexture != null) {
			File.WriteAllBytes (toFileNameFullPath, s_lastCSTexture.EncodeToPNG ());
			return true;
		}

		return false;
	}

	//保存最后的截图  返回值为最终文件路径
	public static string SaveLastScreenshot(bool isTransparent=false){
		// The name is appended with no separator, so the folder string must end with one; each
		// call overwrites the same file.
		string toFileNameFullPath = GetTemporaryFolderPath()+ "screenshot.png";
		if (SaveLastScreenshot (toFileNameFullPath, isTransparent)) {
			return toFileNameFullPath;
		}

		return null;
	}

	//获取缓存目录
	public static string GetTemporaryFolderPath(){
		return WJUtils.CallAction_Retstr (40,string.Empty);
	}

	//保存最后的截图到系统相册  folderName 为相册名，如果为空，则放到system默认相册
	public static void SaveLastScreenshotToSystemAlbum(string folderName=""){
		//确定目录
		string path = WJUtils.CallAction_Retstr (5, folderName);
		//保存文件
		string dstFile = Path.Combine (path, WJUtils.GetSystemYMDHMS()+ ".png");

		// Returns without notifying when no screenshot could be written.
		if (!SaveLastScreenshot(dstFile, false)) {
			return;	
		}
		//通知系统相册
		WJUtils.CallAction_Void (17, dstFile);
		WJUtils.CallAction_Void (34,string.Empty);
	}
}
