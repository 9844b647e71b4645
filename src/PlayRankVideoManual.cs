/*
 * Scene controller for a level that plays a randomly dressed robot dance without player input.
 * Init dresses the role, registers handlers for the events PlayRankVideoAuto raises and calls
 * startDance; "autoDance" starts playback after 0.1 s, "ShowPause" swaps the game menu for the
 * playing buttons, and "DanceEnd" loads the Main scene after 0.5 s.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayRankVideoManual : SceneBase_
{
    /// <summary>
    /// 第20和第21关随机生成人物视频备份
    /// </summary>

    public PlayRankVideoAuto roleController;

    /// <summary>
    /// 头像进度
    /// </summary>
    public GameObject mDisplayBar;

    /// <summary>
    /// 进度条
    /// </summary>
    public GameObject mDanceProgressBar;

    /// <summary>
    /// 播放的按钮组
    /// </summary>
    public GameObject PlayingButton;

    /// <summary>
    /// 跳舞暂停
    /// </summary>
    private bool pauseMode = false;

    protected UIButton btn_stop;
    protected UIButton btn_photo;

    public delegate void EventSnap(Camera item);
    public event EventSnap playSnap;

    private void Awake()
    {
        btn_stop = WJUtils.FindComponent<UIButton>(PlayingButton, "Btn_stop");
        btn_photo = WJUtils.FindComponent<UIButton>(PlayingButton, "Btn_photo");

        btn_stop.onClick.Add(new EventDelegate(this, "ShowPauseWindow"));
    }

    public override void Start()
    {
        mDisplayBar.SetActive(false);
        mDanceProgressBar.SetActive(false);
        GameUtils.ASSERT(roleController != null, "bar null");
        base.Start();
        // Snapshots are taken by the mini-game page, not by this scene; it is bound once base.Start
        // has looked up a page that was not set.
        btn_photo.onClick.Add(new EventDelegate(this.pbase, "DoSnapshot"));
        GameObject root = GameObject.Find("UI Root");
        mDisplayBar.SetActive(false);
        mDanceProgressBar.SetActive(false);
        // Set after base.Start has run Init but before the 0.1 s delayed start, so the first dance
        // step already sees Formation2.
        AnimationManager.curState = AnimationManager.TeamType.Formation2;
    }

    protected override void Init()
    {
        base.Init();
        // Random.Range(1, 7) gives 1 to 6, so the key runs from VCharacter_001 to VCharacter_006.
        roleController.mRole.LoadRankDifferentDreaa("VCharacter_00" + Random.Range(1,7));

        PrefabSingleton<GameUtils>.Instance.addEvent("autoDance", delegate()
        {
            Schedule.scheduleOnce(gameObject, (float a) =>
            {
                roleController.camManager.InitCamera();
                roleController.camManager.Play(1);
                roleController.AutoStartDance();
            }, 0.1f);
        });

        PrefabSingleton<GameUtils>.Instance.addEvent("ShowPause", delegate()
        {
            GameObject root = GameObject.Find("UI Root");
            WJUtils.FindGameObjectByNameInAllChildren(root, "GameMenu").SetActive(false);
            PlayingButton.SetActive(true);
        });

        PrefabSingleton<GameUtils>.Instance.addEvent("DanceEnd", delegate()
        {
            Schedule.scheduleOnce(gameObject, (float a) =>
            {
                pbase.GotoScene("Main", "LoadingScene");
            }, 0.5f);
        });

        // The handlers above are registered before this call because startDance raises
        // "autoDance"; the saved video index is then reset to -1.
        roleController.startDance(null, GameProgressData.CurrentVideoIndex);
        GameProgressData.CurrentVideoIndex = -1;
    }

    public void PauseDance()
    {
        // Each call flips the flag, so ShowPauseWindow pauses when the window opens and the
        // window's callback resumes with a second call.
        pauseMode = !pauseMode;
        roleController.pauseDance(pauseMode);
    }

    public void ShowPauseWindow()
    {
        PauseDance();
        PauseGame.ShowPauseGame(pbase, true, () =>
        {
            PauseDance();
        });
    }
}
