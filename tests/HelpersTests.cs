/*
 * Checks helpers against store, video and save state. The spa stays locked on the home carousel
 * until the billing platform reports its purchase. A video unlock needs both the scene's reward
 * flag and the Chinese language setting. Reward hearts and dress choices come back after a reload
 * of the data folder.
 */
using TORVILOR;
using UnityEngine;
using Xunit;

public class HelpersTests
{
    /// <summary>
    /// Boots the home scene again on each call, so the lock reflects the current purchase state.
    /// </summary>
    static bool SpaLocked()
    {
        Assert.True(SceneTable.Boot("Main"));
        return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("Art"), "P002_Lock").activeSelf;
    }

    [Fact]
    public void SpaStaysLockedOnTheHomeCarouselUntilItsStoreItemIsBought()
    {
        PlayerLoop.Reset();
        string spa = StoreTemplate.Tem("Spa").IapId;
        bool paid = false;
        WJUtils.InAppPurchase(Store.PURCHASED_TAG, spa, (int tag, string value) => paid = true);
        WJUtils.SetInAppPurchased(spa, true);
        // Neither InAppPurchase nor SetInAppPurchased calls back or unlocks the spa; only the
        // billing platform's state does, as the following lines show.
        Assert.False(paid);
        Assert.True(SpaLocked());

        Platform.Billing.SetPurchasedForTest(spa, true);
        Assert.False(SpaLocked());
        // Buying the spa alone does not count as the studio, but GetAll does.
        Assert.False(Common.IsStudioPurchased());
        Platform.Billing.SetPurchasedForTest(StoreTemplate.Tem("GetAll").IapId, true);
        Assert.True(Common.IsStudioPurchased());
    }

    [Fact]
    public void VideoUnlockNeedsARewardAndTheChineseEdition()
    {
        PlayerLoop.Reset();
        string closed = null;
        WJUtils.EventGetFreeRewardVideoClose onClose = (key, rewarded) => closed = key + ":" + rewarded;
        WJUtils.OnGetFreeRewardVideoClose += onClose;
        WJUtils.PlayGetFreeRewardVideo("P002");
        WJUtils.OnGetFreeRewardVideoClose -= onClose;
        // The close reports the key and 0, so no reward was given and the scene stays locked.
        Assert.Equal("P002:0", closed);
        Assert.False(WJUtils.IsGetFreeUnlocked("P002"));

        PlayerPrefs.SetInt("VIDEO_P002_GetFree", 1);
        SettingAsset settings = SettingReader.ScriptableObject;
        Assert.False(GetFreePanel.IsUnlock("P002"));
        settings.Language = SystemLanguage.Chinese;
        try
        {
            Assert.True(GetFreePanel.IsUnlock("P002"));
            Assert.False(GetFreePanel.IsUnlock("P008"));
        }
        finally
        {
            // The settings asset is shared, so English is restored even if an assertion fails.
            settings.Language = SystemLanguage.English;
        }
    }

    [Fact]
    public void GameProgressSurvivesASaveAndAReload()
    {
        PlayerLoop.Reset();
        GameProgressData data = Singleton<GameProgressData>.Instance;
        Assert.True(data.ChangeRewardHeart(5));
        // Taking 9 from 5 is refused and leaves 5, as the check after the reload confirms.
        Assert.False(data.ChangeRewardHeart(-9));
        data.SetIsNewDress("1001", false);
        data.SetDress("1001", "Hair", "2002");

        // Reassigning the same folder stands for a reload, so the values below must come from what
        // was saved.
        PlayerLoop.DataFolder = PlayerLoop.DataFolder;

        Assert.Equal(5, data.GetRewardHeart());
        Assert.False(data.IsNewDress("1001"));
        // Item 1002 was never touched, so it still counts as new.
        Assert.True(data.IsNewDress("1002"));
        Assert.Equal("2002", data.QueryDress("1001", "Hair"));
    }
}
