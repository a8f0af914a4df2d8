// Stand-in for the high-score plug-in and its server (a game's server, not rebuilt): a server with players, scores per
// mode, ranks and top X, its data kept in a file (the setting HIGHSCORE_DATA names it, else <PlayerPrefs file>.scores.json
// beside the saved data), read on first use and written after each change. Answers are JSON strings that HighscoreTools
// parses into Score rows; results reach the scripts' handlers (RegisterSuccessfull / RegisterFailed, GetUserRank /
// GetUserRankFaild) as Unity messages. Offline (Application.internetReachability NotReachable) every request fails.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

public enum HS_MODE { BASIC, MODE1, MODE2 }

public enum HS_SCORETYPE { BEST, LAST }

public class Score
{
    public int position;
    public string playerName;
    public string mode;
    public int allHighScore;
    public int dayHighScore;
    public int score;
    public string date;
    public HS_SCORETYPE scoreType;
}

public static class HighscoreTools
{
    /// <summary>Reads an answer's rows, at most maxRows of them; an answer with no rows gives an empty list.</summary>
    public static List<Score> getDataScoreTransform(string json, int maxRows)
    {
        List<Score> rows = new List<Score>();
        if (string.IsNullOrEmpty(json)) return rows;
        JsonData data = JsonMapper.ToObject(json);
        if (!data.IsArray) return rows;
        for (int i = 0; i < data.Count && rows.Count < maxRows; i++)
        {
            JsonData r = data[i];
            rows.Add(new Score
            {
                position = (int)r["position"], playerName = (string)r["playerName"], mode = (string)r["mode"],
                allHighScore = (int)r["allHighScore"], dayHighScore = (int)r["dayHighScore"], score = (int)r["score"],
                date = (string)r["date"], scoreType = (HS_SCORETYPE)Enum.Parse(typeof(HS_SCORETYPE), (string)r["scoreType"]),
            });
        }
        return rows;
    }
}

public class PGHighScoreBinding : MonoBehaviour
{
    public class Entry { public string player, day, date; public int best, today, last; }

    /// <summary>The server's data: device to player, the players, and each mode's board.</summary>
    public class Data
    {
        public Dictionary<string, string> playersByDevice = new Dictionary<string, string>();
        public List<string> players = new List<string>();
        public Dictionary<string, List<Entry>> scores = new Dictionary<string, List<Entry>>();
    }

    static Data data;
    static string loadedFrom;

    static Data Server
    {
        get
        {
            string path = Environment.GetEnvironmentVariable("HIGHSCORE_DATA") ?? Path.ChangeExtension(PlayerPrefs.FilePath, ".scores.json");
            if (data != null && loadedFrom == path) return data;
            loadedFrom = path;
            return data = File.Exists(path) ? JsonMapper.ToObject<Data>(File.ReadAllText(path)) : new Data();
        }
    }

    static void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
        File.WriteAllText(loadedFrom, JsonMapper.ToJson(data));
    }

    public int iMaxTOP = 10;
    string result = string.Empty;

    public string resultPostReturn() { return result; }

    public int getModeID(HS_MODE mode) { return (int)mode; }

    static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

    static void Broadcast(string message, object arg)
    {
        foreach (GameObject go in GameObject.all.ToList())
            if (go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Registers this device under a new name, or gives back the one it has.</summary>
    public IEnumerator autoCreatePlayerName(string uniqueId, string info1, string info2, string info3, int key)
    {
        yield return null;
        if (!Online) { result = string.Empty; Broadcast("RegisterFailed", null); yield break; }
        string name;
        if (!Server.playersByDevice.TryGetValue(uniqueId, out name))
        {
            name = "Player" + (10000 + data.players.Count);
            data.playersByDevice[uniqueId] = name;
            data.players.Add(name);
            Save();
        }
        result = JsonMapper.ToJson(new Dictionary<string, string> { { "playerName", name } });
        Broadcast("RegisterSuccessfull", name);
    }

    /// <summary>Creates the named player, or recovers it when it exists.</summary>
    public IEnumerator postPlayerName(string playerName, string info1, string info2, string info3, int key)
    {
        yield return null;
        if (!Online || string.IsNullOrEmpty(playerName)) { result = string.Empty; Broadcast("RegisterFailed", null); yield break; }
        if (!Server.players.Contains(playerName)) { data.players.Add(playerName); Save(); }
        result = JsonMapper.ToJson(new Dictionary<string, string> { { "playerName", playerName } });
        Broadcast("RegisterSuccessfull", playerName);
    }

    public IEnumerator postPlayerScore(string playerName, string score, int modeId)
    {
        yield return null;
        int value;
        if (!Online || !Server.players.Contains(playerName) || !int.TryParse(score, out value)) { result = string.Empty; yield break; }
        List<Entry> board;
        if (!data.scores.TryGetValue(modeId.ToString(), out board)) data.scores[modeId.ToString()] = board = new List<Entry>();
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        Entry e = board.FirstOrDefault(x => x.player == playerName);
        if (e == null) board.Add(e = new Entry { player = playerName, best = value, today = value, day = today });
        if (e.day != today) { e.day = today; e.today = value; }
        e.best = Math.Max(e.best, value);
        e.today = Math.Max(e.today, value);
        e.last = value;
        e.date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Save();
        result = Rows(new[] { Row(board, e, modeId, HS_SCORETYPE.BEST) });
    }

    public IEnumerator getActualPlayerRank(string playerName, int modeId) { return getActualPlayerRank(playerName, modeId, HS_SCORETYPE.BEST); }

    /// <summary>The player's place on the board, by best score or by last score.</summary>
    public IEnumerator getActualPlayerRank(string playerName, int modeId, HS_SCORETYPE type)
    {
        yield return null;
        List<Entry> board = null;
        Entry e = Online && Server.scores.TryGetValue(modeId.ToString(), out board) ? board.FirstOrDefault(x => x.player == playerName) : null;
        if (e == null) { result = string.Empty; Broadcast("GetUserRankFaild", null); yield break; }
        result = Rows(new[] { Row(board, e, modeId, type) });
        Broadcast("GetUserRank", HighscoreTools.getDataScoreTransform(result, 1));
    }

    public IEnumerator getActualTOPX(int modeId)
    {
        yield return null;
        List<Entry> board;
        if (!Online || !Server.scores.TryGetValue(modeId.ToString(), out board)) { result = "[]"; yield break; }
        result = Rows(board.OrderByDescending(x => x.best).Take(iMaxTOP).Select(x => Row(board, x, modeId, HS_SCORETYPE.BEST)));
    }

    static Dictionary<string, object> Row(List<Entry> board, Entry e, int modeId, HS_SCORETYPE type)
    {
        int mine = type == HS_SCORETYPE.BEST ? e.best : e.last;
        int position = 1 + board.Count(x => (type == HS_SCORETYPE.BEST ? x.best : x.last) > mine);
        return new Dictionary<string, object>
        {
            { "position", position }, { "playerName", e.player }, { "mode", modeId.ToString() }, { "allHighScore", e.best },
            { "dayHighScore", e.today }, { "score", e.last }, { "date", e.date }, { "scoreType", type.ToString() },
        };
    }

    static string Rows(IEnumerable<Dictionary<string, object>> rows) { return JsonMapper.ToJson(rows.ToList()); }
}
