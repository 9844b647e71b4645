/*
 * Returns the screen aspect ratio measured against a 1280-by-768 reference layout.
 */
using UnityEngine;

public class CameraUtils : MonoBehaviour {
	
	public static float getTimes(){
		int heigth = Screen.height;
		int width = Screen.width;
		float tempwidth = width *768.0f / heigth;
		return tempwidth / 1280;
	}

}
