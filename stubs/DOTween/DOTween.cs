// Stand-in for DOTween (DG.Tweening core): Tween/Tweener/TweenerCore, DOTween (To, Kill, Clear), DOVirtual.DelayedCall, TweenSettingsExtensions, TweenExtensions, Ease, PathType/PathMode, TweenCallback, DOGetter/DOSetter; tweens run on EngineHost.FrameUpdate.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum PathType { Linear, CatmullRom, CubicBezier }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    /// <summary>A running animation: waits its delay, captures its start values, moves over its duration (eased), then completes.</summary>
    public abstract class Tween
    {
        public object target;
        public object id;

        internal float duration;
        internal float delay;
        internal float elapsedDelay;
        internal float position;
        internal Ease easeType = Ease.OutQuad; // DOTween's default ease
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool startupDone;
        internal bool isComplete;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;

        internal Tween() { }

        /// <summary>Reads the start values (called once, when the delay is over).</summary>
        internal virtual void Startup() { }
        /// <summary>Writes the value for eased progress <paramref name="e"/>; <paramref name="atEnd"/> writes the exact end value.</summary>
        internal virtual void Apply(float e, bool atEnd) { }

        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        /// <summary>Advances by <paramref name="dt"/> seconds (scaled or unscaled as set).</summary>
        internal void Advance(float dt)
        {
            if (TargetGone) { TweenManager.Despawn(this, false); return; }
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            if (!EnsureStarted()) return;
            position += dt;
            bool done = position >= duration;
            if (done) position = duration;
            if (!Write(done ? 1f : EaseCurves.Evaluate(easeType, position / duration), done)) return;
            TweenManager.Call(onUpdate);
            if (done && active) Finish();
        }

        bool EnsureStarted()
        {
            if (startupDone) return true;
            startupDone = true;
            try { Startup(); }
            catch (Exception e) { Lost(e); return false; }
            TweenManager.Call(onStart);
            return active;
        }

        bool Write(float e, bool atEnd)
        {
            try { Apply(e, atEnd); return true; }
            catch (Exception ex) { Lost(ex); return false; }
        }

        // Safe mode: a target that is gone (or throws) ends the tween silently.
        void Lost(Exception e)
        {
            if (!TargetGone) Debug.LogWarning("DOTween: a tween's target or field is missing/null, the tween was killed (" + e.Message + ")");
            TweenManager.Despawn(this, false);
        }

        void Finish()
        {
            isComplete = true;
            TweenManager.Call(onStepComplete);
            TweenManager.Call(onComplete);
            if (autoKill && active) TweenManager.Despawn(this, true);
        }

        /// <summary>Jumps to the end: end values set, OnComplete fired (and killed if auto-kill).</summary>
        internal void CompleteNow()
        {
            if (!active || isComplete) return;
            if (TargetGone) { TweenManager.Despawn(this, false); return; }
            elapsedDelay = delay;
            if (!EnsureStarted()) return;
            position = duration;
            if (!Write(1f, true)) return;
            TweenManager.Call(onUpdate);
            if (active) Finish();
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() { }
    }

    /// <summary>Waits its duration, then fires its callback (DOVirtual.DelayedCall).</summary>
    internal sealed class IntervalTween : Tween { }

    /// <summary>
    /// In this stub Clear ignores destroy, unlike DOTween, where true also destroys DOTween's own
    /// object and resets its settings.
    /// </summary>
    public static class DOTween
    {
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => TweenerCore<int, int, NoOptions>.Create(getter, setter, endValue, duration, null,
                (s, e, t) => t >= 1f ? e : (int)Math.Round(s + (e - s) * (double)t));

        /// <summary>Kills the tweens with this target or id; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false) => TweenManager.KillBy(targetOrId, complete);

        /// <summary>Kills every tween without callbacks.</summary>
        public static void Clear(bool destroy = false) => TweenManager.Clear();
    }

    public static class DOVirtual
    {
        /// <summary>Calls <paramref name="callback"/> after <paramref name="delay"/> seconds (by default on unscaled time).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = new IntervalTween { duration = Math.Max(0f, delay), isIndependentUpdate = ignoreTimeScale, easeType = Ease.Linear, onStepComplete = callback };
            TweenManager.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null && t.active) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.startupDone) { t.delay = Math.Max(0f, delay); }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onUpdate = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Kills the tween; with <paramref name="complete"/> it first jumps to the end and fires OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.CompleteNow();
            if (t.active) TweenManager.Despawn(t, true);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
}

namespace DG.Tweening.Core
{
    /// <summary>A tween of one value read by a getter and written by a setter.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        public TPlugOptions plugOptions;
        internal Func<T1, T2> capture;
        internal Func<T2, T2, float, T1> evaluate;

        internal TweenerCore() { }

