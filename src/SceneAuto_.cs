/*
 * Scene controller for the automatic dance driven through DirectorAuto_. Start hides the display
 * bar and game menu, shows and binds the playing buttons, runs base.Start and so Init, then slides
 * the display bar out and adds a hidden next button at the top right. Init starts the dance,
 * resets the saved video index and registers the event handlers.
 */
using UnityEngine;
using UnityEngine.Events;

public class SceneAuto_ : SceneBase_
{
    public DirectorAuto_ roleController;

    private bool pauseMode = false;

    protected GameObject playingBtn;

    protected UIButton btn_stop;
    protected UIButton btn_photo;

    protected GameObject mNextBtn;

    public override void Start()
    {
        GameObject root = GameObject.Find("UI Root");
        WJUtils.FindGameObjectByNameInAllChildren(root, "DisplayerBar").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(root, "GameMenu").SetActive(false);

        playingBtn = WJUtils.FindGameObjectByNameInAllChildren(root, "PlayingButton");
        playingBtn.SetActive(true);
        btn_photo = WJUtils.FindComponent<UIButton>(playingBtn, "Btn_photo");
        btn_stop = WJUtils.FindComponent<UIButton>(playingBtn, "Btn_stop");

        // The stop button needs only this scene, so it is bound before base.Start; the photo
        // button has to wait for pbase.
        btn_stop.onClick.Add(new EventDelegate(this, "ShowPauseWindow"));

        GameUtils.ASSERT(roleController != null, "bar null");

        base.Start();
        // The photo button is bound once base.Start has looked up a page that was not set.
        btn_photo.onClick.Add(new EventDelegate(this.pbase, "DoSnapshot"));
        GameObject displayBarS0 = WJUtils.FindGameObjectByNameInAllChildren(root, "DisplayerBar");
        KeepSideWidget keep = displayBarS0.gameObject.GetComponent<KeepSideWidget>();
        // The bar is moved only when it carries a KeepSideWidget: it is first placed at the top
        // side, then moved out with an InOutBack ease.
        if (keep)
        {
            keep.PlaceToSide(UIAnchor.Side.Top, false);
            keep.MoveOut(0.5f, DG.Tweening.Ease.InOutBack, null, 0.5f);
        }

        GameObject parentNode = WJUtils.FindGameObjectByName(root, "Screen_TopRight");
        mNextBtn = WJUtils.InstantiatePrefab("UI/Base/Prefabs/NextSceneBtn", parentNode);
        mNextBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "NextBtnClick"));
        // Placed 44 units left of and below the top-right anchor, and kept hidden here.
        mNextBtn.transform.localPosition = new Vector3(-44, -44, 0);
        mNextBtn.SetActive(false);
    }

    protected override void Init()
    {
        base.Init();
        roleController.startDance(null, GameProgressData.CurrentVideoIndex);
        GameProgressData.CurrentVideoIndex = -1;

        PrefabSingleton<GameUtils>.Instance.addEvent("autoDance", delegate ()
        {
            roleController.camManager.InitCamera();
            roleController.camManager.Play(1);
            roleController.autoDance();
        });

        PrefabSingleton<GameUtils>.Instance.addEvent("ShowPause", delegate ()
        {

        });

        PrefabSingleton<GameUtils>.Instance.addEvent("DanceEnd", delegate ()
        {
            // Waits 1 s after the dance ends before loading the Main scene.
            Schedule.scheduleOnce(gameObject, (float a) =>
            {
                pbase.GotoScene(PageNumber.Main.ToString(), "LoadingScene");
            }, 1f);
        });
    }

    public void PauseDance()
    {
        pauseMode = !pauseMode;
        roleController.pauseDance(pauseMode);
    }

    public void ShowPauseWindow()
    {
        PauseDance();
        PauseGame.ShowPauseGame(pbase, false, () =>
        {
            PauseDance();
        });
    }

    public void NextBtnClick()
    {
        // Pending scheduled callbacks on this object, such as the delayed scene change from
        // "DanceEnd", are stopped so only this scene change runs.
        Schedule.stopAllSchedule(gameObject);
        pbase.GotoScene(PageNumber.Main.ToString(), "LoadingScene");
    }
}
