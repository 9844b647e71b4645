/*
 * Switches among five child cameras with DOTween field-of-view zooms, all through static members.
 * Awake must run first, and Begin must be called before the other methods, since they read curCam.
 * ChangeCamera kills tweens, activates the target, deactivates the current camera and, for cameras
 * 1 to 3, starts an endless yoyo zoom. PauseGame pauses or resumes all tweens.
 */
using UnityEngine;
using DG.Tweening;

public class LoveLrtterCamera : MonoBehaviour {
    /// <summary>
    /// cam_1 to cam_5 are children 0 to 4 of this object, in that order; curCam is the active one.
    /// </summary>
    public static Camera cam_1;
    protected static Camera cam_2;
    protected static Camera cam_3;
    protected static Camera cam_4;
    protected static Camera cam_5;
    protected static Camera curCam;

    protected static Camera mainCamera = null;

    private void Awake()
    {
        mainCamera = GameObject.Find("Art/Camera").GetComponent<Camera>();
        cam_1 = transform.GetChild(0).GetComponent<Camera>();
        cam_2 = transform.GetChild(1).GetComponent<Camera>();
        cam_3 = transform.GetChild(2).GetComponent<Camera>();
        cam_4 = transform.GetChild(3).GetComponent<Camera>();
        cam_5 = transform.GetChild(4).GetComponent<Camera>();
    }

    public static void Begin()
    {
        mainCamera.gameObject.SetActive(false);
        cam_1.gameObject.SetActive(true);
        curCam = cam_1;
        // The field of view goes to 7 over 6 s, then swings between 7 and 5 on an 8-second yoyo
        // loop.
        DOTween.To(() => curCam.fieldOfView, f => { curCam.fieldOfView = f; }, 7, 6).OnComplete(() =>
             {
                 DOTween.To(() => curCam.fieldOfView, f => { curCam.fieldOfView = f; }, 5f, 8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetId(curCam);
             }).SetId(curCam);
    }

    public static void PlayGirl()
    {
        // Does nothing if cam_2 is already current; it starts at field of view 4, and ChangeCamera
        // then loops it toward 3. PlayBoy does the same with 7 and 5.
        if (curCam != cam_2)
        {
            cam_2.fieldOfView = 4;
            ChangeCamera(cam_2);
        }
    }

    public static void PlayBoy()
    {
        if (curCam != cam_3)
        {
            cam_3.fieldOfView = 7;
            ChangeCamera(cam_3);
        }
    }

    public static void TurnCamera()
    {

        // cam_4 zooms to 13 in 1.5 s, then moves and turns to cam_5's local pose over 2 s; after
        // that cam_5 takes over and zooms to 7 over 5 s.
        ChangeCamera(cam_4);

        DOTween.To(() => curCam.fieldOfView, f => { curCam.fieldOfView = f; }, 13, 1.5f).OnComplete(() =>
        {
            curCam.transform.DOLocalMove(cam_5.transform.localPosition, 2).SetEase(Ease.OutSine).OnComplete(() =>
            {
                ChangeCamera(cam_5);
                DOTween.To(() => curCam.fieldOfView, f => { curCam.fieldOfView = f; }, 7, 5).SetId(cam_4);
            });
            curCam.transform.DOLocalRotate(cam_5.transform.localEulerAngles, 2).SetId(cam_4);

        }).SetId(cam_4);
    }

    public static void ChangeCamera(Camera target)
    {
        target.gameObject.SetActive(true);
        DOTween.Kill(curCam.fieldOfView);
        // KillAll stops every DOTween tween in the game, not only the camera tweens.
        DOTween.KillAll();

        curCam.gameObject.SetActive(false);
        curCam = target;

        // Only cam_1, cam_2 and cam_3 get a looping zoom; cam_4 and cam_5 get none here.
        if (target == cam_2 || target == cam_3)
        {
            int get = target == cam_2 ? 3 : 5;
            DOTween.To(() => curCam.fieldOfView, f => { curCam.fieldOfView = f; }, get, 8).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetId(curCam);
        }
        else if (target == cam_1)
        {
            DOTween.To(() => curCam.fieldOfView, f => { curCam.fieldOfView = f; }, 9, 8).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetId(curCam);
        }

    }

    public static void PauseGame(bool pause)
    {
        if (pause)
        {
            DOTween.Pause(curCam);
            // PauseAll and PlayAll cover every tween, so this pauses or resumes all DOTween
            // motion.
            DOTween.PauseAll();
        }
        else
        {
            DOTween.Play(curCam);
            DOTween.PlayAll();
        }
    }
}
