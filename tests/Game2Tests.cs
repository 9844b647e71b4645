using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Game2Tests
{
    // The home carousel: a tap on an entry reports that entry, a drag moves the carousel instead.
    [Fact]
    public void CarouselTapReportsEntryAndDragScrollsWithoutTap()
    {
        PlayerLoop.Reset();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        GameObject scrollGo = new GameObject("Scroll");
        scrollGo.SetActive(false);
        var items = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject item = new GameObject("Item" + i);
            item.transform.parent = scrollGo.transform;
            item.transform.localPosition = new Vector3(2 * i, 0, 0);
            item.AddComponent<BoxCollider>();
            item.AddComponent<ScrollItem3D>();
            items.Add(item);
        }
        ScrollView3D scroll = scrollGo.AddComponent<ScrollView3D>();
        scroll.autoGrid = false;
        scroll.vertical = false;
        scroll.start = new GameObject("start");
        scroll.end = new GameObject("end");
        scroll.end.transform.position = new Vector3(4, 0, 0);
        scroll.midLine = new GameObject("mid");
        scroll.midLine.transform.position = new Vector3(100, 0, 0);
        scrollGo.transform.parent = new GameObject("Art").transform;
        var taps = new List<int>();
        scroll.clickEvent += i => taps.Add(i);
        scrollGo.SetActive(true);
        PlayerLoop.Frame();

        UICamera.Tap(items[1]);
        Assert.Equal(new[] { 1 }, taps);

        UICamera.Drag(items[2], new Vector2(-300, 0));
        Assert.Equal(new[] { 1 }, taps);
        Assert.True(scrollGo.transform.position.x < 0);
    }

    // The shelves: every dress-up item is a shelf entry of its own type, and partners are locked
    // on the shelf as their own table locks them.
    [Fact]
    public void ShelfHoldsDressItemsByTypeAndLocksPartners()
    {
        foreach (DressupTemplate d in DressupTemplate.Lis())
            Assert.Equal(d.Type, Assert.Single(ScrollItemTemplate.Lis(d.key)).Type);
        Assert.False(ScrollItemTemplate.Lis("MaleRole01")[0].IsLocked);
        Assert.True(ScrollItemTemplate.Lis("MaleRole02")[0].CanGetFree);
    }

    // A locked scene unlocked by videos: the panel counts the views against the scene's row of
    // VideoGetFreeTemplate, offers Get once they are enough, and Get spends them on that scene.
    [Fact]
    public void GetFreePanelUnlocksSceneAfterItsVideos()
    {
        PlayerLoop.Reset();
        GetFreePanel.Popup("P008");
        PlayerLoop.Run(1f);
        GameObject panel = Object.FindObjectOfType<GetFreePanel>().gameObject;
        Assert.Equal("0/3", WJUtils.FindComponent<UILabel>(panel, "Times").text);
        Assert.False(WJUtils.FindGameObjectByNameInAllChildren(panel, "get").activeSelf);

        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", 4);
        PlayerLoop.Run(1.1f);
        GameObject get = WJUtils.FindGameObjectByNameInAllChildren(panel, "get");
        Assert.True(get.activeSelf);
        UICamera.Tap(get);
        Assert.Equal(1, PlayerPrefs.GetInt("VIDEO_P008_GetFree"));
        Assert.Equal(1, PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES"));
    }

    // The moves bar in a dance: buying the moves pack while in the scene opens all its slots, and
    // a rewarded-video close leaves them open; a listener that is gone hears no more purchases.
    [Fact]
    public void StoreEventOpensBarSlotsOnPurchaseUntilDestroyed()
    {
        PlayerLoop.Reset();
        GameObject barGo = new GameObject("Bar");
        barGo.SetActive(false);
        DisplayBar bar = barGo.AddComponent<DisplayBar>();
        StoreEventNormal ev = new GameObject("StoreEvent").AddComponent<StoreEventNormal>();
        ev.bar = bar;
        ev.type = Store.StoreType.Actions;
        PlayerLoop.Frame();
        Assert.Equal(3, bar.currentItemNum);

        Platform.Billing.SetPurchasedForTest(StoreTemplate.Tem("Actions").IapId, true);
        Store.NotifyPurchasedCallback();
        Assert.Equal(7, bar.currentItemNum);
        WJUtils.PlayGetFreeRewardVideo(ev.getFreeKey);
        PlayerLoop.Run(1f);
        Assert.Equal(7, bar.currentItemNum);

        Object.Destroy(ev.gameObject);
        PlayerLoop.Frame();
        bar.currentItemNum = 3;
        Store.NotifyPurchasedCallback();
        Assert.Equal(3, bar.currentItemNum);
    }

    // Hair in a pop-up window: its colliders are halved once, and the hair comes to rest on a
    // collider, outside its radius, not through it.
    [Fact]
    public void WindowHairRestsOnHalvedCollider()
    {
        PlayerLoop.Reset();
        GameObject role = new GameObject("Quee");
        GameObject skin = new GameObject("Skin");
        skin.transform.parent = new GameObject("location_hair").transform;
        skin.transform.parent.parent = role.transform;
        Transform bone = new GameObject("bone").transform;
        bone.parent = skin.transform;
        Transform tip = new GameObject("tip").transform;
        tip.parent = bone;
        tip.localPosition = new Vector3(0, -1, 0);
        Transform body = new GameObject("body").transform;
        body.position = new Vector3(0.2f, -1, 0);
        var spring = skin.AddComponent<TORVILOR.SpringSkeleton>();
        spring.SpringColliders = new[] { new TORVILOR.SpringSkeleton.SpringCollider { transform = body, Radius = 1f } };
        role.AddComponent<ControlWindowRoleHair>();
        PlayerLoop.Run(1f);
        Assert.Equal(0.5f, spring.SpringColliders[0].Radius);
        Assert.InRange(Vector3.Distance(tip.position, body.position), 0.49f, 0.55f);
    }

    // The world ranking: its 200 ranks are shown through a handful of reused rows, and the list
    // scrolls down to the player's rank, whose row is then on screen.
    [Fact]
    public void RankingReusesFewRowsAndScrollsToPlayer()
    {
        PlayerLoop.Reset();
        RankWindow.ShowWindow(null, null);
        PlayerLoop.Run(6f);
        RankItem[] rows = Object.FindObjectOfType<ScrollViewSwapper>().GetComponentsInChildren<RankItem>(true);
        Assert.InRange(rows.Length, 1, 40);
        RankItem self = Assert.Single(rows, r => r.isSelf && r.gameObject.activeSelf);
        Assert.Equal(200, self.index);
    }

    // The phone's videos: a saved dance video is listed with its time; deleting it drops it for
    // good, and the phone calls back with the videos left when closed.
    [Fact]
    public void PhoneListsSavedVideoAndDeletesIt()
    {
        PlayerLoop.Reset();
        P000Scenes.phoneIndexList.Clear();
        P000Scenes.phoneTextureList.Clear();
        P000Scenes.phoneTimeList.Clear();
        P000Scenes.maxVedioNum = 0;
        GameProgressData.VideoIndex = 1;
        PlayerPrefs.SetInt(GameProgressData.PhotoData + 0, 1);
        PlayerPrefs.SetFloat("VideoTime0", 11 * 60 + 15);
        var left = new List<int>();
        PhoneWindow.ShowPhoneWindow(null, n => left.Add(n));
        PlayerLoop.Run(1f);
        VideoItem video = Assert.Single(Object.FindObjectsOfType<VideoItem>());
        Assert.Equal("11:15", video.information.text);

        UICamera.Tap(WJUtils.FindGameObjectByNameInAllChildren(video.gameObject, "Btn_delete"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameProgressData.PhotoData + 0));
        UICamera.Tap(WJUtils.FindGameObjectByNameInAllChildren(Object.FindObjectOfType<PhoneWindow>().gameObject, "Btn_Close"));
        PlayerLoop.Run(1f);
        Assert.Equal(new[] { 0 }, left);
    }
}
