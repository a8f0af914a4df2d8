using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example host on fresh saved data, as a new install would.</summary>
public static class Play
{
    public static StringWriter Log;

    public static void Start(string scene, Action<Action<string, int>> prefs = null)
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "race-tests-" + Guid.NewGuid().ToString("N") + ".txt"));
        typeof(GlobalGameData).TypeInitializer.Invoke(null, null);
        Time.timeScale = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(7);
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
    }

    public static void Wait(float seconds) { Host.Run(seconds); }

    public static T Get<T>(string obj) where T : class { return Example.Stage.Find(obj).GetComponent<T>(); }

    public static string Text(string obj) { return Get<SpriteText>(obj).Text; }
}
