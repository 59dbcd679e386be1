// Stand-in for UnityEngine (engine core): Debug (log to the console with a prefix), Mathf, Random.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object s_lock = new object();
        /// <summary>
        /// Always false in this stub. Unity returns true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static bool developerConsoleVisible { get; set; }

        static void Write(string prefix, object message, bool error)
        {
            string text = message is null ? "Null" : message.ToString();
            lock (s_lock)
            {
                // Every level goes to standard output with only its prefix. The error flag and any
                // context object are ignored, and no stack trace is written.
                Console.Out.WriteLine(prefix + text);
                Console.Out.Flush();
            }
        }

        public static void Log(object message) => Write("[Log] ", message, false);
        public static void Log(object message, Object context) => Write("[Log] ", message, false);
        public static void LogFormat(string format, params object[] args) => Write("[Log] ", string.Format(format, args), false);
        public static void LogFormat(Object context, string format, params object[] args) => Write("[Log] ", string.Format(format, args), false);
        public static void LogWarning(object message) => Write("[Warning] ", message, false);
        public static void LogWarning(object message, Object context) => Write("[Warning] ", message, false);
        public static void LogWarningFormat(string format, params object[] args) => Write("[Warning] ", string.Format(format, args), false);
        public static void LogError(object message) => Write("[Error] ", message, true);
        public static void LogError(object message, Object context) => Write("[Error] ", message, true);
        public static void LogErrorFormat(string format, params object[] args) => Write("[Error] ", string.Format(format, args), true);
        public static void LogException(Exception exception) => Write("[Exception] ", exception, true);
        public static void LogException(Exception exception, Object context) => Write("[Exception] ", exception, true);
        public static void Assert(bool condition) { if (!condition) Write("[Assert] ", "Assertion failed", true); }
        public static void Assert(bool condition, object message) { if (!condition) Write("[Assert] ", message, true); }
        /// <summary>
        /// Does nothing here. In Unity this pauses the Editor.
        /// </summary>
        public static void Break() { }
    }

    public static class Mathf
    {
        public const float PI = 3.14159274f;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float Deg2Rad = 0.0174532924f;
        public const float Rad2Deg = 57.29578f;
        public static readonly float Epsilon = float.Epsilon;

        public static int Min(int a, int b) => a < b ? a : b;
        /// <summary>
        /// An empty array throws IndexOutOfRangeException here, as do the other params overloads of
        /// Min and Max. Unity returns 0 for an empty array.
        /// </summary>
        public static int Min(params int[] values) { int m = values[0]; foreach (int v in values) if (v < m) m = v; return m; }
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Min(params float[] values) { float m = values[0]; foreach (float v in values) if (v < m) m = v; return m; }
        public static int Max(int a, int b) => a > b ? a : b;
        public static int Max(params int[] values) { int m = values[0]; foreach (int v in values) if (v > m) m = v; return m; }
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Max(params float[] values) { float m = values[0]; foreach (float v in values) if (v > m) m = v; return m; }
        public static int Abs(int v) => Math.Abs(v);
        public static float Abs(float v) => Math.Abs(v);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
        public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
        public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Log(float f) => (float)Math.Log(f);
        public static float Log(float f, float p) => (float)Math.Log(f, p);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random s_rng = new System.Random();
        static readonly object s_lock = new object();

        public static void InitState(int seed) { lock (s_lock) s_rng = new System.Random(seed); }
        /// <summary>Integer in [min, max) (max excluded); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_lock) return s_rng.Next(min, max);
        }
        /// <summary>Float in [min, max] (both included).</summary>
        public static float Range(float min, float max)
        {
            double d;
            lock (s_lock) d = s_rng.NextDouble();
            // NextDouble is below 1, so max comes back only when the float cast rounds up to it.
            // Unity includes both ends, and Unity's value property below includes 1 as well.
            float r = (float)(min + (max - min) * d);
            return r;
        }
        public static float value { get { lock (s_lock) return (float)s_rng.NextDouble(); } }
        public static Vector2 insideUnitCircle { get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); } }
    }
}