        internal static TweenerCore<T1, T2, TPlugOptions> Create(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            object target, Func<T2, T2, float, T1> evaluate, Func<T1, T2> capture = null)
        {
            var t = new TweenerCore<T1, T2, TPlugOptions>
            {
                getter = getter, setter = setter, endValue = endValue, duration = Math.Max(0f, duration), target = target,
                evaluate = evaluate, capture = capture ?? (v => (T2)(object)v)
            };
            TweenManager.Add(t);
            return t;
        }

        internal override void Startup() => startValue = capture(getter());
        internal override void Apply(float e, bool atEnd) => setter(evaluate(startValue, endValue, atEnd ? 1f : e));
    }

    /// <summary>Keeps the live tweens and advances them once per engine frame.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> s_active = new List<Tween>();
        static bool s_hooked;

        internal static void Add(Tween t)
        {
            if (!s_hooked)
            {
                s_hooked = true;
                EngineHost.FrameUpdate += Update;
                EngineHost.Resetting += OnReset;
            }
            s_active.Add(t);
        }

        static void Update()
        {
            if (s_active.Count == 0) return;
            float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
            foreach (var t in s_active.ToArray())
                if (t.active && t.isPlaying) t.Advance(t.isIndependentUpdate ? udt : dt);
        }

        static void OnReset()
        {
            foreach (var t in s_active) t.active = false;
            s_active.Clear();
        }

        internal static void Despawn(Tween t, bool withOnKill)
        {
            if (!t.active) return;
            t.active = false;
            s_active.Remove(t);
            if (withOnKill) Call(t.onKill);
        }

        internal static int KillBy(object targetOrId, bool complete)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (var t in s_active.ToArray())
            {
                if (!t.active) continue;
                if (!ReferenceEquals(t.target, targetOrId) && !Equals(t.id, targetOrId)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }

        internal static void SetPlaying(object targetOrId, bool playing)
        {
            foreach (var t in s_active)
                if (ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId)) t.isPlaying = playing;
        }

        internal static void Clear()
        {
            foreach (var t in s_active) t.active = false;
            s_active.Clear();
        }

        /// <summary>Safe mode: an exception inside a tween callback is logged and the tween goes on.</summary>
        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e); }
        }
    }

    /// <summary>Robert Penner's easing equations on 0..1 (shared by the DOTween, LeanTween and iTween stand-ins).</summary>
    internal static class EaseCurves
    {
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                // In this stub the Flash eases advance linearly, unlike DOTween, whose Flash eases
                // make the value flash back and forth. A custom ease also runs linear here instead
                // of following its curve.
                case Ease.Linear: case Ease.Flash: case Ease.InFlash: case Ease.OutFlash: case Ease.InOutFlash:
                case Ease.INTERNAL_Custom: return t;
                case Ease.INTERNAL_Zero: return 1f;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return In(t, 2);
                case Ease.Unset: case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1 - 4 * t * t))
                                    : 0.5f * ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1f);
                case Ease.InElastic: return -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3)));
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3))) + 1f;
                case Ease.InOutElastic:
                    {
                        double c = 2 * Math.PI / 4.5;
                        return t < 0.5f ? -(float)(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * c)) / 2f
                                        : (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * c)) / 2f + 1f;
                    }
                case Ease.InBack: return t * t * ((Back + 1) * t - Back);
                case Ease.OutBack: { float u = t - 1; return u * u * ((Back + 1) * u + Back) + 1f; }
                case Ease.InOutBack:
                    {
                        float s = Back * 1.525f, u = t * 2;
                        if (u < 1) return 0.5f * (u * u * ((s + 1) * u - s));
                        u -= 2;
                        return 0.5f * (u * u * ((s + 1) * u + s) + 2);
                    }
                case Ease.InBounce: return 1f - BounceOut(1f - t);
                case Ease.OutBounce: return BounceOut(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2 * t)) / 2f : (1f + BounceOut(2 * t - 1)) / 2f;
                default: return t;
            }
        }

        static float In(float t, int p) => (float)Math.Pow(t, p);
        static float Out(float t, int p) => 1f - (float)Math.Pow(1 - t, p);
        static float InOut(float t, int p) => t < 0.5f ? (float)(Math.Pow(2, p - 1) * Math.Pow(t, p)) : 1f - (float)Math.Pow(-2 * t + 2, p) / 2f;

        static float BounceOut(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5 / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }

        /// <summary>Maps an ease name such as "easeOutBack" / "OutBack" / "linear" (LeanTween, iTween) to an Ease.</summary>
        internal static Ease FromName(string name, Ease fallback)
        {
            if (string.IsNullOrEmpty(name)) return fallback;
            string n = name.StartsWith("ease", StringComparison.OrdinalIgnoreCase) ? name.Substring(4) : name;
            return Enum.TryParse(n, true, out Ease e) && e != Ease.Unset ? e : fallback;
        }
    }
}
