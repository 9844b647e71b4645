/*
 * Checks how the game is entered: from the splash through the loading scene into P021, and
 * straight into a scene named to SceneTable.Boot, with no P021 made on the way.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void StartReachesTheTitleThroughTheLoadingScene()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        bool sawLoading = false;
        SceneTable.Fill();
        TORVILOR.LoadSplash.Show();
        LoadingScene.GotoScene("P021");
        // Frames run until loading ends and P021 is loaded, with a cap of 60 * 30 = 1800 frames so
        // that a stuck load fails the test rather than hanging it.
        for (int i = 0; i < 60 * 30 && (LoadingScene.IsLoading || PlayerLoop.LoadedScene != "P021"); i++)
        {
            PlayerLoop.Frame();
            sawLoading |= Object.FindObjectOfType<LoadingScene>() != null;
        }
        Assert.True(sawLoading);
        Assert.Equal("P021", PlayerLoop.LoadedScene);
        Assert.NotNull(Object.FindObjectOfType<P021Scenes>());
    }

    [Fact]
    public void SceneNamedOnTheCommandLineIsOpened()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Assert.True(SceneTable.Boot("P014"));
        Assert.NotNull(Object.FindObjectOfType<P014Scenes>());
        Assert.Null(Object.FindObjectOfType<P021Scenes>());
    }
}
