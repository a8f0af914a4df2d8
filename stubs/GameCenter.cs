// Stand-in for the Game Center plug-in (a sign-in and leaderboard service, not rebuilt): it keeps the reported scores and
// achievements in memory; authentication fires categoriesLoaded; "show" prints the board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { AllTime }

public class GameCenterLeaderboard { }

public class GameCenterAchievementMetadata { }

public static class GameCenterManager
{
    public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
    public static event Action<List<GameCenterAchievementMetadata>> achievementMetadataLoaded;

    internal static void Loaded(List<GameCenterLeaderboard> boards, List<GameCenterAchievementMetadata> achievements)
    {
        if (categoriesLoaded != null) categoriesLoaded(boards);
        if (achievementMetadataLoaded != null) achievementMetadataLoaded(achievements);
    }
}

public static class GameCenterBinding
{
    /// <summary>Best score per leaderboard, and percent per achievement, as reported.</summary>
    public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
    public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();

    public static void authenticateLocalPlayer()
    {
        // Sign-in always succeeds here, with no prompt and no failure, and the events get one
        // empty object per leaderboard or achievement reported so far.
        GameCenterManager.Loaded(Scores.Keys.Select(k => new GameCenterLeaderboard()).ToList(), Achievements.Keys.Select(k => new GameCenterAchievementMetadata()).ToList());
    }

    public static void reportScore(long score, string leaderboardId)
    {
        long best;
        if (!Scores.TryGetValue(leaderboardId, out best) || score > best) Scores[leaderboardId] = score;
    }

    public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
    {
        foreach (string id in Scores.Keys.ToList()) showLeaderboardWithTimeScopeAndLeaderboard(timeScope, id);
    }

    public static void showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope timeScope, string leaderboardId)
    {
        long best;
        Scores.TryGetValue(leaderboardId, out best);
        Debug.Log("Game Center " + timeScope + " " + leaderboardId + ": " + best);
    }

    public static void showAchievements()
    {
        foreach (KeyValuePair<string, float> a in Achievements) Debug.Log("Game Center achievement " + a.Key + ": " + a.Value + "%");
    }

    public static void reportAchievement(string identifier, float percentComplete)
    {
        float old;
        if (!Achievements.TryGetValue(identifier, out old) || percentComplete > old) Achievements[identifier] = percentComplete;
    }

    /// <summary>
    /// Empty here; the plug-in's call makes Game Center show a banner when an achievement
    /// completes.
    /// </summary>
    public static void showCompletionBannerForAchievements() { }
}
