using System;
using UnityEngine;
using Xunit;

public class ItemTests
{
    static void OpenItems(int coins, int gold)
    {
        // The setter runs before the scene loads, so the title and store read these values on
        // their first frame.
        Play.Start("Store", set =>
        {
            set("IsGuidePass", 1); set("StoreGuideOver", 1); set("LastOpenDay", DateTime.Now.DayOfYear);
            set("TotalCoin", coins); set("TotalGoldCoin", gold);
        });
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
    }

    [Fact]
    public void ItemsAreBoughtWithCoinsAndSaved()
    {
        OpenItems(12000, 0);
        Play.Tap("Items", "BuyLife");
        Play.Tap("Items", "BuyDash");
        Play.Tap("Items", "BuyMageDash");
        // 12000 covers exactly the three items, so the third tap leaves 0.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("ItemLifeCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("ItemOpenDashCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("ItemMegaOpenDashCount"));
        Assert.Equal("1", Play.Text("numbItems0"));

        // With 0 coins the buy does nothing except play the coin text's animation.
        Play.Tap("Items", "BuyMageDash");
        Assert.Equal(1, PlayerPrefs.GetInt("ItemMegaOpenDashCount"));
        Assert.True(Play.Get<Animation>("TotalCoinText").isPlaying);
    }

    [Fact]
    public void TheMagnetUpgradesToItsMaxAndDoubleCoinsOnceADay()
    {
        OpenItems(40000, 0);
        for (int i = 0; i < 5; i++) Play.Tap("Items", "BuyUpgradeMagnet");
        Assert.Equal(5, PlayerPrefs.GetInt("MagnetUpgradeLevel"));
        // Five taps reach level 5 but only four are charged: 40000 − 30000 = 10000.
        Assert.Equal(40000 - 2000 - 4000 - 8000 - 16000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(string.Empty, Play.Text("MagnetUpgradeBtn/UpgradeBuyText"));

        Play.Tap("Items", "BuyCoinDouble");
        // The second buy on the same day charges and adds nothing: 10000 − 800 = 9200.
        Play.Tap("Items", "BuyCoinDouble");
        Assert.Equal(1, PlayerPrefs.GetInt("ItemCoinDoubleCount"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastBuyDoubleDay"));
        Assert.Equal(10000 - 800, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void BoughtBoxesOpenAndSaveTheirRewards()
    {
        OpenItems(1000, 500);
        Play.Tap("Items", "BuyTongBox");
        Assert.Equal(700, PlayerPrefs.GetInt("TotalCoin"));
        Play.Wait(4);
        // A box may give coins, gold or any of three items, so everything gained over the 700
        // coins and 500 gold is added up.
        int rewards = PlayerPrefs.GetInt("TotalCoin") - 700 + PlayerPrefs.GetInt("TotalGoldCoin") - 500
            + PlayerPrefs.GetInt("ItemOpenDashCount") + PlayerPrefs.GetInt("ItemMegaOpenDashCount") + PlayerPrefs.GetInt("ItemLifeCount");
        Assert.True(rewards > 0);
        Assert.False(GlobalGameData.StorePageBlockUI);

        int gold = PlayerPrefs.GetInt("TotalGoldCoin");
        Play.Tap("Items", "BuyRandomBox");
        Assert.Equal(gold - 500, PlayerPrefs.GetInt("TotalGoldCoin"));
        // The UI stays blocked while the random box opens and frees up within 4 s.
        Assert.True(GlobalGameData.StorePageBlockUI);
        Play.Wait(4);
        Assert.False(GlobalGameData.StorePageBlockUI);
    }

    [Fact]
    public void LivesAreBoughtWithGoldAndGoldExchangesForCoins()
    {
        OpenItems(0, 130);
        Play.Tap("Lives", "AddGameLife2");
        // 130 − 25 = 105 gold, and LifeCurrent becomes 9.
        Assert.Equal(105, PlayerPrefs.GetInt("TotalGoldCoin"));
        Assert.Equal(9, PlayerPrefs.GetInt("LifeCurrent"));
        Play.Tap("Lives", "AddGameLife5");
        // 105 gold is not enough for AddGameLife5, so nothing changes.
        Assert.Equal(105, PlayerPrefs.GetInt("TotalGoldCoin"));

        Play.Tap("Coins", "BuyExchange");
        // The exchange trades 100 gold for 10000 coins; with 5 gold left, a second exchange does
        // nothing.
        Assert.Equal(5, PlayerPrefs.GetInt("TotalGoldCoin"));
        Assert.Equal(10000, PlayerPrefs.GetInt("TotalCoin"));
        Play.Tap("Coins", "BuyExchange");
        Assert.Equal(10000, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void TheWeiboRewardIsGivenOnce()
    {
        OpenItems(0, 0);
        Play.Tap("Coins", "GetWeiBoCoin");
        Assert.Contains("OpenURL " + GlobalGameData.URL_WeiBo, Play.Log.ToString());
        Play.Wait(2);
        Assert.Equal("2012", Play.Text("JFQAddCoinCount"));
        Play.Tap("Coins", "OnAddJFQCoin");
        Assert.Equal(2012, PlayerPrefs.GetInt("TotalCoin"));
        // A second Weibo tap opens no reward dialog and adds no coins.
        Play.Tap("Coins", "GetWeiBoCoin");
        Play.Wait(2);
        Assert.False(Example.Stage.Find("JFQAddCoin").activeInHierarchy);
        Assert.Equal(2012, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void SoundAndMusicTogglesAreSavedAndSilenceTheListenerTogether()
    {
        OpenItems(0, 0);
        Assert.Equal(0, Play.Get<UIRadioBtn>("AudioBtn").State);
        Play.Tap("AudioBtnController", "OnAudioBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("IsAudioOn"));
        Assert.Equal(1, Play.Get<UIRadioBtn>("AudioBtn").State);
        Assert.Equal(0f, Play.Get<AudioSource>("AudioManager/PlainSlide").volume);
        // Sound off alone silences the effect sources but leaves the listener at 1; only with
        // music off as well does the listener drop to 0.
        Assert.Equal(1f, AudioListener.volume);
        Play.Tap("AudioBtnController", "OnMusicBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("IsMuteAudioBG"));
        Assert.Equal(0f, Play.Get<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(0f, AudioListener.volume);

        // The store is started again from its saved prefs, so the buttons show the toggles as they
        // were saved.
        Example.Scenes.Register();
        Host.Start("Store");
        Play.Wait(1);
        Assert.Equal(1, Play.Get<UIRadioBtn>("MusicBtn").State);
        Assert.Equal(1, Play.Get<UIRadioBtn>("AudioBtn").State);
    }
}
