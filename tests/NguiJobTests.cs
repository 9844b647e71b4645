using UnityEngine;
using Xunit;

public class NguiJobTests
{
    [Fact]
    public void RhythmGameOpensOneDifficultyChoiceForItsOneScene()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Assert.True(SceneTable.Boot("P006"));
        PlayerLoop.Run(3f);
        Assert.Single(Object.FindObjectsOfType<P006Scenes>());
        DifficultyLevelSetting setting = Assert.Single(Object.FindObjectsOfType<DifficultyLevelSetting>());
        Assert.Same(Object.FindObjectOfType<P006Scenes>(), setting.curGame);

        // Once the countdown has started the game, a box falls at its speed in units a second,
        // whatever the frame rate.
        P006Scenes.IsPause = false;
        var parent = new GameObject("Action_01");
        parent.transform.parent = GameObject.Find("UI Root").transform;
        ActionItem box = ActionItem.Create(setting.curGame, parent, 100f, "icon");
        PlayerLoop.Frame();
        float top = box.transform.position.y;
        PlayerLoop.Run(1f);
        Assert.InRange(top - box.transform.position.y, 99f, 101f);
    }

    [Fact]
    public void StudioShotIsSavedAsAPngInTheDataFolder()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Platform.Billing.SetPurchasedForTest(StoreTemplate.Tem("Studio").IapId, true);
        Assert.True(SceneTable.Boot("P008"));
        PlayerLoop.Run(3f);
        UICamera.Tap(GameObject.Find("board"));
        PlayerLoop.Run(1f);
        Texture2D photo = GameUtils.GetTextureFrom("photo0");
        Assert.NotNull(photo);
        Assert.Equal(680, photo.width);
    }

    // Photo studio P008, bought: a cover picked in the sky picker changes the sky, then the
    // studio's bar and its shutter come in.
    [Fact]
    public void StudioSkyPickBringsInTheBarAndShutter()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Platform.Billing.SetPurchasedForTest(StoreTemplate.Tem("Studio").IapId, true);
        Assert.True(SceneTable.Boot("P008"));
        PlayerLoop.Run(2f);
        MagazineContainer picker = Object.FindObjectOfType<MagazineContainer>();
        GameObject shutter = GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("p008_photo_shotbutton");

        UICamera.Tap(picker.transform.Find("Magazine2").gameObject);
        PlayerLoop.Run(3f);

        Assert.Equal("sky2", GameObject.Find("Art").FindGameObjectByName("P008_Sky").GetComponent<MeshRenderer>().material.GetTexture("_MainTex").name);
        Assert.Equal(-247.5f, shutter.transform.localPosition.y, 2);
    }

    // Love letter P009: Cancel on the dialog, opened as the scene opens it with no callback,
    // leads to P001 and nothing throws. (The scene's own letter list is not shipped, so its Awake
    // stops before it opens the dialog; the test asks the scene again.)
    [Fact]
    public void LoveLetterCancelLeadsToP001()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Singleton<GameDataPerson>.Instance.SaveLovelrtter(1);
        Assert.True(SceneTable.Boot("P009"));
        Object.FindObjectOfType<P009Scenes>().InitDialog();
        PlayerLoop.Run(2f);
        LovelrtterDialog dialog = Object.FindObjectOfType<LovelrtterDialog>();
        var log = new System.IO.StringWriter();
        System.IO.TextWriter stdout = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            UICamera.Tap(dialog.transform.Find("Btn_cancel").gameObject);
            PlayerLoop.Run(10f);
        }
        finally { System.Console.SetOut(stdout); }

        Assert.Equal("P001", PlayerLoop.LoadedScene);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    // P001 with 10 hearts: a competition picked turns the boxes' colliders off, so a second tap in
    // a row reaches nothing and its 2 hearts are spent once.
    [Fact]
    public void SecondTapOnAPickedCompetitionIsNotTaken()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
        Singleton<GameProgressData>.Instance.SaveCollectHeart(10);
        Assert.True(SceneTable.Boot("P001"));
        PlayerLoop.Run(3f);
        GameObject box = Object.FindObjectOfType<ChooseCompetition>().gameObject.FindGameObjectByNameInAllChildren("competition_200_2_1");

        UICamera.Tap(box);
        UICamera.Tap(box);

        Assert.Equal(8, Singleton<GameProgressData>.Instance.GetCollectHeart());
    }

    // Main half a second in: the scene's touch is still off, and its event mask takes the tap on
    // Home.
    [Fact]
    public void EventMaskTakesTheTapWhileTheSceneHasTouchOff()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Assert.True(SceneTable.Boot("Main"));
        PlayerLoop.Run(0.5f);
        Assert.True(GameObject.Find("UI Root").FindGameObjectByName("Event Mask").activeSelf);

        UICamera.Tap(Object.FindObjectOfType<PopupMenu>().gameObject.FindGameObjectByName("Home"));
        PlayerLoop.Run(3f);

        Assert.Equal("Main", PlayerLoop.LoadedScene);
    }
}
