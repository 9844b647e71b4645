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

    // Hearts earned in a game fly from its slot of the carousel onto the star bar once back home,
    // and the home scene takes touches again when they land. Back from a scene with no slot (the
    // diary, 14), the carousel slides in instead, touch comes back and the hearts wait.
    [Fact]
    public void RewardHeartsFlyHomeAndTouchComesBack()
    {
        foreach (int sceneIndex in new[] { 3, 14 })
        {
            PlayerLoop.Reset();
            LoadingScene.IsLoading = false;
            PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
            Singleton<GameProgressData>.Instance.SaveRewardHeart(2);
            GameProgressData.SceneIndex = sceneIndex;
            SceneTable.Fill();
            PlayerLoop.Scenes["Main"] = typeof(HomeWithCarousel);
            LoadingScene.GotoScene("Main");
            PlayerLoop.Run(8f);

            bool flown = sceneIndex == 3;
            Assert.Equal(flown ? 2 : 0, Singleton<GameProgressData>.Instance.GetCollectHeart());
            Assert.Equal(flown ? 0 : 2, Singleton<GameProgressData>.Instance.GetRewardHeart());
            Assert.False(WJUtils.FindGameObjectByName(GameObject.Find("UI Root"), "Event Mask").activeSelf);
        }
    }

    // A tap on the queen at home plays a gesture; once it is over she plays a random idle again
    // when its interval (5 s) has passed.
    [Fact]
    public void QueenTappedAtHomePlaysARandomIdleAgainLater()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false;
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
        Assert.True(SceneTable.Boot("Main"));
        PlayerLoop.Run(7f); // the event mask is down by then
        P000Role queen = Object.FindObjectOfType<P000Role>();
        UICamera.Tap(queen.gameObject);
        PlayerLoop.Run(0.5f);
        Assert.False(queen.OldAnimatorEntity.IsPlaying("Idle"));
        PlayerLoop.Run(1.5f);
        Assert.True(queen.OldAnimatorEntity.IsPlaying("Idle"));

        bool idlePlayed = false;
        for (int i = 0; i < 6 * 60 && !idlePlayed; i++)
        {
            PlayerLoop.Frame();
            idlePlayed = !queen.OldAnimatorEntity.IsPlaying("Idle");
        }
        Assert.True(idlePlayed);
    }

    // The carousel's nine slots and the star bar's spot, as the home scene holds them.
    class HomeWithCarousel : P000Scenes
    {
        protected override void SuperAwake()
        {
            scroll.objs = new ScrollItem3D[9];
            for (int i = 0; i < 9; i++)
            {
                scroll.objs[i] = new GameObject("Item" + i).AddComponent<ScrollItem3D>();
                scroll.objs[i].transform.parent = scroll.transform;
                scroll.objs[i].transform.localPosition = new Vector3(2 * i, 0, 0);
            }
            GameObject.Find("Art/starPos").transform.position = new Vector3(0, 3, 0);
            base.SuperAwake();
        }
    }
}
