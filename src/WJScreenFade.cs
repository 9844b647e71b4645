/*
 * Full-screen fades are shown by a prefab that holds its own camera and a child quad named
 * _ScreenFade. The static ShowScreenFade instantiates the prefab at the given camera depth and
 * fills in the settings. Start then sizes the quad, to cover the screen with an optional texture,
 * and starts the fade. The quad's alpha is animated with iTween, and the callback runs after an
 * optional wait. The object stays alive until Release, and the instance ShowScreenFade can run
 * another fade on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WJScreenFade : MonoBehaviour
{
	Color m_fadeColor;				//渐变的颜色
	Texture2D m_texture;			//背景图片
	float m_rotationZ;				//渐变背景图片的角度
	float m_fadeTime;				//渐变时间
	float m_waitTime;				//图背景是黑屏时间
	FadeMode m_fadeMode;			//渐变的类型
	OnCompleteDelegate m_onComplete;//渐变完成返回的回调



	#region Unity virtual function
	// Use this for initialization
	void Start()
	{	
		// Start runs before the first frame update, after the static ShowScreenFade has already
		// assigned the fields read here.
		DoFadeInit();
	}

	#endregion

	//创建前的初始化
	void DoFadeInit()
	{
		GameObject tempObject = transform.Find("_ScreenFade").gameObject;
		Transform tempTransform = tempObject.transform;
		if(m_texture != null)
		{
			tempObject.GetComponent<Renderer>().material.mainTexture = m_texture;
			
			// A quarter turn swaps which screen side the texture's width must match.
			bool isRotation = (m_rotationZ == 90|| m_rotationZ == -90 || m_rotationZ == 270 || m_rotationZ == -270);
			float tr = (float)m_texture.width/(float)m_texture.height;
			float sr1 = (float)Screen.width/(float)m_texture.width;
			float sr2 = (float)Screen.height/(float)m_texture.height;
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			if(isRotation)
			{
				sr1 = (float)Screen.height/(float)m_texture.width;
				sr2 = (float)Screen.width/(float)m_texture.height;

				screenWidth = Screen.height;
				screenHeight = Screen.width;
			}
			float imageWidth,imageHeight;
			
			
			// The side with the larger screen-to-texture ratio is fitted and the other overflows,
			// so the screen is covered. For a 1920 by 1080 screen and a 1024 by 768 texture, sr1
			// is 1.875 and sr2 is 1.406, giving a 1920 by 1440 image.
			if(sr1 > sr2)
			{
				imageWidth = screenWidth;

				imageHeight = imageWidth/tr;
			}
			else
			{
				imageHeight = screenHeight;

				imageWidth = imageHeight*tr;

			}
			// Half of the overflow in pixels is added on each side; in the example above offHeight
			// is 180.
			float offWidth = (imageWidth-Screen.width)/2;
			float offHeight = (imageHeight-Screen.height)/2;
			// Screen points lying outside the screen by the overflow are converted to local space;
			// their difference is the quad's local width and height.
			Vector3 ul = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(-offWidth,-offHeight,0)));

			Vector3 lr = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width+offWidth),(Screen.height+offHeight),0))); 
			float w = lr.x - ul.x;
			float h = lr.y - ul.y;
			tempTransform.localScale = new Vector3(w,h,1);	
			
			// Rotation is applied in the quad's own axes after scaling, which is why the fit above
			// swaps the screen dimensions.
			tempTransform.localRotation = Quaternion.Euler(0, 0, m_rotationZ);

		}
		else
		{
			tempObject.GetComponent<Renderer>().material.mainTexture = null;
			// Without a texture the quad shows only the fade colour at a fixed 25 by 20 scale.
			tempTransform.localScale = new Vector3(25,20,1);	
		}
		
		DoFade();
		
		
	}
	
	//渐变显示
	void DoFade()
	{
		GameObject tempObject = transform.Find("_ScreenFade").gameObject;
		Color tempColor = m_fadeColor;

		// FadeIn raises alpha from 0 to 1 and FadeOut lowers it from 1 to 0. iTween calls
		// OnFadeComplete on this object by name when done.
		if( m_fadeTime > 0 )	//渐变
		{
			if( m_fadeMode == FadeMode.FadeIn )
			{
				tempColor.a = 0;
				tempObject.GetComponent<Renderer>().material.color = tempColor;
				//用iTween制作渐变动画
				iTween.FadeTo(tempObject, iTween.Hash("amount",1, "time",m_fadeTime, "oncomplete","OnFadeComplete","oncompletetarget",gameObject));
			}
			else
			{
				tempColor.a = 1;
				tempObject.GetComponent<Renderer>().material.color = tempColor;
				//用iTween制作渐变动画
				iTween.FadeTo(tempObject, iTween.Hash("amount",0, "time",m_fadeTime, "oncomplete","OnFadeComplete","oncompletetarget",gameObject));
			}
		}
		else //直接改变
		{
			// With a time of zero or less, alpha jumps to its end value; the coroutine still waits
			// m_waitTime before calling back.
			tempColor.a = (m_fadeMode == FadeMode.FadeIn)?1:0;
			tempObject.GetComponent<Renderer>().material.color = tempColor;
			// The coroutine is started by name, so this string must match the method name.
			StartCoroutine("DelayInvokeCallback");
		}
	}

	//渐变完成后回调
	void OnFadeComplete()
	{
		if( m_onComplete != null )
		{
			// With no callback nothing happens; a positive wait delays the callback through the
			// same coroutine.
			if( m_waitTime > 0 )
			{
				StartCoroutine("DelayInvokeCallback");
			}
			else
			{
				m_onComplete(this);
			}

		}
		
	}

	/// <summary>
	/// 延时执行回调
	/// </summary>
	IEnumerator DelayInvokeCallback( )
	{
		// WaitForSeconds runs on scaled time, so a Time.timeScale of 0 holds the callback back.
		yield return new WaitForSeconds(m_waitTime);
		if( m_onComplete != null )
		{
			m_onComplete(this);
		}
	}
	/// <summary>
	///	创建一个渐变对象
	/// </summary>
	static WJScreenFade CreateScreenFadeObject(float cameraDepth)
	{
		// The prefab must carry a Camera and this component and have a child named _ScreenFade.
		GameObject obj = Instantiate(Resources.Load("Prefabs/_CameraScreenFade")) as GameObject;

		obj.GetComponent<Camera>().depth = cameraDepth;

		return obj.GetComponent<WJScreenFade>();
	}

	/// <summary>
	/// 释放本对象
	/// </summary>
	public void Release()
	{
		// The whole prefab instance, camera included, is destroyed; callers can reach it through
		// the callback's fade argument.
		GameObject.Destroy(this.gameObject);
	}

	public enum FadeMode
	{
		FadeIn,
		FadeOut
	}

	public delegate void OnCompleteDelegate(WJScreenFade fade);

	/// <summary>以指定颜色为背景 展示渐变效果</summary>
	/// <param name="mode">渐变模式</param>
	/// <param name="color">渐变的颜色背景</param>
	/// <param name="time">渐变时间</param>
	/// <param name="onComplete"> 回调函数</param>
	/// <param name="cameraDepth"> 渐变效果相机遮罩 </param>
	public static WJScreenFade ShowScreenFade(FadeMode mode, Color color, float time, OnCompleteDelegate onComplete, float cameraDepth = 100)
	{
		// The colour-only form uses no texture, no rotation and no wait before the callback.
		return ShowScreenFade(mode, color, null, 0, time, 0, onComplete, cameraDepth);
	}

	/// <summary> 以指定的图片为背景 展示渐变效果</summary>
	/// <param name="mode"> 渐变模式</param>
	/// <param name="color"> 渐变的颜色背景</param>
	/// <param name="texture"> 背景图</param>
	/// <param name="rotationZ"> 背景图旋转角度</param>
	/// <param name="time"> 渐变时间</param>
	/// <param name="onComplete"> 回调函数</param>
	/// <param name="cameraDepth"> 渐变效果相机遮罩 </param>
	public static WJScreenFade ShowScreenFade(FadeMode mode, Color color, Texture2D texture, float rotationZ, float time, float waitTime, OnCompleteDelegate onComplete, float cameraDepth = 100)
	{
		// Fields are set right after instantiation, before Start runs, so the first fade uses
		// them.
		WJScreenFade fade = CreateScreenFadeObject(cameraDepth);
		fade.m_fadeColor = color;
		fade.m_texture = texture;
		fade.m_rotationZ = rotationZ;
		fade.m_fadeTime = time;
		fade.m_waitTime = waitTime;
		fade.m_onComplete = onComplete;
		fade.m_fadeMode = mode;
		return fade;
	}
	
	/// <summary>
	/// Shows the screen fade.(运行时不需要暂停关卡的情况下可以调用)
	/// </summary>
	/// <returns>The screen fade.</returns>
	/// <param name="mode">Mode.</param>
	/// <param name="onComplete">On complete.</param>
	/// <param name="time">Time.</param>
	public void ShowScreenFade(WJScreenFade.FadeMode mode, WJScreenFade.OnCompleteDelegate onComplete = null, float time = -1)
	{
		// Only DoFade runs again, so the quad keeps its earlier size, texture and wait time. A
		// time of -1 keeps the previous fade time.
		m_fadeMode = mode;
		m_onComplete = onComplete;
		if( time != -1 ) m_fadeTime = time;
		DoFade();
	}
}
