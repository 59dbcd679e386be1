// Stand-in for iTween (global namespace): Hash, MoveTo, MoveBy, ScaleTo, ScaleFrom, RotateTo, ShakeRotation, ValueTo, EaseType; callbacks by method name ("oncomplete"/"onupdate" + target/params); tweens run on EngineHost.FrameUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

/// <summary>
/// Unlike iTween, whose tweens are components added to the target, tweens here are plain objects in
/// a static list. The keys "speed", "looptype" and "path" are never read, so each tween runs once
/// over "time".
/// </summary>
public class iTween
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch, softbounce
    }

    static readonly List<iTween> s_tweens = new List<iTween>();
    static readonly System.Random s_random = new System.Random();
    static bool s_hooked;

    readonly GameObject gameObject;
    readonly Hashtable args;
    readonly string type, method;
    readonly float time, delay;
    readonly Ease ease;
    readonly bool ignoreTimeScale;
    float delayPassed, passed;
    bool running, active = true, linearOnly;
    Action begin;
    Action<float> apply;
    Func<object> currentValue; // for "onupdate" of ValueTo

    iTween(GameObject target, Hashtable args, string type, string method)
    {
        gameObject = target;
        this.args = args ?? new Hashtable();
        this.type = type;
        this.method = method;
        time = Number(this.args, "time", 1f);
        delay = Number(this.args, "delay", 0f);
        ease = EaseOf(this.args["easetype"]);
        ignoreTimeScale = this.args["ignoretimescale"] is bool b && b;
    }

    /// <summary>Builds a Hashtable from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2) h.Add(args[i], args[i + 1]);
        return h;
    }

    /// <summary>Moves to "position" (Vector3 or Transform) or to "x"/"y"/"z"; world space unless "islocal" is true.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, "move", "to");
        bool local = tw.args["islocal"] is bool b && b;
        Transform t = target.transform;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        tw.begin = () =>
        {
            from = local ? t.localPosition : t.position;
            to = Target(tw.args, "position", from, local);
        };
        tw.apply = k =>
        {
            Vector3 v = k >= 1f ? to : Vector3.LerpUnclamped(from, to, k);
            if (local) t.localPosition = v; else t.position = v;
        };
        Launch(tw);
    }

    /// <summary>Moves by "amount" or "x"/"y"/"z" along the object's own axes (iTween's default space is Self).</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, "move", "by");
        bool world = tw.args["space"] is Space s && s == Space.World;
        Transform t = target.transform;
        Vector3 amount = Amount(tw.args);
        Vector3 done = Vector3.zero;
        tw.apply = k =>
        {
            Vector3 now = amount * k;
            t.Translate(now - done, world ? Space.World : Space.Self);
            done = now;
        };
        Launch(tw);
    }

    /// <summary>Scales to "scale" (Vector3 or Transform) or to "x"/"y"/"z".</summary>
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(ScaleTween(target, args));

    /// <summary>Sets the scale to "scale" at once, then scales back to where it was.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        args = args ?? new Hashtable();
        Transform t = target.transform;
        Vector3 original = t.localScale;
        t.localScale = Target(args, "scale", original, true);
        var copy = (Hashtable)args.Clone();
        copy["scale"] = original;
        copy.Remove("x"); copy.Remove("y"); copy.Remove("z");
        Launch(ScaleTween(target, copy));
    }

    /// <summary>Rotates to "rotation" (Euler Vector3 or Transform) or to "x"/"y"/"z" degrees, the short way round; world unless "islocal".</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, "rotate", "to");
        bool local = tw.args["islocal"] is bool b && b;
        Transform t = target.transform;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        tw.begin = () =>
        {
            from = local ? t.localEulerAngles : t.eulerAngles;
            Vector3 end = tw.args["rotation"] is Transform rt ? (local ? rt.localEulerAngles : rt.eulerAngles) : Target(tw.args, "rotation", from, local);
            to = new Vector3(Clerp(from.x, end.x), Clerp(from.y, end.y), Clerp(from.z, end.z));
        };
        tw.apply = k =>
        {
            Vector3 v = k >= 1f ? to : Vector3.LerpUnclamped(from, to, k);
            if (local) t.localEulerAngles = v; else t.eulerAngles = v;
        };
        Launch(tw);
    }

    /// <summary>Shakes the rotation by up to "amount" (or "x"/"y"/"z") degrees, dying down, and ends on the start rotation.</summary>
    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, "shake", "rotation");
        Transform t = target.transform;
        Vector3 amount = Amount(tw.args);
        Vector3 start = Vector3.zero;
        tw.begin = () => start = t.localEulerAngles;
        tw.apply = k =>
        {
            if (k >= 1f) { t.localEulerAngles = start; return; }
            float fade = 1f - k;
            t.localEulerAngles = start + new Vector3(amount.x * Rand(), amount.y * Rand(), amount.z * Rand()) * fade;
        };
        tw.linearOnly = true;
        Launch(tw);
    }

    /// <summary>Runs a value from "from" to "to" (float, int, Vector2/3, Color), handing each step to the "onupdate" method.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, "value", "to");
        object from = tw.args["from"], to = tw.args["to"];
        if (from == null || to == null || !tw.args.Contains("onupdate"))
        {
            Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
            return;
        }
        object value = from;
        if (from is Vector3 || to is Vector3 || from is Vector2 || to is Vector2)
        {
            Vector3 a = from is Vector2 f2 ? (Vector3)f2 : (Vector3)from, b = to is Vector2 t2 ? (Vector3)t2 : (Vector3)to;
            bool two = from is Vector2;
            tw.apply = k => { Vector3 v = k >= 1f ? b : Vector3.LerpUnclamped(a, b, k); value = two ? (object)(Vector2)v : v; };
        }
        else if (from is Color ca && to is Color cb)
        {
            tw.apply = k => value = k >= 1f ? cb : new Color(ca.r + (cb.r - ca.r) * k, ca.g + (cb.g - ca.g) * k, ca.b + (cb.b - ca.b) * k, ca.a + (cb.a - ca.a) * k);
        }
        else
        {
            // iTween also runs Rect values, but here any value that is not a vector or a color
            // goes through Convert.ToSingle, which throws for a Rect.
            float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
            tw.apply = k => value = k >= 1f ? b : a + (b - a) * k;
        }
        tw.currentValue = () => value;
        Launch(tw);
    }

    static iTween ScaleTween(GameObject target, Hashtable args)
    {
        var tw = new iTween(target, args, "scale", "to");
        Transform t = target.transform;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        tw.begin = () =>
        {
            from = t.localScale;
            to = Target(tw.args, "scale", from, true);
        };
        tw.apply = k => t.localScale = k >= 1f ? to : Vector3.LerpUnclamped(from, to, k);
        return tw;
    }

    static void Launch(iTween tw)
    {
        if (!s_hooked)
        {
            s_hooked = true;
            EngineHost.FrameUpdate += Update;
            EngineHost.Resetting += () => { foreach (var x in s_tweens) x.active = false; s_tweens.Clear(); };
        }
        s_tweens.Add(tw);
    }

    static void Update()
    {
        if (s_tweens.Count == 0) return;
        float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
        foreach (var tw in s_tweens.ToArray())
        {
            if (!tw.active) continue;
            if (tw.gameObject == null) { tw.Dispose(); continue; } // target destroyed: dropped silently
            if (!tw.gameObject.activeInHierarchy) continue; // iTween is a component of the object: it waits while the object is inactive
            try { tw.Tick(tw.ignoreTimeScale ? udt : dt); }
            catch (Exception e) { tw.Dispose(); Debug.LogException(e); }
        }
    }

    void Tick(float dt)
    {
        if (!running)
        {
            delayPassed += dt;
            if (delayPassed < delay) return;
            dt = delayPassed - delay;
            if (!Start()) return;
        }
        passed += dt;
        bool done = passed >= time;
        float k = done ? 1f : linearOnly ? passed / time : EaseCurves.Evaluate(ease, passed / time);
        apply(k);
        // iTween calls "onupdate" on every step of every tween type, passing "onupdateparams".
        // Here only ValueTo tweens call it, since only they set currentValue.
        if (currentValue != null) Callback("onupdate", currentValue());
        if (!done) return;
        Dispose();
        Callback("oncomplete", args["oncompleteparams"]);
    }

    // iTween's conflict check: a running tween of the same type and method on the same object is stopped
    // (or, with exactly the same arguments, the new one is dropped).
    bool Start()
    {
        if (type != "value")
            foreach (var other in s_tweens.ToArray())
            {
                if (other == this || !other.active || !other.running || other.gameObject != gameObject) continue;
                if (other.type != type || other.method != method) continue;
                if (SameArgs(other.args, args)) { Dispose(); return false; }
                other.Dispose();
            }
        running = true;
        begin?.Invoke();
        Callback("onstart", args["onstartparams"]);
        return active;
    }

    static bool SameArgs(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in b)
        {
            if (!a.Contains(e.Key)) return false;
            if (!Equals(a[e.Key], e.Value) && (string)e.Key != "id") return false;
        }
        return true;
    }

    void Dispose()
    {
        active = false;
        s_tweens.Remove(this);
    }

    /// <summary>Calls the method named by args[name] on the components of args[name+"target"] (default: the tweened object), like SendMessage without a required receiver.</summary>
    void Callback(string name, object param)
    {
        object cb = args[name];
        if (cb == null) return;
        if (cb is Action<object> act) { act(param); return; }
        if (!(cb is string methodName)) return;
        GameObject receiver = args[name + "target"] as GameObject ?? gameObject;
        if (receiver == null) return;
        foreach (var mb in receiver.GetComponents<MonoBehaviour>())
        {
            if (mb == null) continue;
            MethodInfo m = FindMethod(mb.GetType(), methodName);
            if (m == null) continue;
            object[] callArgs = m.GetParameters().Length == 0 ? new object[0] : new[] { param };
            try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, callArgs, null); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    static MethodInfo FindMethod(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        MethodInfo none = null;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(flags))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                int n = m.GetParameters().Length;
                if (n == 1) return m;
                if (n == 0 && none == null) none = m;
            }
        return none;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        object v = args[key];
        return v == null ? fallback : Convert.ToSingle(v);
    }

    /// <summary>The end vector: args[key] as Vector3/Transform, else the current value with "x"/"y"/"z" replaced.</summary>
    static Vector3 Target(Hashtable args, string key, Vector3 current, bool local)
    {
        object v = args[key];
        if (v is Vector3 v3) return v3;
        if (v is Vector2 v2) return new Vector3(v2.x, v2.y, current.z);
        if (v is Transform tr) return key == "scale" ? tr.localScale : local ? tr.localPosition : tr.position;
        Vector3 r = current;
        if (args.Contains("x")) r.x = Number(args, "x", r.x);
        if (args.Contains("y")) r.y = Number(args, "y", r.y);
        if (args.Contains("z")) r.z = Number(args, "z", r.z);
        return r;
    }

    static Vector3 Amount(Hashtable args)
    {
        if (args["amount"] is Vector3 a) return a;
        return new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
    }

    static Ease EaseOf(object easetype)
    {
        if (easetype == null) return Ease.OutExpo; // iTween's default ease
        string name = easetype.ToString();
        if (name == "softbounce") return Ease.OutBounce;
        // iTween has its own spring and punch curves, while here both become OutBack.
        if (name == "spring" || name == "punch") return Ease.OutBack;
        return EaseCurves.FromName(name, Ease.OutExpo);
    }

    // the end angle the short way round from start (iTween's clerp)
    static float Clerp(float start, float end)
    {
        float d = (end - start) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return start + d;
    }

    static float Rand() => (float)(s_random.NextDouble() * 2 - 1);
}
