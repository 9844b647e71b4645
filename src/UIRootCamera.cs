/*
 * In play mode, makes the child camera's background black and, when CameraUtils.getTimes() exceeds
 * 1, narrows its viewport to a centered band 1/times wide.
 */
using UnityEngine;

public class UIRootCamera : MonoBehaviour {

	protected virtual void Awake()
	{
		if(Application.isPlaying)
		{
			Debug.Log("<color=yellow>Application.isPlaying</color> ======== " + Application.isPlaying);
			Camera uiCamera = GetComponentInChildren<Camera>();
			uiCamera.backgroundColor = Color.black;
			float times = CameraUtils.getTimes();
			if (times>1)
			{
				// For times 2, x is 0.25 and the width is 0.5.
				float x = (1-1/times)/2;
				uiCamera.rect = new Rect(x,0, 1/times, 1);
			}
		}
	}
}
