// Stand-in for DOTween shortcuts: ShortcutExtensions (Transform: DOScale, DOMove, DOLocalMove(X/Y), DOPath, DOShakePosition, DOShakeRotation) and DOTweenModuleUI (Image/Text DOFade, Image DOColor/DOFillAmount, RectTransform DOAnchorPos).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => Vec3(() => target.localScale, x => target.localScale = x, endValue, duration, target, false);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Vec3(() => target.position, x => target.position = x, endValue, duration, target, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Vec3(() => target.localPosition, x => target.localPosition = x, endValue, duration, target, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => LocalAxis(target, 0, endValue, duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => LocalAxis(target, 1, endValue, duration, snapping);

        /// <summary>Moves the world position through the waypoints (starting from where it is), at an even pace along the path.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode, resolution and gizmoColor are ignored in this stub: each segment's pace
            // comes from the straight distance between its waypoints, even on a Catmull-Rom path,
            // whereas DOTween samples the curve at the given resolution to keep an even speed
            // along it.
            var t = new PathTweener(target, path ?? new Vector3[0], pathType) { duration = Math.Max(0f, duration), target = target };
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Shakes the local position around where it is, ending back there.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // randomness is ignored in this stub: every shake point gets a fully random direction,
            // whereas DOTween uses randomness to limit how far the direction may swing from one
            // shake to the next.
            var t = new ShakeTweener(() => target.localPosition, v => target.localPosition = snapping ? Round(v) : v,
                strength, vibrato, fadeOut) { duration = Math.Max(0f, duration), target = target };
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Shakes the local rotation (Euler degrees) around where it is, ending back there.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            // As with DOShakePosition, randomness has no effect here, unlike in DOTween.
            var t = new ShakeTweener(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v),
                strength, vibrato, fadeOut) { duration = Math.Max(0f, duration), target = target };
            TweenManager.Add(t);
            return t;
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> LocalAxis(Transform target, int axis, float endValue, float duration, bool snapping)
        {
            var end = new Vector3();
            end[axis] = endValue;
            return TweenerCore<Vector3, Vector3, VectorOptions>.Create(() => target.localPosition, x => target.localPosition = x, end, duration, target,
                (s, e, k) =>
                {
                    Vector3 p = target.localPosition;
                    float v = k >= 1f ? e[axis] : s[axis] + (e[axis] - s[axis]) * k;
                    p[axis] = snapping ? (float)Math.Round(v) : v;
                    return p;
                });
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vec3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue,
            float duration, object target, bool snapping)
        {
            var t = TweenerCore<Vector3, Vector3, VectorOptions>.Create(getter, setter, endValue, duration, target,
                (s, e, k) => k >= 1f ? e : snapping ? Round(Vector3.LerpUnclamped(s, e, k)) : Vector3.LerpUnclamped(s, e, k));
            t.plugOptions.snapping = snapping;
            return t;
        }

        internal static Vector3 Round(Vector3 v) => new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
    }

    /// <summary>Random offsets around the start value, fading out, ending exactly on the start value.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        static readonly System.Random s_random = new System.Random();
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly float strength;
        readonly int vibrato;
        readonly bool fadeOut;
        Vector3 start;
        Vector3[] points;

        internal ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float strength, int vibrato, bool fadeOut)
        {
            this.getter = getter; this.setter = setter; this.strength = strength; this.vibrato = vibrato; this.fadeOut = fadeOut;
            easeType = Ease.Linear;
        }

        internal override void Startup()
        {
            start = getter();
            int n = Math.Max(2, (int)(vibrato * duration));
            points = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                var dir = new Vector3((float)(s_random.NextDouble() * 2 - 1), (float)(s_random.NextDouble() * 2 - 1), (float)(s_random.NextDouble() * 2 - 1));
                float m = dir.magnitude;
                if (m > 1e-5f) dir = dir / m;
                float k = fadeOut ? (float)(n - i) / n : 1f;
                points[i] = dir * (strength * k);
            }
        }

        internal override void Apply(float e, bool atEnd)
        {
            if (atEnd) { setter(start); return; }
            float f = e * (points.Length - 1);
            int i = Math.Min((int)f, points.Length - 2);
            setter(start + Vector3.LerpUnclamped(points[i], points[i + 1], f - i));
        }
    }

    /// <summary>Moves along a linear or Catmull-Rom path from the start position through the waypoints.</summary>
    internal sealed class PathTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3[] waypoints;
        readonly PathType pathType;
        Vector3[] pts;
        float[] cumulative;

        internal PathTweener(Transform transform, Vector3[] waypoints, PathType pathType)
        {
            this.transform = transform; this.waypoints = (Vector3[])waypoints.Clone(); this.pathType = pathType;
        }

        internal override void Startup()
        {
            var list = new List<Vector3> { transform.position };
            list.AddRange(waypoints);
            pts = list.ToArray();
            cumulative = new float[pts.Length];
            for (int i = 1; i < pts.Length; i++) cumulative[i] = cumulative[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
        }

        internal override void Apply(float e, bool atEnd)
        {
            if (pts.Length == 1) return;
            if (atEnd) { transform.position = pts[pts.Length - 1]; return; }
            float total = cumulative[cumulative.Length - 1];
            int seg = 0;
            float local;
            if (total <= 1e-6f) { local = 1f; seg = pts.Length - 2; }
            else
            {
                float d = e * total;
                while (seg < pts.Length - 2 && cumulative[seg + 1] < d) seg++;
                float len = cumulative[seg + 1] - cumulative[seg];
                local = len > 1e-6f ? (d - cumulative[seg]) / len : 1f;
            }
            Vector3 a = pts[seg], b = pts[seg + 1];
            if (pathType != PathType.CatmullRom) { transform.position = Vector3.LerpUnclamped(a, b, local); return; }
            Vector3 p0 = seg > 0 ? pts[seg - 1] : a, p3 = seg + 2 < pts.Length ? pts[seg + 2] : b;
            float t = local, t2 = t * t, t3 = t2 * t;
            transform.position = 0.5f * ((2f * a) + (b - p0) * t + (2f * p0 - 5f * a + 4f * b - p3) * t2 + (3f * a - p0 - 3f * b + p3) * t3);
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration) => Fade(target, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration) => Fade(target, endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
            => TweenerCore<Color, Color, ColorOptions>.Create(() => target.color, x => target.color = x, endValue, duration, target,
                (s, e, k) => k >= 1f ? e : new Color(s.r + (e.r - s.r) * k, s.g + (e.g - s.g) * k, s.b + (e.b - s.b) * k, s.a + (e.a - s.a) * k));

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Max(0f, Math.Min(1f, endValue));
            return TweenerCore<float, float, FloatOptions>.Create(() => target.fillAmount, x => target.fillAmount = x, endValue, duration, target,
                (s, e, k) => k >= 1f ? e : s + (e - s) * k);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => TweenerCore<Vector2, Vector2, VectorOptions>.Create(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, target,
                (s, e, k) =>
                {
                    Vector2 v = k >= 1f ? e : Vector2.LerpUnclamped(s, e, k);
                    return snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
                });

        // Only the alpha moves; the colour channels are read live, as DOTween's alpha-only colour tween does.
        static TweenerCore<Color, Color, ColorOptions> Fade(Graphic target, float endValue, float duration)
        {
            var t = TweenerCore<Color, Color, ColorOptions>.Create(() => target.color, x => target.color = x, new Color(0f, 0f, 0f, endValue), duration, target,
                (s, e, k) =>
                {
                    Color c = target.color;
                    c.a = k >= 1f ? e.a : s.a + (e.a - s.a) * k;
                    return c;
                });
            t.plugOptions.alphaOnly = true;
            return t;
        }
    }
}
