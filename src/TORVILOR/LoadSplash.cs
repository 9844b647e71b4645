/*
 * A launch image is shown as a full-screen splash while other loading happens. Show creates a
 * persistent GameObject whose Awake adds a camera at depth 99 and a quad that fills its view. The
 * quad is textured with the PNG from StreamingAssets whose aspect and width best match the screen.
 * Only one splash may be active at a time: Show refuses a second one. Hide starts a fade-out that
 * destroys the object and its texture. The subfolder passed to Show is held statically so that
 * Awake can read it.
 */
using UnityEngine;

using System.IO;
using System.Collections.Generic;
using DG.Tweening;


namespace TORVILOR
{
	public class LoadSplash : MonoBehaviour
	{
		//all launch image config
		private class LaunchImage
		{
			public string Name;
			/// <summary>
			/// Width and Height are the image's pixel size; only their ratio and Width are used
			/// when choosing an image.
			/// </summary>
			public float Width;
			public float Height;
			
			public LaunchImage(string name, float w, float h)
			{
				Name = name;
				Width = w;
				Height = h;
			}
		}

		/// <summary>
		/// Subfolder under StreamingAssets. It is set before AddComponent because Awake, which
		/// loads the texture, runs inside that call.
		/// </summary>
		static private string sLastSplashPath;
		/// <summary>
		/// The active splash. While it is set Show logs an error and does nothing; Hide clears it.
		/// </summary>
		static LoadSplash sLastStaticSplash = null;
		private GameObject mSplashQuad;



		static public void Show(string splashPath = "")
		{
			if (sLastStaticSplash)
			{
				Debug.LogError("仅能存在一个静态Splash!");
				return;
			}

			sLastSplashPath = splashPath;
			// AddComponent runs Awake immediately, so the camera, quad and texture exist when Show
			// returns.
			sLastStaticSplash = (new GameObject("__StaticSplash__")).AddComponent< LoadSplash >();

		}

		static public void Hide()
		{
			if(sLastStaticSplash)
			{
				// The reference is cleared at once while the fade is still running, so Show can
				// create a new splash during the old one's fade.
				sLastStaticSplash.Fadeout();
				sLastStaticSplash = null;
			}
			else
			{
				Debug.LogError("需要先调用StaticSplash.Show");
			}
		}
	
		void Awake()
		{
			
			DontDestroyOnLoad(gameObject);
			transform.position = Vector3.one * 1000.0f;
			
			Camera cam = gameObject.AddComponent< Camera >();
			cam.clearFlags = CameraClearFlags.SolidColor;
			// Depth 99 draws this camera after any camera with a lower depth.
			cam.depth = 99.0f;
			
			Mesh mesh = new Mesh();
			mesh.vertices = new Vector3[]{
				new Vector3(-0.5f, -0.5f, 0.0f),
				new Vector3(-0.5f, 0.5f, 0.0f),
				new Vector3(0.5f, 0.5f, 0.0f),
				new Vector3(0.5f, -0.5f, 0.0f)
			};
			
			// Two triangles make a unit quad centred on the origin, and the UVs map its corners to
			// the texture corners.
			mesh.triangles = new int[]{0, 1, 2, 0, 2, 3};
			
			mesh.uv = new Vector2[]{
				Vector2.zero,
				new Vector2(0.0f, 1.0f),
				Vector2.one,
				new Vector2(1.0f, 0.0f)
			};
			
			//see UnityEngine.SplashScreen.Draw.
			Vector3 size = cam.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 1.0f));
			// The top-right viewport corner at distance 1, expressed in local space, is the
			// half-extent of the view. Doubling it gives the full view size at z 1, where the quad
			// sits.
			size = transform.worldToLocalMatrix.MultiplyPoint(size);
			size *= 2;
			size.z = 1.0f;
			
			mSplashQuad = new GameObject("__splashQuad");
			mSplashQuad.AddComponent<MeshFilter>().mesh = mesh;
			mSplashQuad.AddComponent<MeshRenderer>().material = new Material(Shader.Find("LBShader/Color"));
			mSplashQuad.transform.parent = transform;

