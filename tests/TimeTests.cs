/*
 * Checks how lives come back over time from a saved start time, using the server's time when it
 * can be fetched. OpenStore seeds the lives and a LastTime some minutes in the past. It can also
 * switch to a day-first culture, take the network away, or point http_proxy at a closed port so
 * the time server cannot be reached; serverUp keeps the old proxy value so it can be put back. The
 * traced numbers fit a period of eight minutes and a cap of six lives.
 */
using System;
using UnityEngine;
using Xunit;

public class TimeTests
{
    static string serverUp;

    static void OpenStore(int lives, double lastMinutesAgo, bool online = true, bool serverDown = false, bool dayFirst = false)
    {
        Play.Start("Store", set =>
        {
            if (dayFirst) System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            serverUp = Environment.GetEnvironmentVariable("http_proxy");
            if (serverDown)
            {
                // The time server stops answering: its port is closed.
                System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                closed.Start();
                // Port 0 lets the system pick a free port, and once the listener stops, nothing
                // listens at that address.
                Environment.SetEnvironmentVariable("http_proxy", "http://" + closed.LocalEndpoint);
                closed.Stop();
            }
            set("IsGuidePass", 1); set("StoreGuideOver", 1); set("LastOpenDay", DateTime.Now.DayOfYear); set("LifeCurrent", lives);
            // A negative lastMinutesAgo leaves LastTime unset.
            if (lastMinutesAgo >= 0) PlayerPrefs.SetString("LastTime", DateTime.Now.AddMinutes(-lastMinutesAgo).ToString());
            if (!online) Application.internetReachability = NetworkReachability.NotReachable;
        });
        Play.Wait(3);
    }

    [Fact]
    public void TheGameFetchesTheServersTimeAtStart()
    {
        // On a device whose dates read day first, the server's month-first date is read all the same.
        Play.Start("GameLoading", set => System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB"));
        Play.Wait(3);
        Assert.InRange((DateTime.Now - GlobalGameData.curNetworkTime).TotalSeconds, -2, 5);
    }

    [Fact]
    public void ALifeComesBackEveryPeriodFromTheSavedStartWithItsCountdown()
    {
        // 17 minutes at one life per 8 minutes give 3 + 2 = 5 lives, with 16 minutes used and 1
        // carried over, so 06:5x remains; en-GB makes the saved string day-first.
        OpenStore(3, 17, dayFirst: true);
        Assert.Equal("5", Play.Text("LifeCounter/lifeCurrent"));
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.StartsWith("06:5", Play.Text("timeCountDown"));

        // Five lives plus 60 minutes reach the cap of 6, which removes LastTime and blanks the
        // countdown.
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
    public void WithTheTimeServerDownARunStartsNoClockAndTheNextStartCountsFromTheServersTime()
    {
        // With no server, the run still spends a life but writes no LastTime.
        OpenStore(6, -1, serverDown: true);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(2);
        Play.Tap("Store", "OnPlay");
        Play.Wait(0.5f);
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.False(PlayerPrefs.HasKey("LastTime"));

        // With the proxy restored and the store restarted with no saved start, the countdown
        // begins afresh from the server's time at 07:5x.
        Environment.SetEnvironmentVariable("http_proxy", serverUp);
        Example.Scenes.Register();
        Host.Start("Store");
        Play.Wait(3);
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.StartsWith("07:5", Play.Text("timeCountDown"));
    }

    [Fact]
    public void TheLocalTimeSwitchCountsDownWithNoServer()
    {
        // With local time and no server, 3 of 8 minutes have passed, leaving 04:5x and still 4
        // lives.
        Environment.SetEnvironmentVariable("DEBUG_SWITCHES", "isDebugUseLocalTime");
        try { OpenStore(4, 3, serverDown: true); }
        finally { Environment.SetEnvironmentVariable("DEBUG_SWITCHES", null); }
        Assert.Equal(4, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.StartsWith("04:5", Play.Text("timeCountDown"));

        // With the set-time switch too, the start is 2013-01-29 09:00: every life comes back at once.
        Environment.SetEnvironmentVariable("DEBUG_SWITCHES", "isDebugUseLocalTime,isDebugUseSetTime");
        try { OpenStore(3, -1, serverDown: true); }
        finally { Environment.SetEnvironmentVariable("DEBUG_SWITCHES", null); }
        Assert.Equal(6, PlayerPrefs.GetInt("LifeCurrent"));
    }

    [Fact]
    public void ARunAfterAWhileInTheStoreStartsTheFullCountdown()
    {
        Environment.SetEnvironmentVariable("DEBUG_SWITCHES", "isDebugUseLocalTime");
        try { OpenStore(6, -1, serverDown: true); }
        finally { Environment.SetEnvironmentVariable("DEBUG_SWITCHES", null); }
        Play.Tap("Title", "OnTitleStore");
        // Thirty seconds in the store do not shorten the countdown that the run starts.
        Play.Wait(30);
        Play.Tap("Store", "OnPlay");
        Play.Wait(0.5f);
        Assert.Equal("07:59", Play.Text("timeCountDown"));
    }

    [Fact]
    public void OfflineTheStartIsDroppedAndNoLifeComesBackUntilTheTimeIsKnown()
    {
        // Offline, the 60-minute-old start is dropped rather than counted, so the lives stay at 3.
        OpenStore(3, 60, online: false);
        Assert.False(PlayerPrefs.HasKey("LastTime"));
        Assert.Equal(3, PlayerPrefs.GetInt("LifeCurrent"));
        Assert.Equal(string.Empty, Play.Text("timeCountDown"));

        // Back online, a new start is saved and counts from now, so the lost hour returns no life.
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
        // The expected log line is the literal prefix followed by the current year.
        Assert.Contains("x1.InnerText" + DateTime.Now.Year, Play.Log.ToString());
    }
}
