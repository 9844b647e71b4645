using TORVILOR;
using UnityEngine;
using Xunit;

public class HelpersTests
{
    [Fact]
    public void LevelStaysLockedUntilItsStoreItemIsBought()
    {
        PlayerLoop.Reset();
        string spa = StoreTemplate.Tem("Spa").IapId;
        bool paid = false;
        WJUtils.InAppPurchase(Store.PURCHASED_TAG, spa, (int tag, string value) => paid = true);
        WJUtils.SetInAppPurchased(spa, true);
        Assert.False(paid);
        Assert.False(Common.IsSpaPurchased());

        Platform.Billing.SetPurchasedForTest(spa, true);
        Assert.True(Common.IsSpaPurchased());
        Assert.False(Common.IsStudioPurchased());

        Platform.Billing.SetPurchasedForTest(StoreTemplate.Tem("GetAll").IapId, true);
        Assert.True(Common.IsStudioPurchased());
        Assert.True(Common.IsNailPurchased());
    }

    [Fact]
    public void GameProgressSurvivesASaveAndAReload()
    {
        PlayerLoop.Reset();
        GameProgressData data = Singleton<GameProgressData>.Instance;
        Assert.True(data.ChangeRewardHeart(5));
        Assert.False(data.ChangeRewardHeart(-9));
        data.SetIsNewDress("1001", false);
        data.SetDress("1001", "Hair", "2002");

        PlayerLoop.DataFolder = PlayerLoop.DataFolder;

        Assert.Equal(5, data.GetRewardHeart());
        Assert.False(data.IsNewDress("1001"));
        Assert.True(data.IsNewDress("1002"));
        Assert.Equal("2002", data.QueryDress("1001", "Hair"));
    }
}
