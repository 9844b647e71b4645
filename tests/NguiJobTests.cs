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
}
