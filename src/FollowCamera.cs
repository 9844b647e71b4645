/*
 * Switches between two child cameras found by name, keeping one active and tracking the
 * CustomAnimator of whichever is active. Each frame the inactive camera copies the active one's
 * position and rotation, so a switch made by Change starts from the same view. Awake must run
 * before Change or Update, because both read the camera fields it fills.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

    public GameObject camera_01;
    public GameObject camera_02;
    public CustomAnimator mAnimator;


    void Awake()
    {
        // Any cameras assigned in the Inspector are replaced by these lookups.
        camera_01 = this.gameObject.FindGameObjectByName("c5_1");
        camera_02 = this.gameObject.FindGameObjectByName("c5_2");
        camera_01.SetActive(true);
        camera_02.SetActive(false);
        mAnimator = camera_01.GetComponent<CustomAnimator>();
    }

    public void Change()
    {
        // The direction of the switch is decided only by camera_01's own active flag.
        if (camera_01.activeSelf) {
            camera_01.SetActive(false);
            camera_02.SetActive(true);
            mAnimator = camera_02.GetComponent<CustomAnimator>();
        }
        else
        {
            camera_01.SetActive(true);
            camera_02.SetActive(false);
            mAnimator = camera_01.GetComponent<CustomAnimator>();
        }
    }

    public void SetFalse()
    {
    }


    void Update()
    {
        // The copy always runs from the active camera to the inactive one, so the hidden camera
        // never drives the view.
        if (camera_01.activeSelf)
        {
            camera_02.transform.position = camera_01.transform.position;
            camera_02.transform.rotation = camera_01.transform.rotation;
        }
        else 
        {
            camera_01.transform.position = camera_02.transform.position;
            camera_01.transform.rotation = camera_02.transform.rotation;
        }
    }
	
}
