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
}