			mSplashQuad.transform.localRotation = Quaternion.identity;
			mSplashQuad.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);

			Texture2D texture = LoadSplashTexture();
			mSplashQuad.GetComponent<MeshRenderer>().material.mainTexture = texture;

			if(texture)
			{
				// The larger ratio makes the image cover the view and crop the overflow. For a
				// view of 1.78 by 1.0 and a 640 by 1136 image, the scale is 1.78/640, so the quad
				// is 1.78 by 3.16.
				float scale = Mathf.Max(size.y / texture.height, size.x / texture.width);
				mSplashQuad.transform.localScale = new Vector3(texture.width, texture.height) * scale;
			}
			else
			{
				// Without a texture the quad is stretched to exactly fill the view.
				mSplashQuad.transform.localScale = size;
			}
		}

		private Texture2D LoadSplashTexture()
		{
			int width = Screen.width;
			int height = Screen.height;
			List<LaunchImage> imageConfig = new List<LaunchImage>();
			imageConfig.Add(new LaunchImage("Default", 320, 480));
			imageConfig.Add(new LaunchImage("Default@2x", 640, 960));
			imageConfig.Add(new LaunchImage("Default-568h@2x", 640, 1136));
			imageConfig.Add(new LaunchImage("Default-667h@2x", 750, 1334));
			imageConfig.Add(new LaunchImage("Default-Landscape", 1024, 768));
			imageConfig.Add(new LaunchImage("Default-Landscape@2x", 2048, 1536));
			imageConfig.Add(new LaunchImage("Default-Landscape@3x", 2048, 1152));
			imageConfig.Add(new LaunchImage("Default-Landscape@4x", 2436, 1125));
			imageConfig.Add(new LaunchImage("Default-Portrait", 768, 1024));
			imageConfig.Add(new LaunchImage("Default-Portrait@2x", 1536, 2048));
			imageConfig.Add(new LaunchImage("Default-Portrait@3x", 1152, 2048));
			// This orientation-based name is used only when no entry passes the aspect test below.
			string name = (width > height ? "Default-Landscape" : "Default-Portrait");
			
			List<LaunchImage> passList = new List<LaunchImage>();
			float aspect = (float)width / (float)height;
			Debug.Log("******: " + aspect);
			foreach (LaunchImage image in imageConfig)
			{
				// Only images whose aspect is within 0.3 of the screen's are kept. For a 1334 by
				// 750 screen (1.779), Landscape@3x (1.778) passes, while Landscape (1.333) and
				// Landscape@4x (2.165) fail.
				if (Mathf.Abs(image.Width / image.Height - aspect) < 0.3f)
				{
					passList.Add(image);
					Debug.Log("PPFF passList: " + image.Name);
				}
			}
			
			LaunchImage useImage = null;
			foreach (LaunchImage image in passList)
			{
				if (useImage == null)
				{
					useImage = image;
					continue;
				}
				
				// Among the remaining images, the one whose width is closest to the screen width
				// wins; height is not compared.
				if (Mathf.Abs(image.Width / width - 1) < Mathf.Abs(useImage.Width / width - 1))
				{
					useImage = image;
				}
			}
			
			if (useImage != null)
			{
				name = useImage.Name;
			}
			
			Debug.Log("PPFF: " + name);
			Debug.Log("PPFF Scene: " + width + " " + height);
			Debug.Log("PPFF aspect: " + aspect);
			
			
			// A 2-by-2 placeholder; LoadImage resizes it to the decoded PNG.
			Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
			
			// The path is StreamingAssets/[subfolder/]name.png.
			string path = Path.Combine(Application.streamingAssetsPath, (string.IsNullOrEmpty(sLastSplashPath) ? "" : sLastSplashPath + "/") + name + ".png");
			if (path.Contains("://"))
			{
				WWW www = new WWW(path);
				float st = Time.realtimeSinceStartup;
				while (!www.isDone)
				{
					if (Time.realtimeSinceStartup - st > 3)//wait for 3s
					{
						// On timeout the placeholder is destroyed and null is returned, so Awake
						// shows an untextured quad.
						Destroy(texture);
						return null;
					}
				}
				
				UnityEngine.ImageConversion.LoadImage(texture, www.bytes);
				return texture;
			}
			else
			{
				if (File.Exists(path))
				{
                    
					UnityEngine.ImageConversion.LoadImage(texture, File.ReadAllBytes(path));
					return texture;
				}
				Destroy(texture);
				return null;
			}
		}
		
		void Fadeout()
		{
			Material material = mSplashQuad.GetComponent<MeshRenderer>().material;
			// The quad's alpha fades to 0 over 0.3 s after a 0.15 s delay. The loaded texture is
			// then destroyed along with the splash object.
			material.DOFade(0.0f, 0.3f).SetDelay(0.15f).SetEase(Ease.Linear).OnComplete(delegate()
			{
				if (material.mainTexture)
				{
					Destroy(material.mainTexture);
				}
				Destroy(this.gameObject);
			});
			return;
		}
	}
}
