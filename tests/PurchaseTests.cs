using System;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    /// <summary>
    /// Starts the Store with the guide flags and today's day of year as LastOpenDay, then opens the
    /// coin page. The more action runs inside the prefs callback, so anything it sets lands after
    /// Play.Start's reset and before the scene starts; the free-mode test relies on this for
    /// IsInDebug.
    /// </summary>
    static void OpenCoins(Action more = null)
    {
        Play.Start("Store", set =>
        {
            set("IsGuidePass", 1); set("StoreGuideOver", 1); set("LastOpenDay", DateTime.Now.DayOfYear);
            if (more != null) more();
        });
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
    }

    [Fact]
    public void AnUnpaidPurchaseClosesTheWaitAndCreditsNothing()
    {
        OpenCoins();
        Play.Tap("Coins", "BuyCoin1");
        // BuyCoin1 asks for BuySilver1. The wait dialog and StorePageBlockUI stay up until the
        // answer comes.
        Assert.Equal("BuySilver1", Billing.Requests[Billing.Requests.Count - 1]);
        Assert.True(Example.Stage.Find("PleaseWaitDialog").activeInHierarchy);
        Assert.True(GlobalGameData.StorePageBlockUI);
        // An unpaid answer within 1.5 seconds clears both and credits nothing.
        Play.Wait(1.5f);
        Assert.False(Example.Stage.Find("PleaseWaitDialog").activeInHierarchy);
        Assert.False(GlobalGameData.StorePageBlockUI);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void APaidPurchaseCreditsItsPackAndEverySlotHasItsOwnProduct()
    {
        OpenCoins();
        Billing.SetPaidAnswer(true);
        Play.Tap("Coins", "BuyCoin3");
        Play.Wait(1.5f);
        Assert.Equal(80000, PlayerPrefs.GetInt("TotalCoin"));
        Play.Tap("Coins", "BuyCoin7");
        Play.Wait(1.5f);
        // Each slot asks for its own product and credits its own pack: BuyCoin3 adds 80000 coins
        // and BuyCoin7 adds 2000 gold.
        Assert.Equal("UltimatePack", Billing.Requests[Billing.Requests.Count - 1]);
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalGoldCoin"));
        Play.Tap("Coins", "BuyCoin5");
        Assert.Equal("BuyGold2", Billing.Requests[Billing.Requests.Count - 1]);
        Play.Wait(1.5f);

        Play.Tap("Coins", "BuyDoubleCoin");
        Play.Wait(1.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("IsHaveDoubleCoin"));
        Assert.True(Play.Get<Renderer>("DoubleCoinAlreadyBought").enabled);
        int asked = Billing.Requests.Count;
        // Once the double coin is owned, a second press sends no request to Billing.
        Play.Tap("Coins", "BuyDoubleCoin");
        Assert.Equal(asked, Billing.Requests.Count);
    }

    [Fact]
    public void TheFreeModeCreditsAtOnce()
    {
        // IsInDebug credits BuyCoin2's 35000 coins at once, without asking Billing.
        OpenCoins(() => GlobalGameData.IsInDebug = true);
        int asked = Billing.Requests.Count;
        Play.Tap("Coins", "BuyCoin2");
        Assert.Equal(35000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(asked, Billing.Requests.Count);
    }

    [Fact]
    public void TheAdWallCreditsTheScoreItReports()
    {
        OpenCoins();
        Play.Tap("Coins", "OnMenuFreeGet");
        Assert.True(Example.Stage.Find("JFQDesc").activeInHierarchy);
        Assert.True(GlobalGameData.StorePageBlockUI);
        Play.Tap("Coins", "OnGoToJFQ");
        Assert.False(GlobalGameData.StorePageBlockUI);

        // The send commands deliver the ad wall's callbacks to Coins. A received ad shrinks
        // FreeGetBtn to 0.8, and a queried score of 300 followed by an ok reduce shows 300 after
        // 0.6 seconds.
        Example.Program.Run("send Coins ImmobViewDidReceivedAd 1");
        Assert.Equal(0.8f, Example.Stage.Find("FreeGetBtn").transform.localScale.x, 3);
        Example.Program.Run("send Coins ImmobViewQueryScore 300,points");
        Example.Program.Run("send Coins ImmobViewReduceScore 1,ok");
        Play.Wait(0.6f);
        Assert.Equal("300", Play.Text("JFQAddCoinCount"));
        Example.Program.Run("send Coins ImmobOnDismissScreen closed");
        // After the dismiss, OnAddJFQCoin credits the reported 300 and hides the panel.
        Play.Tap("Coins", "OnAddJFQCoin");
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCoin"));
        Assert.False(Example.Stage.Find("JFQAddCoin").activeInHierarchy);
    }
}
