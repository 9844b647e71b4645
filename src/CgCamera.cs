/*
 * Switches between named cameras found under the "Art" object and slowly narrows the active
 * camera's field of view with DOTween. Awake stores the cameras in static fields, so the static
 * methods only work after an instance has woken. Begin hides the main camera. Girl and Boy go
 * through ChangeCam before starting their own zoom.
 */
using DG.Tweening;
using UnityEngine;

public class CgCamera : MonoBehaviour
{
		//Camera
		protected static Camera cam_begin = null;
		protected static Camera cam_girl;
		protected static Camera cam_boy;
		protected static Camera mCamera;

		void Awake() {
				var a = GameObject.Find ("Art");
				mCamera = GameObject.Find ("Camera").GetComponent<Camera> ();
				cam_begin = WJUtils.FindComponent<Camera> (a, "Camera_begin");
				cam_girl = WJUtils.FindComponent<Camera> (a, "Camera_girl");
				cam_boy = WJUtils.FindComponent<Camera> (a, "Camera_boy");
		}

		public static void Begin() {
				mCamera.gameObject.SetActive (false);
				cam_begin.gameObject.SetActive (true);

				// Tagging the tween with the camera lets ChangeCam kill it later.
				DOTween.To (() => cam_begin.fieldOfView, fi => cam_begin.fieldOfView = fi, 17f, 7f).SetTarget (cam_begin);
		}

		public static void Girl() {
				ChangeCam (cam_girl);
				DOTween.To (() => cam_girl.fieldOfView, fi => cam_girl.fieldOfView = fi, 10f, 5f).SetTarget (cam_girl);
		}

		public static void Boy() {
				ChangeCam (cam_boy);
				DOTween.To (() => cam_boy.fieldOfView, fi => cam_boy.fieldOfView = fi, 14f, 5f).SetTarget (cam_boy);
		}

		protected static void ChangeCam(Camera target) {
				cam_boy.gameObject.SetActive (false);
				cam_girl.gameObject.SetActive (false);
				cam_begin.gameObject.SetActive (false);
				target.gameObject.SetActive (true);
				// Because the kill does not complete the tween, it stops partway and the new zoom
				// starts from the current field of view.
				DOTween.Kill (target, false);
		}
}
