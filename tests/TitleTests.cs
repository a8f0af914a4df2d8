/*
 * Checks the title menu in the Store scene: the profile, credits and more-games panels open and
 * close, and the store opens once the tutorial is done. Starting from GameLoading instead, it
 * checks what the switches read from DEBUG_SWITCHES do to the saved data.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void ProfileShowsTheSavedTotalsAndBackReturns()
    {
        Play.Start("Store", set => { set("IsGuidePass", 1); set("TotalHitCar", 42); set("BestHitCarCount", 9); set("BestCombo", 7); });
        // The floats are written after Play.Start, because set takes only ints.
        PlayerPrefs.SetFloat("TotalRunDistance", 123.45f);
        PlayerPrefs.SetFloat("BestRunDistance", 12.34f);
        Play.Wait(3);
        Play.Tap("Title", "OnTitleProfile");
        Assert.True(Example.Stage.Find("Title_Profile").activeInHierarchy);
        // Distances show as whole numbers of ten times the saved value: 123.45 gives 1234 and
        // 12.34 gives 123.
        Assert.Equal("1234", Play.Text("TotalRun"));
        Assert.Equal("123", Play.Text("OneTimeRun"));
        Assert.Equal("42", Play.Text("TotalDestroy"));
        Assert.Equal("9", Play.Text("OneTileDestroy"));
        Assert.Equal("7", Play.Text("BestCombo"));
        Play.Wait(1);
        Play.Tap("Title", "OnProfileBack");
        Assert.False(Example.Stage.Find("Title_Profile").activeInHierarchy);
        Assert.True(Example.Stage.Find("TitleAll").activeInHierarchy);
    }

    [Fact]
    public void CreditsOpenAndClose()
    {
        Play.Start("Store", set => set("IsGuidePass", 1));
        Play.Wait(3);
        Play.Tap("Title", "OnTitleCredit");
        Assert.True(Example.Stage.Find("Title_Credit").activeInHierarchy);
        Play.Wait(1);
        Play.Tap("Title", "OnCreditBack");
        Assert.False(Example.Stage.Find("Title_Credit").activeInHierarchy);
    }

    [Fact]
    public void MoreGamesOpensItsLinkAndCloses()
    {
        Play.Start("Store", set => set("IsGuidePass", 1));
        Play.Wait(3);
        Play.Tap("Title", "OnTitleMoreGame");
        Assert.True(Example.Stage.Find("MoreGameDlg").activeInHierarchy);
        // The link is checked through the logged OpenURL call, and the dialog closes by itself
        // within the following second.
        Play.Tap("Title", "OnMoreGameNinjaEye");
        Assert.Contains("OpenURL " + GlobalGameData.URL_NinjaEye, Play.Log.ToString());
        Play.Wait(1);
        Assert.False(Example.Stage.Find("MoreGameDlg").activeInHierarchy);
    }

    [Fact]
    public void PlayAfterTheTutorialOpensTheStore()
    {
        // StoreGuideOver lets the store open outside its guide, and the coin label shows the
        // seeded 321.
        Play.Start("Store", set => { set("IsGuidePass", 1); set("StoreGuideOver", 1); set("TotalCoin", 321); });
        Play.Wait(3);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
        Assert.Equal("Store", Host.LoadedLevel);
        Assert.Equal("321", Play.Text("TotalCoinText"));
        Assert.False(Example.Stage.Find("TitleAll").activeInHierarchy);
    }

    [Fact]
    public void TheDebugSwitchesSkipTheGuidesAddCoinsAndTheProfileResetsToDebugData()
    {
        // The switches are cleared in finally, so later tests start without them.
        System.Environment.SetEnvironmentVariable("DEBUG_SWITCHES", "isDebugSkipGuide,isDebugAddCoin,isDebugClickProfileIntoDebugMode");
        try
        {
            Play.Start("GameLoading", set => set("BestCombo", 7));
            // The add-coin switch sets 1000000 coins as soon as loading starts.
            Assert.Equal(1000000, PlayerPrefs.GetInt("TotalCoin"));
            Play.Tap("GameLoading", "Invoke_LoadScene");
            Play.Wait(3);
            // With the profile switch, opening the profile replaces the save with debug data:
            // 500000 coins, 3 life items and a best combo of 0 instead of the seeded 7.
            Play.Tap("Title", "OnTitleProfile");
            Assert.Equal(500000, PlayerPrefs.GetInt("TotalCoin"));
            Assert.Equal(3, PlayerPrefs.GetInt("ItemLifeCount"));
            Assert.Equal("0", Play.Text("BestCombo"));
            Play.Wait(1);
            Play.Tap("Title", "OnProfileBack");
            Play.Tap("Title", "OnTitleStore");
            Play.Wait(2);
            Assert.Equal("Store", Host.LoadedLevel);
            // The skip-guide switch keeps the store out of its guide, although no guide flag was
            // seeded.
            Assert.False(GlobalGameData.IsStoreInGuide);
            Assert.Equal("500000", Play.Text("TotalCoinText"));
        }
        finally { System.Environment.SetEnvironmentVariable("DEBUG_SWITCHES", null); }
    }
}
