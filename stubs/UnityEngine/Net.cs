// Stand-in for Unity's engine (not rebuilt): the immediate-mode GUI (nothing is drawn: each frame's controls are kept so the
// host can list them, press a button by its text or type into a field), WWW (a real HTTP GET) and AndroidJavaClass (a device
// stand-in that records what the game sends to Android).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin;
        /// <summary>What OnGUI showed in the last frame, one line a control.</summary>
        public static readonly List<string> Shown = new List<string>();
        static readonly List<string> shownNow = new List<string>();
        static readonly List<string> clicks = new List<string>();
        static readonly Dictionary<string, string> typed = new Dictionary<string, string>();

        /// <summary>Host: the button with this text is pressed in the next OnGUI pass.</summary>
        public static void Click(string text) { clicks.Add(text); }
        /// <summary>Host: the field showing oldText gets newText in the next OnGUI pass.</summary>
        public static void Type(string oldText, string newText) { typed[oldText] = newText; }

        internal static void BeginFrame()
        {
            Shown.Clear();
            Shown.AddRange(shownNow);
            shownNow.Clear();
        }

        public static bool Button(Rect position, string text)
        {
            shownNow.Add("[" + text + "]");
            return clicks.Remove(text);
        }
        public static string TextField(Rect position, string text, int maxLength)
        {
            string value;
            if (typed.TryGetValue(text ?? string.Empty, out value))
            {
                typed.Remove(text ?? string.Empty);
                text = value.Length > maxLength ? value.Substring(0, maxLength) : value;
            }
            shownNow.Add("<" + text + ">");
            return text;
        }
        public static string TextArea(Rect position, string text) { shownNow.Add(text); return text; }
        public static void Label(Rect position, string text) { shownNow.Add(text); }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    /// <summary>
    /// A real HTTP GET, started at once and read in the background. The usual http_proxy setting points it elsewhere,
    /// so runs and tests reach a stand-in on this machine instead of the hosts the scripts name.
    /// </summary>
    public class WWW
    {
        readonly System.Threading.Tasks.Task task;
        string body, failure;

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new System.Net.WebProxy(proxy) }) { Timeout = TimeSpan.FromSeconds(10) };
            task = System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = await client.GetAsync(url);
                    body = await r.Content.ReadAsStringAsync();
                    if (!r.IsSuccessStatusCode) failure = ((int)r.StatusCode) + " " + r.ReasonPhrase;
                }
                catch (Exception e) { failure = e.GetBaseException().Message; body = string.Empty; }
            });
        }

        public bool isDone { get { return task.IsCompleted; } }
        internal bool Wait(float seconds) { return task.Wait(TimeSpan.FromSeconds(seconds)); }
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? body : string.Empty; } }
    }

    /// <summary>Device stand-in: no Java runs here; each static call is recorded and logged.</summary>
    public class AndroidJavaClass
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")";
            Calls.Add(call);
            Debug.Log("Android: " + call);
            return default(T);
        }
    }
}
