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
}
