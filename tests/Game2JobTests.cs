using UnityEngine;
using Xunit;

public class Game2JobTests
{
    // Dress-up P004: an item tapped on the shelf is put on and saved, and Next leaves for the
    // next round (no finger was added to P004's Next button, so none is looked for).
    [Fact]
    public void DressupItemIsSavedAndNextLeavesScene()
    {
        PlayerLoop.Reset();
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
        Assert.True(SceneTable.Boot("P004"));
        PlayerLoop.Run(2f);
        P004Scenes scene = Object.FindObjectOfType<P004Scenes>();
        ScrollContainer shelf = GameObject.Find("UI Root").GetComponentInChildren<ScrollContainer>();
        ScrollItem item = ScrollItem.Generate("UI/Prefabs/DressUpItem", "Clothes02", shelf.transform, Vector3.zero, Vector2.zero);
        PlayerLoop.Frame();

        shelf.OnItemClick(item);
        Assert.Equal("Clothes02", Singleton<GameProgressData>.Instance.QueryDress("1001", "Clothes"));

        UICamera.Tap(scene.nextButton);
        PlayerLoop.Run(10f);
        Assert.NotEqual("P004", PlayerLoop.LoadedScene);
    }

    // Diary P014: the locked partner's video offer opens GetFreePanel; the video closes without
    // reward, so the count stays 0/3 and the partner stays locked.
    [Fact]
    public void UnrewardedVideoLeavesThePartnerLocked()
    {
        PlayerLoop.Reset();
        LoadingScene.IsLoading = false; // a static of the game, left by an earlier test
        Assert.True(SceneTable.Boot("P014"));
        PlayerLoop.Run(3f);
        Transform diary = GameObject.Find("UI Root/p014_Diary").transform;
        UICamera.Tap(diary.Find("button_right").gameObject);
        PlayerLoop.Run(2f);
        UICamera.Tap(diary.Find("LockLayer/GetFree").gameObject);
        PlayerLoop.Run(2f);
        GetFreePanel panel = Object.FindObjectOfType<GetFreePanel>();
        GameObject watch = panel.transform.Find("watch").gameObject;
        Assert.True(watch.activeInHierarchy);

        UICamera.Tap(watch);
        PlayerLoop.Run(2f);

        Assert.Equal("0/3", panel.transform.Find("Times").GetComponent<UILabel>().text);
        Assert.True(diary.Find("LockLayer").gameObject.activeInHierarchy);
        Assert.False(GetFreePanel.IsMaleUnlock("MaleRole02"));
    }
}
