using UnityEngine;
using Xunit;

public class OnlineTests
{
    [Fact]
    public void ARegisteredPlayerIsWelcomedAndOKOpensTheStore()
    {
        // IsRegisterUser set to 1 marks the player as registered, so loading takes the welcome
        // path and does not register.
        Play.Start("GameLoading", set => set("IsRegisterUser", 1));
        // The name is saved after Play.Start has already started the scene, so the scenes are
        // registered and GameLoading is started again, and that start reads the name.
        PlayerPrefs.SetString("UserName", "Ann");
        Example.Scenes.Register();
        Host.Start("GameLoading");
        Play.Wait(1);
        Assert.Equal("欢迎回来", Play.Text("yourNameText"));
        Assert.Equal("Ann", Play.Text("userNameText"));
        Assert.True(Example.Stage.Find("buttonOkObj").activeInHierarchy);
        // Invoke_LoadScene is the message the OK button sends, and it leads to the Store level.
        Play.Tap("GameLoading", "Invoke_LoadScene");
        Assert.Equal("Store", Host.LoadedLevel);
    }

    [Fact]
    public void ANewPlayerIsRegisteredAndKeepsHisName()
    {
        // With no IsRegisterUser key the scene registers a new player against the local server
        // that Play.Start set as http_proxy, and half a second is enough for the reply.
        Play.Start("GameLoading");
        Play.Wait(0.5f);
        string name = Play.Text("userNameText");
        Assert.StartsWith("Player", name);
        // The generated name is saved under UserName and the flag is set to 1, so a later start
        // takes the registered path of the first test.
        Assert.Equal(name, PlayerPrefs.GetString("UserName"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsRegisterUser"));
        Assert.True(Example.Stage.Find("buttonOkObj").activeInHierarchy);
    }

    [Fact]
    public void AFailedRegistrationOrNoNetworkGoesOnToTheStore()
    {
        // The callback runs after Play.Start has made the network reachable and before the scene
        // starts, so this override is in place from the scene's first frame.
        Play.Start("GameLoading", set => Application.internetReachability = NetworkReachability.NotReachable);
        Assert.Equal("无网络连接", Play.Text("registeringText"));
        // Without a network the scene still moves on to the Store within 2.5 seconds.
        Play.Wait(2.5f);
        Assert.Equal("Store", Host.LoadedLevel);

        Play.Start("GameLoading");
        // Here the network is cut only after Play.Start's first frame, so the scene first takes
        // the registering path and then shows the failure text instead of the no-network one.
        Application.internetReachability = NetworkReachability.NotReachable;
        Play.Wait(0.5f);
        Assert.Equal("注册失败", Play.Text("registeringText"));
        // A failed registration saves no name.
        Assert.False(PlayerPrefs.HasKey("UserName"));
        Play.Wait(2.5f);
        Assert.Equal("Store", Host.LoadedLevel);
    }

    [Fact]
    public void TheWelcomeTimesOutIntoTheStoreAfter30Seconds()
    {
        Play.Start("GameLoading", set => set("IsRegisterUser", 1));
        // The welcome is still up at 29 seconds and gone by 31 with no tap, so the timeout falls
        // between the two.
        Play.Wait(29);
        Assert.Equal("GameLoading", Host.LoadedLevel);
        Play.Wait(2);
        Assert.Equal("Store", Host.LoadedLevel);
    }

    [Fact]
    public void TheEndOfARunSubmitsItsDistanceAndShowsTheRanks()
    {
        Play.Start("GameLoading");
        Play.Wait(0.5f);
        Play.Tap("GameLoading", "Invoke_LoadScene");
        // The tap registers the player and the Game level is then loaded directly. Three seconds
        // of waiting lets the run's opening finish.
        Application.LoadLevel("Game");
        Play.Wait(3);
        // Moving the car forward gives the run a distance to submit, and cutting the fuel then
        // ends the run.
        GlobalGameData.CurrentCarObject.transform.position += new Vector3(12.34f, 0, 0);
        Play.Wait(0.1f);
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(0.5f);
        HighScoreController ranks = Play.Get<HighScoreController>("RankPanel");
        // The local server knows only this player, so the best rank and the total are both 1 and
        // rank icon 2 is shown.
        Assert.Equal(1, ranks.RankBest);
        Assert.True(ranks.currentRankIconOut[2].activeInHierarchy);
        Assert.Equal("1", ranks.totalRankOut.Text);
        // The score posted is read back through HighscoreTools. It is the distance times ten,
        // truncated: a distance of 12.345 gives 123.
        Score row = HighscoreTools.getDataScoreTransform(Play.Get<PGHighScoreBinding>("HighScore").resultPostReturn(), 1)[0];
        Assert.Equal((int)(GlobalGameData.CurrentRunDistance * 10), row.score);
    }

    [Fact]
    public void RanksForAnUnknownPlayerShowTheWaitingIcons()
    {
        // Starting Game directly skips loading, so no player is registered, and the ranks show
        // icon 0 instead of icon 2.
        Play.Start("Game", set => set("IsGuidePass", 1));
        Play.Wait(3);
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(0.5f);
        HighScoreController ranks = Play.Get<HighScoreController>("RankPanel");
        Assert.True(ranks.currentRankIconOut[0].activeInHierarchy);
        Assert.False(ranks.currentRankIconOut[2].activeInHierarchy);
    }

    [Fact]
    public void TheHighScoreDemoCreatesPlayersSendsScoresAndListsTheTop()
    {
        Play.Start("HighScoreDemo");
        // GUI.Click matches buttons by their label exactly as written, so these strings have to
        // follow the demo's button texts.
        GUI.Click("Create Player (easy field)");
        GUI.Type("100", "250");
        Play.Wait(0.1f);
        GUI.Click("Send Easy Mode");
        Play.Wait(0.1f);
        GUI.Type("PlayerBHard", "Bob");
        GUI.Type("50", "300");
        Play.Wait(0.1f);
        GUI.Click("Create Player (hard field)");
        Play.Wait(0.1f);
        GUI.Click("Send Hard Mode");
        Play.Wait(0.1f);
        GUI.Click("Refesh Actual Easy");
        Play.Wait(0.1f);
        Assert.Contains(GUI.Shown, s => s.Contains("PlayerAEasy") && s.Contains("current:250"));
        GUI.Click("Refesh Actual Hard");
        Play.Wait(0.1f);
        Assert.Contains(GUI.Shown, s => s.Contains("Bob") && s.Contains("all:300"));
    }

    [Fact]
    public void TheTitleAndEndMenuGameCenterButtonsReportTheSavedBests()
    {
        Play.Start("Store", set => { set("IsGuidePass", 1); set("BestCombo", 777); });
        // BestRunDistance is a float, which the int setter passed to the callback cannot write, so
        // it is set after the start and before the tap.
        PlayerPrefs.SetFloat("BestRunDistance", 5555.5f);
        Play.Tap("Title", "OnGameCenter");
        Assert.Equal(777, GameCenterBinding.Scores[GlobalGameData.LBID_BestCombo]);
        // The saved distance is reported times ten: 5555.5 gives 55555.
        Assert.Equal(55555, GameCenterBinding.Scores[GlobalGameData.LBID_BestRunDistance]);

        Play.Start("Game", set => set("IsGuidePass", 1));
        Play.Wait(3);
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(2);
        // The key is saved just before the tap, so the check shows that the end menu reads the
        // best at the moment of the tap.
        PlayerPrefs.SetInt("BestHitCarCount", 888);
        Play.Tap("EndMenu", "OnGameCenter");
        Assert.Equal(888, GameCenterBinding.Scores[GlobalGameData.LBID_BestHitCarCount]);
    }

    [Fact]
    public void QuitFromTheTitleTellsAndroidToExit()
    {
        Play.Start("Store", set => set("IsGuidePass", 1));
        Play.Wait(3);
        Play.Tap("Title", "Invoke_QuitGame");
        Assert.Contains(AndroidJavaClass.Calls, c => c.EndsWith("SendEventToNative(exitGame, null)"));
    }
}
