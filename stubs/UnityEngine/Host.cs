// Stand-in for Unity's engine (not rebuilt): the player loop and the small host API that example/ and tests/ drive.
// A frame: physics, Start, Update, Invoke and coroutines, tweens, LateUpdate, OnGUI, then this frame's destroys and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The fixed frame step; Time.deltaTime is this times Time.timeScale.</summary>
        public const float Step = 1f / 60f;
        /// <summary>Where Debug.Log and print write; null keeps them quiet.</summary>
        public static TextWriter Log = Console.Out;
        /// <summary>Scene builders by name, as Application.LoadLevel finds them.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Run each frame after coroutines with (scaled, unscaled) step: iTween's tweens.</summary>
        internal static readonly List<Action<float, float>> Ticks = new List<Action<float, float>>();
        public static string LoadedLevel;

        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> pendingWake = new List<Behaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<MonoBehaviour, Coroutine>> coroutines = new List<KeyValuePair<MonoBehaviour, Coroutine>>();
        static int deferDepth;
        static string pendingLevel;

        class Invocation { public MonoBehaviour target; public string method; public float due; }

        // ---- host API ----

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            float dt = Step * Time.timeScale;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            // Physics advances once per frame by the frame's step, and no FixedUpdate is sent;
            // Unity steps physics on its own fixed interval, zero or several times a frame,
            // calling FixedUpdate each time.
            Physics.Simulate(dt);
            foreach (Behaviour b in behaviours.ToList())
                if (b.live && !b.started && !b.destroyed && b.go.activeInHierarchy) { b.started = true; Messages.Call(b, "Start", null); }
            ForLive("Update");
            RunInvokes();
            RunCoroutines();
            foreach (Action<float, float> tick in Ticks.ToList()) tick(dt, Step);
            ForLive("LateUpdate");
            GUI.BeginFrame();
            ForLive("OnGUI");
            foreach (KeyValuePair<float, Object> d in timedDestroy.ToList())
                if (d.Key <= Time.time) { timedDestroy.Remove(d); pendingDestroy.Add(d.Value); }
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
            if (pendingLevel != null) LoadNow();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / Step))); }

        /// <summary>A new start of the app: drops every object, persistent ones too, sets the clock to 0 and builds the named scene now.</summary>
        public static void Start(string scene)
        {
            foreach (GameObject go in GameObject.all.ToList()) go.keepOnLoad = false;
            invokes.Clear();
            coroutines.Clear();
            timedDestroy.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            pendingLevel = scene;
            LoadNow();
        }

        /// <summary>Makes a root object a prefab: an asset outside the scene that only Instantiate copies, as active objects.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.asset = true;
            root.keepOnLoad = false;
            return root;
        }

        /// <summary>Every object of the scene, active or not, prefabs left out.</summary>
        public static GameObject[] Objects()
        {
            return GameObject.all.Where(g => !g.transform.root.gameObject.asset).ToArray();
        }

        // ---- engine internals ----

        static void ForLive(string message)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (b.live && b.started && !b.destroyed && b is MonoBehaviour) Messages.Call(b, message, null);
        }

        internal static void Deferred(Action a)
        {
            deferDepth++;
            try { a(); }
            finally { deferDepth--; }
            while (deferDepth == 0 && pendingWake.Count > 0)
            {
                Behaviour b = pendingWake[0];
                pendingWake.RemoveAt(0);
                Wake(b);
            }
        }

        internal static void Added(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (deferDepth > 0) pendingWake.Add(b);
            else Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake", null); }
            if (b.isEnabled && !b.live && !b.destroyed && b.go.activeInHierarchy) { b.live = true; Messages.Call(b, "OnEnable", null); }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            coroutines.RemoveAll(c => c.Key == b);
            Messages.Call(b, "OnDisable", null);
        }

        static IEnumerable<Behaviour> Subtree(GameObject go)
        {
            return go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components).OfType<Behaviour>();
        }

        internal static List<Behaviour> ActiveBehaviours(GameObject go) { return Subtree(go).Where(b => b.live).ToList(); }

        internal static void ActiveChanged(GameObject go, List<Behaviour> before)
        {
            foreach (Behaviour b in before)
                if (!b.go.activeInHierarchy) Sleep(b);
            foreach (Behaviour b in Subtree(go).ToList())
                if (!b.live && b.go.activeInHierarchy)
                {
                    if (deferDepth > 0) { if (!pendingWake.Contains(b)) pendingWake.Add(b); }
                    else Wake(b);
                }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0) timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is Behaviour) { Sleep((Behaviour)c); if (((Behaviour)c).awoken) Messages.Call(c, "OnDestroy", null); behaviours.Remove((Behaviour)c); }
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            List<Transform> tree = go.transform.SelfAndDescendants().ToList();
            foreach (Behaviour b in Subtree(go).ToList()) Sleep(b);
            foreach (Behaviour b in Subtree(go).ToList()) if (b.awoken) Messages.Call(b, "OnDestroy", null);
            if (go.transform.parent != null) go.transform.SetParentLocal(null);
            foreach (Transform t in tree)
            {
                t.gameObject.destroyed = true;
                GameObject.all.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components)
                {
                    c.destroyed = true;
                    if (c is Behaviour) behaviours.Remove((Behaviour)c);
                }
            }
            invokes.RemoveAll(i => i.target.destroyed);
            coroutines.RemoveAll(c => c.Key.destroyed);
        }

        internal static void RequestLevel(string name)
        {
            pendingLevel = name;
            Application.isLoadingLevel = true;
        }

        static void LoadNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            Action builder;
            // An unregistered name throws here; Unity logs an error for a level missing from the
            // build and goes on without loading it.
            if (!Scenes.TryGetValue(name, out builder)) throw new InvalidOperationException("No scene named " + name + " is registered with the host.");
            foreach (GameObject go in GameObject.all.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            timedDestroy.RemoveAll(d => d.Value.destroyed);
            pendingDestroy.RemoveAll(d => d.destroyed);
            LoadedLevel = name;
            // As a scene load does: Awake and OnEnable run once the builder has set every field.
            Deferred(builder);
            Application.isLoadingLevel = false;
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time });
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == target && i.method == method);
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
                if (i.due <= Time.time && invokes.Remove(i) && !i.target.destroyed) Messages.Call(i.target, i.method, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.stack.Push(routine);
            Advance(c);
            if (!c.done) coroutines.Add(new KeyValuePair<MonoBehaviour, Coroutine>(owner, c));
            return c;
        }

        static void RunCoroutines()
        {
            foreach (KeyValuePair<MonoBehaviour, Coroutine> pair in coroutines.ToList())
            {
                Coroutine c = pair.Value;
                if (!coroutines.Contains(pair)) continue;
                object w = c.waiting;
                if (c.frame == Time.frameCount) continue;
                // A frame takes its real time while a request is on its way, as it would on a device.
                if (w is WWW && !((WWW)w).Wait(Step)) continue;
                if (w is Coroutine && !((Coroutine)w).done) continue;
                Advance(c);
                if (c.done) coroutines.Remove(pair);
            }
        }

        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    // As in Unity: the exception is logged and the coroutine ends.
                    Debug.LogError("exception in coroutine " + top.GetType().Name + ": " + e);
                    c.stack.Clear();
                    break;
                }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.waiting = y;
                return;
            }
            c.done = true;
        }
    }
}
