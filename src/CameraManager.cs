/*
 * Alternates between two animated child cameras and can hand control back to the scene camera at
 * "Art/Camera". Awake takes CustomAnimators from the first two children and adds a
 * RandomIdleController that calls RandomPlay every 2 s once enabled. InitCamera hides the scene
 * camera and makes one child camera current. Every ResetIdle flips to the other child camera, so
 * the active camera alternates after each clip. Play stops random playback and runs a clip. When
 * that clip ends, Play either restores the scene camera (for Exit) or turns random playback back
 * on.
 */
using UnityEngine;
using DG.Tweening;
using DirectorBase = DirectorBase_;

public class CameraManager : MonoBehaviour
{
    protected GameObject mCamera;

    /// <summary>
    /// 相机
    /// </summary>
    protected CustomAnimator cam_01;
    protected CustomAnimator cam_02;

    public CustomAnimator curCam;

    protected RandomIdleController randomIdle;

    public bool isStar;
    /// <summary>
    /// enable starts as true, so the first SetCameraEnable call from InitCamera makes cam_02
    /// current.
    /// </summary>
    protected bool enable = true;
    /// <summary>
    /// The random clip value cycles 1, 2, 1, 2.
    /// </summary>
    protected int index = 1;

    void Awake()
    {
        mCamera = GameObject.Find("Art/Camera");

        cam_01 = transform.GetChild(0).GetComponent<CustomAnimator>();
        cam_02 = transform.GetChild(1).GetComponent<CustomAnimator>();

        randomIdle = gameObject.AddComponent<RandomIdleController>();

        randomIdle.isEnable = false;
        randomIdle.OnTrigger += new ED_Void(RandomPlay);
        randomIdle.intervalTime = 2f;
    }

    /// <summary>
    /// 初始化相机
    /// </summary>
    public void InitCamera()
    {
        mCamera.SetActive(false);
        SetCameraEnable();

        isStar = true;
    }

    public void Play(int index)
    {
        //停止随机
        randomIdle.isEnable = false;
        curCam.Play("Idle");

        curCam.PlayAnimation("dance", index, (cus) =>
        {
            ResetIdle(curCam);

            if (index == (int)DirectorBase.CameraAnimation.Exit)
            {
                ResetMainCamera();
            }
            else
            {
                randomIdle.isEnable = true;
            }
        });
    }

    protected void ResetIdle(CustomAnimator cus)
    {
        cus.PlayAnimation("dance", (int)DirectorBase.CameraAnimation.Stoping);
        cus.Play("Idle");
        // The field of view is reset to 30 because camera clips may have changed it.
        cus.GetComponent<Camera>().fieldOfView = 30f;
        SetCameraEnable();
    }

    #region / / / / / / / / / / 随机控制 / / / / / / / / / / / /

    protected void RandomPlay()
    {
        // A random clip starts only when the current camera is in Idle, so it never cuts into a
        // clip that is already playing.
        if (curCam.IsPlaying("Idle"))
        {
            curCam.PlayAnimation("dance", index, (cus) =>
            {
                ResetIdle(curCam);
                randomIdle.isEnable = true;
            });

            index++;

            if (index > 2)
            {
                index = 1;
            }
        }
    }

    public void SetRandomPlay(bool enable)
    {
        randomIdle.isEnable = enable;
    }

    #endregion

    /// <summary>
    /// 重置主相机
    /// </summary>
    public void ResetMainCamera()
    {
        mCamera.SetActive(true);
        mCamera.transform.localPosition = new Vector3(0, 1.87f, -7.59f);
        mCamera.transform.localEulerAngles = new Vector3(8.342f, 0, 0);

        cam_01.gameObject.SetActive(false);
        cam_02.gameObject.SetActive(false);
    }

    /// <summary>
    /// 暂停动画
    /// </summary>
    /// <param name="isPause"></param>
    public void PauseAnimation(bool isPause)
    {
        // isStar becomes true only in InitCamera. Until then, pause and resume requests are
        // ignored.
        if (!isStar)
        {
            return;
        }

        if (isPause)
        {
            curCam.PauseAnimation();
        }
        else
        {
            curCam.ResumeAnimation();
        }
    }


    protected void SetCameraEnable()
    {
        // Each call toggles, so calls made in pairs return to the same camera.
        enable = !enable;
        cam_01.gameObject.SetActive(enable);
        cam_02.gameObject.SetActive(!enable);
        curCam = enable ? cam_01 : cam_02;
    }
}
