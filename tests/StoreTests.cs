/*
 * Drives the store scene by tapping named handlers, swiping, pressing keys and touching, then
 * checks saved PlayerPrefs, GlobalGameData fields, label texts and which objects are active. Most
 * tests go through OpenStore, which seeds prefs in the callback given to Play.Start, taps from the
 * title into the store and returns its StoreMenuControl. A test can pass its own seeding to add
 * values or to override the defaults. The waits give scene loads and page transitions time to
 * finish before the next input or assertion.
 */
using System;
using UnityEngine;
using Xunit;

public class StoreTests
{
    /// <summary>The store after the title, both guides passed and today's reward box already taken.</summary>
    static StoreMenuControl OpenStore(Action<Action<string, int>> more = null)
    {
        Play.Start("Store", set =>
        {
            set("IsGuidePass", 1); set("StoreGuideOver", 1); set("LastOpenDay", DateTime.Now.DayOfYear);
            // set takes only ints, so the time string goes to PlayerPrefs directly, written in the
            // current culture's date format.
            PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());
            // Runs after the defaults, so a test's own set calls override them.
            if (more != null) more(set);
        });
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
        return Play.Get<StoreMenuControl>("Store");
    }

    [Fact]
    public void UpgradePaysThePriceAndSavesTheLevelOrShakesTheCounter()
    {
        // Starting from 25 gold coins, the first upgrade leaves 15, so it cost 10, and it raises
        // the saved level to 2.
        OpenStore(set => set("TotalGoldCoin", 25));
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(15, GlobalGameData.TotalGoldCoin);
        Assert.Equal(15, PlayerPrefs.GetInt("TotalGoldCoin"));
        Assert.Equal(2, PlayerPrefs.GetInt("Car7_Upgrade1"));
        Assert.Equal("15", Play.Text("UpgradeCar7/Upgrade1Btn/UpgradeBuyText"));

        // These two taps spend the remaining 15 coins and leave the level at 3, with the buy label
        // then empty.
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(0, GlobalGameData.TotalGoldCoin);
        Assert.Equal(3, PlayerPrefs.GetInt("Car7_Upgrade1"));
        Assert.Equal(string.Empty, Play.Text("UpgradeCar7/Upgrade1Btn/UpgradeBuyText"));

        // A second store with only 5 coins refuses the upgrade: the balance stays, no level key is
        // written and the gold counter's animation plays.
        OpenStore(set => set("TotalGoldCoin", 5));
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(5, GlobalGameData.TotalGoldCoin);
        Assert.False(PlayerPrefs.HasKey("Car7_Upgrade1"));
        Assert.True(Play.Get<Animation>("TotalGoldCoinText").isPlaying);
    }

    [Fact]
    public void TheStoreGuideWalksANewPlayerToHisFirstCarAndRun()
    {
        // No StoreGuideOver is seeded, so entering the store starts its guide, and 10000 coins
        // cover the car the guide has the player buy.
        Play.Start("Store", set => { set("IsGuidePass", 1); set("TotalCoin", 10000); });
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
        Assert.True(GlobalGameData.IsStoreInGuide);
        Assert.True(Example.Stage.Find("Guide_DialogStep0").activeInHierarchy);
        // During the guide, the Items tap lands on the vehicles page.
        Play.Tap("Store", "OnItems");
        Assert.Equal(StoreMenuControl.PageState.Page_Vehicles, Play.Get<StoreMenuControl>("Store").CurState);
        Play.Tap("Store", "OnGuideNext");
        Play.Wait(1.5f);
        Play.Tap("Store", "OnGuideNext");
        Play.Wait(1.5f);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Left);
        Play.Wait(0.5f);
        // Play within the guide's step cooldown leaves the guide at its step and the car locked.
        Play.Tap("Store", "OnPlay");
        Assert.Equal(0, PlayerPrefs.GetInt("PiLi_Unlocked"));
        Play.Wait(1);
        Assert.True(Example.Stage.Find("PagePiLi").activeInHierarchy);
        // Once the cooldown has passed, this Play buys the PiLi for 10000 − 5000 = 5000 coins and
        // keeps the store open at guide step 4 instead of starting a run.
        Play.Tap("Store", "OnPlay");
        Play.Wait(1.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("PiLi_Unlocked"));
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal("Store", Host.LoadedLevel);
        Assert.True(Example.Stage.Find("Guide_DialogStep4").activeInHierarchy);
        // Play at step 4 ends the guide, and the run then loads with the PiLi and 5 lives.
        Play.Tap("Store", "OnPlay");
        Assert.Equal(1, PlayerPrefs.GetInt("StoreGuideOver"));
        Play.Wait(2);
        Assert.Equal("Game", Host.LoadedLevel);
        Assert.Equal(CarType.PiLi, GlobalGameData.CurrentCarType);
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
    }

    [Fact]
    public void ABoughtCarIsUpgradedAndDrivenOnALaterStart()
    {
        OpenStore(set => { set("PiLi_Unlocked", 1); set("UsingCar", 1); set("TotalCoin", 1000); });
        // The second upgrade takes all 1000 coins and sets its level to 2, and Play then runs with
        // the seeded car in use.
        Play.Tap("UpgradePiLi", "DoUpgrade2");
        Assert.Equal(2, PlayerPrefs.GetInt("PiLi_Upgrade2"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoin"));
        Play.Tap("Store", "OnPlay");
        Play.Wait(2);
        Assert.Equal("Game", Host.LoadedLevel);
        Assert.Equal(CarType.PiLi, GlobalGameData.CurrentCarType);
    }

    [Fact]
    public void TheDailyBoxOpensOncePerDayAfterOneFromLateLastYear()
    {
        // Seeds a day number other than today's, usually one ahead of it, which can only be left
        // over from last year: day 40 gives 41, and day 366 wraps to 1.
        Play.Start("Store", set => { set("IsGuidePass", 1); set("StoreGuideOver", 1); set("LastOpenDay", DateTime.Now.DayOfYear % 366 + 1); });
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(5);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastOpenDay"));
        // Both coin kinds are summed, because the test checks only that the box paid out
        // something.
        int coins = PlayerPrefs.GetInt("TotalCoin") + PlayerPrefs.GetInt("TotalGoldCoin");
        Assert.True(coins > 0);
        Assert.Equal(PlayerPrefs.GetInt("TotalCoin"), GlobalGameData.TotalCoin);
        Assert.False(GlobalGameData.StorePageBlockUI);

        // A second start on the same day, with no new seeding, must not open the box again, so the
        // coin sum stays the same.
        Example.Scenes.Register();
        Host.Start("Store");
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(4);
        Assert.Equal(coins, PlayerPrefs.GetInt("TotalCoin") + PlayerPrefs.GetInt("TotalGoldCoin"));
    }

    [Fact]
    public void VehiclesPageBySwipeAndArrowsAndWrapAround()
    {
        StoreMenuControl store = OpenStore();
        Play.Tap("Store", "OnVehicles");
        Play.Wait(1.2f);
        // Swiping left moves up one index, onto the PiLi page, and hides the Car7 page.
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Left);
        Play.Wait(1);
        Assert.Equal(1, store.CurVehiclePageIndex);
        Assert.True(Example.Stage.Find("PagePiLi").activeInHierarchy);
        Assert.False(Example.Stage.Find("PageCar7").activeInHierarchy);
        // Right steps the index down and wraps from the first page to the last: 1 → 0 → 8, which
        // is PageLast.
        Play.Tap("Store", "OnPageRight");
        Play.Wait(1);
        Play.Tap("Store", "OnPageRight");
        Play.Wait(1);
        Assert.Equal(8, store.CurVehiclePageIndex);
        Assert.True(Example.Stage.Find("PageLast").activeInHierarchy);
    }

    [Fact]
    public void PagesOpenAndBackReturnsToTheVehicles()
    {
        StoreMenuControl store = OpenStore();
        Play.Tap("Store", "OnVehicles");
        Play.Wait(1.2f);
        // Each page tap leaves the vehicles state at once, and Back restores it at once. The waits
        // only let the transitions finish.
        foreach (string page in new[] { "OnItems", "OnGetCoins", "OnGetGameLife" })
        {
            Play.Tap("Store", page);
            Assert.NotEqual(StoreMenuControl.PageState.Page_Vehicles, store.CurState);
            Play.Wait(1.6f);
            Play.Tap("Store", "OnBack");
            Assert.Equal(StoreMenuControl.PageState.Page_Vehicles, store.CurState);
            Play.Wait(1.2f);
        }
        Play.Tap("Store", "OnMission");
        Assert.True(Example.Stage.Find("TaskManager").activeInHierarchy);
        Assert.Equal(3, Play.Get<TaskManager>("TaskManager").Tasks.Length);
        Assert.Contains("一次游戏跑1000米", Play.Get<TaskManager>("TaskManager").Tasks[0].DescSingle.Text);
        Play.Tap("Store", "OnBack");
        Assert.False(Example.Stage.Find("TaskManager").activeInHierarchy);
        Assert.Equal(StoreMenuControl.PageState.Page_Vehicles, store.CurState);
    }

    [Fact]
    public void BackOnTheFirstVehiclePageReturnsToTheTitle()
    {
        StoreMenuControl store = OpenStore();
        // Escape acts as back here. After the transition the title is shown and the store's black
        // mask is hidden.
        Example.Program.Run("key Escape");
        Play.Wait(2);
        Assert.True(Example.Stage.Find("TitleAll").activeInHierarchy);
        Assert.False(store.BlackMask.activeInHierarchy);
    }

    [Fact]
    public void ALockedCarIsUnlockedWithCoinsSelectedAndResetRelocksIt()
    {
        OpenStore(set => set("TotalCoin", 6000));
        Play.Tap("Store", "OnVehicles");
        Play.Wait(1.2f);
        Play.Tap("Store", "OnPageLeft");
        Play.Wait(1);
        UpgradeItemLogic pili = Play.Get<UpgradeItemLogic>("UpgradePiLi");
        Assert.False(pili.IsUnlocked);
        // Selecting the locked PiLi buys it (6000 − 5000 = 1000 left), unlocks it, makes it the
        // car in use and moves its Using marker to z = −0.31, checked to three decimals.
        Play.Tap("UpgradePiLi", "DoSelectCar");
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("PiLi_Unlocked"));
        Assert.Equal((int)CarType.PiLi, PlayerPrefs.GetInt("UsingCar"));
        Assert.Equal(-0.31f, pili.Using.transform.localPosition.z, 3);

        Play.Tap("Store", "OnPageLeft");
        Play.Wait(1);
        // With 1000 coins left, selecting the Muscle changes neither the coins nor the car in use.
        Play.Tap("UpgradeMuscle", "DoSelectCar");
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal((int)CarType.PiLi, PlayerPrefs.GetInt("UsingCar"));
        Play.Tap("Store", "OnPageRight");
        Play.Wait(1);

        // Reset relocks the PiLi. The −1 default shows that the upgrade level is written back as 0
        // rather than deleted.
        Play.Tap("UpgradePiLi", "DoReset");
        Assert.Equal(0, PlayerPrefs.GetInt("PiLi_Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("PiLi_Upgrade1", -1));
    }

    [Fact]
    public void TheInfoPageBlocksTheStoreUntilTouched()
    {
        OpenStore(set => set("TotalGoldCoin", 100));
        // Opening Car7's info blocks the store and records that the info was seen, and the upgrade
        // tap made while it is open takes no coins.
        Play.Tap("UpgradeCar7", "OnClickInfo");
        Assert.True(GlobalGameData.StorePageBlockUI);
        Assert.Equal(1, PlayerPrefs.GetInt("Car7_Info"));
        Play.Tap("UpgradeCar7", "DoUpgrade1");
        Assert.Equal(100, GlobalGameData.TotalGoldCoin);
        // A touch held for a second and then released closes the info page and lifts the block.
        Input.Touch(true);
        Play.Wait(1);
        Input.Touch(false);
        Assert.False(GlobalGameData.StorePageBlockUI);
        Assert.False(Play.Get<UpgradeItemLogic>("UpgradeCar7").InfoPage.activeInHierarchy);
    }

    [Fact]
    public void PlaySpendsALifeAndWithNoneLeftOpensTheLivesPage()
    {
        // With no lives, Play opens the lives page and no run loads. With 3 lives, Play spends one
        // and the run loads.
        StoreMenuControl store = OpenStore(set => set("LifeCurrent", 0));
        Play.Tap("Store", "OnPlay");
        Assert.Equal(StoreMenuControl.PageState.Page_GetGameLife, store.CurState);
        Play.Wait(2);
        Assert.Equal("Store", Host.LoadedLevel);

        store = OpenStore(set => set("LifeCurrent", 3));
        Play.Tap("Store", "OnPlay");
        Assert.Equal(2, PlayerPrefs.GetInt("LifeCurrent"));
        Play.Wait(2);
        Assert.Equal("Game", Host.LoadedLevel);
    }

    [Fact]
    public void PlayOnALockedCarOffersItForUnlock()
    {
        StoreMenuControl store = OpenStore(set => set("TotalCoin", 100));
        Play.Tap("Store", "OnVehicles");
        Play.Wait(1.2f);
        Play.Tap("Store", "OnPageLeft");
        Play.Wait(1);
        // 100 coins fall far short of the PiLi's 5000, so Play shakes the coin counter, loads no
        // run and spends no life; the default of 6 passes whether the key is missing or holds 6.
        Play.Tap("Store", "OnPlay");
        Assert.True(Play.Get<Animation>("TotalCoinText").isPlaying);
        Play.Wait(2);
        Assert.Equal("Store", Host.LoadedLevel);
        Assert.Equal(6, PlayerPrefs.GetInt("LifeCurrent", 6));
    }
}
