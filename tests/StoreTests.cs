using UnityEngine;
using Xunit;

public class StoreTests
{
    static void OpenStore(int gold)
    {
        Play.Start("Store", set => { set("IsGuidePass", 1); set("StoreGuideOver", 1); set("TotalGoldCoin", gold); set("LastOpenDay", System.DateTime.Now.DayOfYear); });
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
    }

    [Fact]
    public void UpgradePaysThePriceAndSavesTheLevelOrShakesTheCounter()
    {
        OpenStore(25);
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(15, GlobalGameData.TotalGoldCoin);
        Assert.Equal(15, PlayerPrefs.GetInt("TotalGoldCoin"));
        Assert.Equal(2, PlayerPrefs.GetInt("Car7_Upgrade1"));
        Assert.Equal("15", Play.Text("UpgradeCar7/Upgrade1Btn/UpgradeBuyText"));

        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(0, GlobalGameData.TotalGoldCoin);
        Assert.Equal(3, PlayerPrefs.GetInt("Car7_Upgrade1"));

        OpenStore(5);
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(5, GlobalGameData.TotalGoldCoin);
        Assert.False(PlayerPrefs.HasKey("Car7_Upgrade1"));
        Assert.True(Play.Get<Animation>("TotalGoldCoinText").isPlaying);
    }
}
