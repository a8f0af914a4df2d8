/*
 * Runs a scene host from the console. Main sets invariant culture, registers the scenes, starts
 * the chosen one (GameLoading by default) and runs one frame, then passes each input line to Run
 * until quit or end of input. Run splits a command word from its arguments, applies the input or
 * message, and advances one frame. The wait, show, prefs and unknown commands return without that
 * frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part: starts a scene, runs frames and takes typed commands, one a line (stdin may be piped).
    /// </summary>
    public static class Program
    {
        const string Help = "commands: load <scene> | tap <object> <method> | send <object> <method> [arg] | swipe <Left|Right|Up> | key <KeyCode> | hold | release | tilt <x> | wait <seconds> | click <button text> | type <old text> <new text> | show [object] | prefs | quit";

        public static int Main(string[] args)
        {
            // Invariant culture makes float.Parse in tilt and wait read a dot decimal, and keeps
            // the vectors printed by show in one format, whatever the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The game's web requests go to the time server stand-in on this machine, never to the hosts it names.
            if (Environment.GetEnvironmentVariable("http_proxy") == null) Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:8079");
            Scenes.Register();
            string scene = args.Length > 0 ? args[0] : "GameLoading";
            Console.WriteLine("scenes: " + string.Join(", ", Host.Scenes.Keys) + "\n" + Help);
            Host.Start(scene);
            Host.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Strips carriage returns so that Windows line endings in piped input do not reach
                // names. Blank lines and lines starting with # are skipped without being echoed.
                line = line.TrimStart().TrimEnd('\r');
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                // A failing command prints its innermost exception's message, and the loop goes
                // on; tap with an unknown name, for example, reports no object named plus that
                // name.
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
            }
            return 0;
        }

        public static void Run(string line)
        {
            // w splits off only the command word, while a splits the rest on spaces. So send Car
            // SetSpeed 1 2 gives a = Car, SetSpeed, 1, 2, and sends SetSpeed with the string "1
            // 2".
            string[] w = line.Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : string.Empty;
            string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (w[0])
            {
                case "load": Application.LoadLevel(rest); break;
                case "tap": Object(a[0]).SendMessage(a[1]); break;
                case "send": Object(a[0]).SendMessage(a[1], a.Length > 2 ? string.Join(" ", a.Skip(2)) : null); break;
                case "swipe": FingerGestures.Swipe((FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), rest, true)); break;
                // Presses the key, runs one frame, releases it, and then gets the frame at the end
                // of Run, so the key is down during one frame.
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Host.Frame(); Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "hold": Input.Touch(true); break;
                case "release": Input.Touch(false); break;
                case "tilt": Input.acceleration = new Vector3(float.Parse(rest), 0, 0); break;
                // Returns so that no extra frame follows the time that Host.Run covered.
                case "wait": Host.Run(float.Parse(rest)); return;
                case "click": GUI.Click(rest); break;
                case "type":
                    {
                        // Reads the raw text instead of a. The first space separates old from new
                        // text, so type Name Bob Smith replaces Name with Bob Smith. With no
                        // space, the new text is empty.
                        string text = w.Length > 1 ? w[1].TrimStart() : string.Empty;
                        int split = text.IndexOf(' ');
                        GUI.Type(split < 0 ? text : text.Substring(0, split), split < 0 ? string.Empty : text.Substring(split + 1));
                        break;
                    }
                case "show": Show(rest); return;
                case "prefs":
                    foreach (var kv in PlayerPrefs.All()) Console.WriteLine("  " + kv.Key + " = " + kv.Value);
                    return;
                default: Console.WriteLine(Help); return;
            }
            // Each command that breaks out of the switch gets one frame, so its effect is
            // processed before the next line.
            Host.Frame();
        }

        static GameObject Object(string name)
        {
            GameObject go = Stage.Find(name);
            // Thrown so that Main prints which name failed.
            if (go == null) throw new ArgumentException("no object named " + name);
            return go;
        }

        /// <summary>Without a name: every active text, the OnGUI controls and, in a run, its counters. With one: that object's state.</summary>
        static void Show(string name)
        {
            if (name.Length == 0)
            {
                foreach (GameObject go in Host.Objects().Where(g => g.activeInHierarchy))
                {
                    SpriteText t = go.GetComponent<SpriteText>();
                    if (t != null && !string.IsNullOrEmpty(t.Text)) Console.WriteLine("  " + Path(go.transform) + ": " + t.Text);
                }
                foreach (string s in GUI.Shown) Console.WriteLine("  gui " + s);
                // Run counters are listed only in the Game scene. They are the public static
                // fields of GlobalGameData whose names start with ThisTime, plus three named ones.
                if (Host.LoadedLevel == "Game")
                    Console.WriteLine("  run: " + string.Join(", ", typeof(GlobalGameData).GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Where(f => f.Name.StartsWith("ThisTime") || f.Name == "CurrentRunDistance" || f.Name == "IsInNoHitState" || f.Name == "CurGamingState")
                        .Select(f => f.Name + "=" + f.GetValue(null))));
                return;
            }
            GameObject o = Object(name);
            Console.WriteLine("  " + Path(o.transform) + (o.activeInHierarchy ? " (active)" : " (inactive)") + " at " + o.transform.position + " scale " + o.transform.localScale);
            // Lists only the object's own components, skipping Transform, and for each only its
            // public instance fields of primitive, enum, string or Vector3 type.
            foreach (Component c in o.GetComponentsInChildren<Component>().Where(c => c.gameObject == o && !(c is Transform)))
            {
                string fields = string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                    .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3))
                    .Select(f => f.Name + "=" + f.GetValue(c)));
                Console.WriteLine("    " + c.GetType().Name + (fields.Length > 0 ? ": " + fields : string.Empty));
            }
        }

        /// <summary>
        /// Recurses to the parent first, so the path reads from the root down, as in
        /// UI/FeiDieDistance.
        /// </summary>
        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
    }
}
