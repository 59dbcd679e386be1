// Stand-in for LeanTween (global namespace): LeanTween (scale, move, moveLocal, moveLocalX/Y, rotateLocal, textColor, isTweening, pause), LTDescr (setEase, setOnComplete, setUseEstimatedTime), LeanTweenType; tweens run on EngineHost.FrameUpdate.
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
    easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
    easeInElastic, easeOutElastic, easeInOutElastic, easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

/// <summary>One LeanTween tween: reads its start value when it begins, moves over its time, then calls its OnComplete.</summary>
public class LTDescr
{
    internal Transform trans;
    internal float time;
    internal float passed;
    internal bool useEstimatedTime;
    internal bool paused;
    internal bool active = true;
    internal bool started;
    internal Ease ease = Ease.Linear; // LeanTween's default is linear
    internal Action onComplete;
    internal Action begin;
    internal Action<float> apply;

    internal LTDescr() { }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = EaseCurves.FromName(easeType.ToString(), Ease.Linear);
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>True: runs on unscaled time (keeps going while Time.timeScale is 0).</summary>
    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }
}

public class LeanTween
{
    static readonly List<LTDescr> s_tweens = new List<LTDescr>();
    static bool s_hooked;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vec(t, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vec(t, time, () => t.position, v => t.position = v, to);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vec(t, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => LocalAxis(gameObject.transform, 0, to, time);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => LocalAxis(gameObject.transform, 1, to, time);

    /// <summary>Turns the local Euler angles to <paramref name="to"/> the short way round.</summary>
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero, end = to;
        var d = Add(t, time);
        d.begin = () =>
        {
            from = t.localEulerAngles;
            end = new Vector3(ClosestRot(from.x, to.x), ClosestRot(from.y, to.y), ClosestRot(from.z, to.z));
        };
        d.apply = k => t.localEulerAngles = k >= 1f ? end : Vector3.LerpUnclamped(from, end, k);
        return d;
    }

    /// <summary>Tweens the colour of the UI Text on that object.</summary>
    public static LTDescr textColor(RectTransform rectTransform, Color to, float time)
    {
        Text text = rectTransform.GetComponent<Text>();
        Color from = Color.white;
        var d = Add(rectTransform, time);
        d.begin = () => { if (text != null) from = text.color; };
        d.apply = k =>
        {
            if (text == null) return;
            text.color = k >= 1f ? to : new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k);
        };
        return d;
    }

    /// <summary>True while a tween (running or paused) is on that object.</summary>
    public static bool isTweening(GameObject gameObject)
    {
        if (gameObject == null) return false;
        Transform t = gameObject.transform;
        foreach (var d in s_tweens) if (d.active && ReferenceEquals(d.trans, t)) return true;
        return false;
    }

    /// <summary>Pauses every tween on that object.</summary>
    public static void pause(GameObject gameObject)
    {
        if (gameObject == null) return;
        Transform t = gameObject.transform;
        foreach (var d in s_tweens) if (ReferenceEquals(d.trans, t)) d.paused = true;
    }

    static LTDescr Vec(Transform t, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        Vector3 from = Vector3.zero;
        var d = Add(t, time);
        d.begin = () => from = get();
        d.apply = k => set(k >= 1f ? to : Vector3.LerpUnclamped(from, to, k));
        return d;
    }

    static LTDescr LocalAxis(Transform t, int axis, float to, float time)
    {
        float from = 0f;
        var d = Add(t, time);
        d.begin = () => from = t.localPosition[axis];
        d.apply = k =>
        {
            Vector3 p = t.localPosition;
            p[axis] = k >= 1f ? to : from + (to - from) * k;
            t.localPosition = p;
        };
        return d;
    }

    static float ClosestRot(float from, float to)
    {
        float minusWhole = to - 360f, plusWhole = to + 360f;
        float toDiff = Math.Abs(to - from), minusDiff = Math.Abs(minusWhole - from), plusDiff = Math.Abs(plusWhole - from);
        if (toDiff < minusDiff && toDiff < plusDiff) return to;
        return minusDiff < plusDiff ? minusWhole : plusWhole;
    }

    static LTDescr Add(Transform t, float time)
    {
        if (!s_hooked)
        {
            s_hooked = true;
            EngineHost.FrameUpdate += Update;
            EngineHost.Resetting += () => { foreach (var d in s_tweens) d.active = false; s_tweens.Clear(); };
        }
        var descr = new LTDescr { trans = t, time = Math.Max(0f, time) };
        s_tweens.Add(descr);
        return descr;
    }

    static void Update()
    {
        if (s_tweens.Count == 0) return;
        float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
        foreach (var d in s_tweens.ToArray())
        {
            if (!d.active || d.paused) continue;
            if (d.trans == null) { Remove(d); continue; } // target destroyed: dropped silently
            try
            {
                if (!d.started) { d.started = true; d.begin?.Invoke(); }
                d.passed += d.useEstimatedTime ? udt : dt;
                bool done = d.passed >= d.time;
                d.apply(done ? 1f : EaseCurves.Evaluate(d.ease, d.passed / d.time));
                if (!done) continue;
                Remove(d); // already off the list when OnComplete runs, as in LeanTween
                d.onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Remove(d);
                Debug.LogException(e);
            }
        }
    }

    static void Remove(LTDescr d)
    {
        d.active = false;
        s_tweens.Remove(d);
    }
}
