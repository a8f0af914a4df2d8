// Stand-in for the iTween plug-in: a small working replacement written from the scripts' calls. Tweens run over time on
// the object: position (or localPosition with "islocal"), scale, renderer colour of the object and its children, euler
// rotation, a value for ValueTo's "onupdate"; "time" (default 1), "delay", "easetype", "oncomplete"/"oncompletetarget"/
// "oncompleteparams", "ignoretimescale". A tween that starts ends the running one of the same kind on the object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, easeOutExpo, easeInBack, easeInOutSine, easeOutBack, easeOutBounce, easeOutElastic }

    enum Kind { Move, Scale, Color, Rotate, Value, Punch }

    static readonly List<iTween> running = new List<iTween>();
    static bool hooked;

    readonly GameObject target;
    readonly Kind kind;
    readonly bool reverse;
    readonly Hashtable args;
    readonly float duration;
    readonly EaseType ease = EaseType.easeOutExpo;
    readonly bool local, unscaled;
    float delay, elapsed;
    bool started;
    float[] from, to;

    iTween(GameObject target, Kind kind, bool reverse, Hashtable args)
    {
        this.target = target;
        this.kind = kind;
        this.reverse = reverse;
        this.args = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) this.args[e.Key] = e.Value;
        duration = Number("time", 1);
        delay = Number("delay", 0);
        local = this.args["islocal"] is bool && (bool)this.args["islocal"];
        unscaled = this.args["ignoretimescale"] is bool && (bool)this.args["ignoretimescale"];
        object e2 = this.args["easetype"];
        if (e2 is EaseType) ease = (EaseType)e2;
        else if (e2 is string) ease = (EaseType)Enum.Parse(typeof(EaseType), (string)e2);
    }

    float Number(string key, float fallback)
    {
        object v = args[key];
        return v == null ? fallback : Convert.ToSingle(v);
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd trailing argument is dropped here without a word, unlike iTween, whose Hash logs
        // an error and returns null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, false, args); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, true, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, false, args); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.Scale, true, args); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, false, args); }
    public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, Kind.Color, true, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, false, args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, false, args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.Punch, false, args); }

    /// <summary>Ends every tween on the object where it stands.</summary>
    public static void Stop(GameObject target) { running.RemoveAll(t => t.target == target); }

    static void Launch(GameObject target, Kind kind, bool reverse, Hashtable args)
    {
        if (!hooked) { hooked = true; Host.Ticks.Add(Tick); }
        iTween t = new iTween(target, kind, reverse, args);
        running.Add(t);
        if (t.delay <= 0) t.Begin();
    }

    static void Tick(float dt, float unscaledDt)
    {
        foreach (iTween t in running.ToList())
        {
            if (!running.Contains(t)) continue;
            if (!t.target) { running.Remove(t); continue; }
            if (!t.target.activeInHierarchy) continue;
            float step = t.unscaled ? unscaledDt : dt;
            if (!t.started)
            {
                t.delay -= step;
                if (t.delay > 0) continue;
                t.Begin();
                continue;
            }
            t.elapsed += step;
            t.Apply();
        }
    }

    void Begin()
    {
        started = true;
        foreach (iTween other in running.Where(o => o != this && o.started && o.target == target && o.kind == kind).ToList()) running.Remove(other);
        float[] now = Read();
        float[] given = Given(now);
        if (reverse) { from = given; to = now; } else { from = now; to = given; }
        if (reverse) Write(from);
        Apply();
    }

    void Apply()
    {
        if (!running.Contains(this)) return;
        float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        float e = Ease(p);
        float[] v = new float[to.Length];
        for (int i = 0; i < v.Length; i++)
            v[i] = kind == Kind.Punch ? from[i] + to[i] * (float)(Math.Sin(p * Math.PI * 3) * (1 - p)) : from[i] + (to[i] - from[i]) * e;
        if (kind == Kind.Value)
        {
            object updateTarget = args["onupdatetarget"] ?? target;
            if (args["onupdate"] is string) ((GameObject)updateTarget).SendMessage((string)args["onupdate"], v[0], SendMessageOptions.DontRequireReceiver);
        }
        else Write(p >= 1 && kind == Kind.Punch ? from : v);
        if (p < 1) return;
        running.Remove(this);
        string done = args["oncomplete"] as string;
        if (done == null) return;
        GameObject doneTarget = args["oncompletetarget"] as GameObject ?? target;
        if (doneTarget) doneTarget.SendMessage(done, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    float[] Read()
    {
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move: { Vector3 p = local ? t.localPosition : t.position; return new[] { p.x, p.y, p.z }; }
            case Kind.Scale: case Kind.Punch: return new[] { t.localScale.x, t.localScale.y, t.localScale.z };
            case Kind.Rotate: { Vector3 r = local ? t.localEulerAngles : t.eulerAngles; return new[] { r.x, r.y, r.z }; }
            case Kind.Color:
                {
                    Renderer r = target.GetComponentInChildren<Renderer>();
                    Color c = r == null ? Color.white : r.material.color;
                    return new[] { c.r, c.g, c.b, c.a };
                }
            // A missing "from" or "to" counts as 0 here, unlike iTween's ValueTo, which logs an
            // error and starts no tween unless "onupdate", "from" and "to" are all given.
            default: return new[] { Number("from", 0) };
        }
    }

    float[] Given(float[] now)
    {
        float[] g = (float[])now.Clone();
        string[] keys = kind == Kind.Color ? new[] { "r", "g", "b", "a" } : new[] { "x", "y", "z" };
        object whole = args[kind == Kind.Move ? "position" : "scale"];
        if (whole is Vector3) { Vector3 w = (Vector3)whole; g = new[] { w.x, w.y, w.z }; }
        if (kind == Kind.Value) return new[] { Number("to", 0) };
        for (int i = 0; i < keys.Length; i++)
            if (args[keys[i]] != null) g[i] = Number(keys[i], 0);
            else if (kind == Kind.Punch) g[i] = 0;
        return g;
    }

    void Write(float[] v)
    {
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move:
                if (local) t.localPosition = new Vector3(v[0], v[1], v[2]); else t.position = new Vector3(v[0], v[1], v[2]);
                break;
            case Kind.Scale: case Kind.Punch: t.localScale = new Vector3(v[0], v[1], v[2]); break;
            case Kind.Rotate:
                if (local) t.localEulerAngles = new Vector3(v[0], v[1], v[2]); else t.eulerAngles = new Vector3(v[0], v[1], v[2]);
                break;
            case Kind.Color:
                foreach (Renderer r in target.GetComponentsInChildren<Renderer>()) r.material.color = new Color(v[0], v[1], v[2], v[3]);
                break;
        }
    }

    float Ease(float p)
    {
        switch (ease)
        {
            case EaseType.linear: return p;
            case EaseType.easeInBack: return p * p * (2.70158f * p - 1.70158f);
            case EaseType.easeInOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * p) - 1));
            case EaseType.easeOutBack: { float q = p - 1; return q * q * (2.70158f * q + 1.70158f) + 1; }
            case EaseType.easeOutBounce:
                if (p < 1 / 2.75f) return 7.5625f * p * p;
                if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5 / 2.75) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            case EaseType.easeOutElastic:
                return p <= 0 ? 0 : p >= 1 ? 1 : (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * (2 * Math.PI) / 0.3) + 1);
            default: return p >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * p));
        }
    }
}
