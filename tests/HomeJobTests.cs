using UnityEngine;
using Xunit;

public class HomeJobTests
{
    // A pop-up opened over the home carousel works for that scene: it starts no second scene that
    // would count another visit to the carousel.
    [Fact]
    public void RankWindowOverHomeLeavesTheSceneAndItsVisitCountAlone()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false;
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
        Assert.True(SceneTable.Boot("Main"));
        PlayerLoop.Run(1f);
        P000Scenes home = Object.FindObjectOfType<P000Scenes>();
        int visits = GameProgressData.EnterMainScence;

        RankWindow.ShowWindow(home, null);
        PlayerLoop.Run(1f);

        Assert.Same(home, PBase.Instance);
        Assert.Equal(visits, GameProgressData.EnterMainScence);
    }
}
