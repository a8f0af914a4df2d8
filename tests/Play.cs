using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example host on fresh saved data, as a new install would.</summary>
public static class Play
{
    public static StringWriter Log;

    /// <summary>The session's data as the game starts, put back before each test.</summary>
    static readonly System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object> initial =
        typeof(GlobalGameData).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null));

    /// <summary>The time services' stand-in, reached as the proxy of the game's web requests.</summary>
    static readonly int timePort = TimeServer.Start(0, TimeSpan.Zero);

    public static void Start(string scene, Action<Action<string, int>> prefs = null)
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + timePort);
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "race-tests-" + Guid.NewGuid().ToString("N") + ".txt"));
        foreach (var f in initial) f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
        GameRunningData.isGetWebTime = false;
        Time.timeScale = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(7);
        Billing.SetPaidAnswer(false);
        if (prefs != null) prefs(PlayerPrefs.SetInt);
        Host.Log = Log = new StringWriter();
        Example.Scenes.Register();
        Host.Start(scene);
        Host.Frame();
    }

    /// <summary>A button press: the message the UI sends to the named object, then a frame.</summary>
    public static void Tap(string obj, string method)
    {
        Example.Program.Run("tap " + obj + " " + method);
        NoExceptions();
    }

    public static void Wait(float seconds)
    {
        Host.Run(seconds);
        NoExceptions();
    }

    /// <summary>A script that threw is logged and the game goes on, as in Unity; a test fails on it.</summary>
    static void NoExceptions()
    {
        string log = Log.ToString();
        int at = log.IndexOf("exception in ");
        if (at >= 0) throw new Exception(log.Substring(at, Math.Min(600, log.Length - at)));
    }

    public static T Get<T>(string obj) where T : class { return Example.Stage.Find(obj).GetComponent<T>(); }

    public static string Text(string obj) { return Get<SpriteText>(obj).Text; }
}
