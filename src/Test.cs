/*
 * Each frame, tests whether the A, S, D, X or C key went down during that frame.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	CameraManager cam;
	void Start(){
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
		}
		if (Input.GetKeyDown (KeyCode.S)) {
		}
		if (Input.GetKeyDown (KeyCode.D)) {
		}
		if (Input.GetKeyDown (KeyCode.X)) {
		}
		if (Input.GetKeyDown (KeyCode.C)) {
		}
	}
}
