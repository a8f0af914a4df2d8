using System;
using UnityEngine;
using Xunit;

public class TimeTests
{
    static void OpenStore(int lives, double lastMinutesAgo, bool online = true)
    {
        Play.Start("Store", set =>
        {
            set("IsGuidePass", 1); set("StoreGuideOver", 1); set("LastOpenDay", DateTime.Now.DayOfYear); set("LifeCurrent", lives);
            if (lastMinutesAgo >= 0) PlayerPrefs.SetString("LastTime", DateTime.Now.AddMinutes(-lastMinutesAgo).ToString());
            if (!online) Application.internetReachability = NetworkReachability.NotReachable;
        });
        Play.Wait(3);
    }

    [Fact]
    public void TheGameFetchesTheServersTimeAtStart()
    {
        Play.Start("GameLoading");
        Play.Wait(3);
        Assert.InRange((DateTime.Now - GlobalGameData.curNetworkTime).TotalSeconds, -2, 5);
    }

    [Fact]
    public void ALifeComesBackEveryPeriodFromTheSavedStartWithItsCountdown()
    {
        OpenStore(3, 17);
        Assert.Equal("5", Play.Text("LifeCounter/lifeCurrent"));
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.StartsWith("06:5", Play.Text("timeCountDown"));

        OpenStore(5, 60);
        Assert.Equal(6, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.False(PlayerPrefs.HasKey("LastTime"));
        Assert.Equal(string.Empty, Play.Text("timeCountDown"));
    }

    [Fact]
    public void ARunSpendsALifeAndStartsTheClock()
    {
        OpenStore(6, -1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
        Play.Tap("Store", "OnPlay");
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.True(Example.Stage.Find("iconMinus").activeInHierarchy);
        Assert.InRange((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("LastTime"))).TotalSeconds, -2, 10);
    }

    [Fact]
    public void OfflineTheStartIsDroppedAndNoLifeComesBackUntilTheTimeIsKnown()
    {
        OpenStore(3, 60, online: false);
        Assert.False(PlayerPrefs.HasKey("LastTime"));
        Assert.Equal(3, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.Equal(string.Empty, Play.Text("timeCountDown"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Play.Wait(3);
        Assert.Equal(3, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.True(PlayerPrefs.HasKey("LastTime"));
        Assert.StartsWith("07:5", Play.Text("timeCountDown"));
    }

    [Fact]
    public void TheTimeScriptLogsTheYearTheServiceSends()
    {
        Play.Start("TimeTest");
        Play.Wait(3);
        Assert.Contains("x1.InnerText" + DateTime.Now.Year, Play.Log.ToString());
    }
}
