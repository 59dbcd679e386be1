// Stand-in for UnityEngine (engine core): coroutines and yield instructions (WaitForSeconds, WaitUntil, ...), AsyncOperation, Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>Base of yield instructions that wait while <see cref="keepWaiting"/> is true (checked once per frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0f) m_until = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_until;
                if (!wait) m_until = -1f;
                return wait;
            }
        }
        public override void Reset() { m_until = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => !m_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => m_predicate();
    }

    /// <summary>An asynchronous operation (scene loads, asset requests). Others may derive and drive it via <see cref="SetProgress"/>/<see cref="Complete"/>.</summary>
    public class AsyncOperation : YieldInstruction
    {
        bool m_done;
        float m_progress;
        public bool isDone => m_done;
        public float progress => m_done ? 1f : m_progress;
        public int priority { get; set; }
        /// <summary>
        /// This flag is only stored: Complete and progress ignore it here. In Unity, a scene load
        /// with this set to false stops at progress 0.9 and does not finish until the flag is set
        /// back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { m_completed += value; if (m_done) value?.Invoke(this); }
            remove { m_completed -= value; }
        }
        Action<AsyncOperation> m_completed;

        protected internal void SetProgress(float p) { m_progress = p; }
        protected internal void Complete()
        {
            if (m_done) return;
            m_done = true; m_progress = 1f;
            try { m_completed?.Invoke(this); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>A running coroutine (returned by StartCoroutine; can be yielded to wait for its end).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal IEnumerator m_root;
        internal string m_methodName;
        internal bool m_done;
        internal object m_wait;          // what the coroutine waits for
        internal int m_waitFrame;        // frame in which the wait began
        internal float m_waitUntil;      // for WaitForSeconds (scaled time)
        internal bool m_running;         // inside MoveNext (guards re-entrancy)
        internal Coroutine() { }
    }

    internal static class CoroutineRunner
    {
        static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_owner = owner, m_root = routine, m_methodName = methodName };
            c.m_stack.Push(routine);
            s_all.Add(c);
            Advance(c);
            return c;
        }

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_stack.Clear();
            c.m_wait = null;
            s_all.Remove(c);
        }

        /// <summary>Runs the coroutine until its next yield that waits.</summary>
        static void Advance(Coroutine c)
        {
            if (c.m_running) return;
            c.m_running = true;
            try
            {
                while (!c.m_done)
                {
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    if (!c.m_owner.CanRunCoroutines()) { Finish(c); return; }
                    IEnumerator e = c.m_stack.Peek();
                    bool more;
                    try { more = e.MoveNext(); }
                    catch (Exception ex) { Debug.LogException(ex, c.m_owner); Finish(c); return; }
                    if (c.m_done) return; // stopped from inside
                    if (!more) { c.m_stack.Pop(); continue; }
                    object y = e.Current;
                    if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.m_stack.Push(nested); continue; }
                    c.m_wait = y;
                    c.m_waitFrame = Time.frameCount;
                    if (y is WaitForSeconds ws) c.m_waitUntil = Time.time + ws.m_Seconds;
                    return;
                }
            }
            finally { c.m_running = false; }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_wait;
            if (w is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= c.m_waitFrame;
            if (endOfFrame) return false;
            if (Time.frameCount <= c.m_waitFrame) return false;
            switch (w)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= c.m_waitUntil;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.m_done;
                // WaitForFixedUpdate also lands here, so it resumes on the next ordinary pass
                // after Update. Unity resumes it after the next fixed-update step.
                default: return true; // any other value waits one frame
            }
        }

        /// <summary>One pass over the coroutines: the ordinary pass after Update, or the end-of-frame pass.</summary>
        internal static void Tick(bool endOfFrame)
        {
            foreach (var c in s_all.ToArray())
            {
                if (c.m_done || c.m_running) continue;
                if (!c.m_owner.CanRunCoroutines()) { Finish(c); continue; }
                bool ready;
                try { ready = Ready(c, endOfFrame); }
                catch (Exception ex) { Debug.LogException(ex, c.m_owner); Finish(c); continue; }
                if (ready) Advance(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in s_all.ToArray()) if (c.m_owner == (object)owner && (c.m_root == routine || c.m_stack.Contains(routine))) Finish(c);
        }
        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.m_owner == (object)owner) Finish(routine);
        }
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var c in s_all.ToArray()) if (c.m_owner == (object)owner && c.m_methodName == methodName) Finish(c);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in s_all.ToArray()) if (c.m_owner == (object)owner) Finish(c);
        }
        internal static void Clear() { foreach (var c in s_all.ToArray()) Finish(c); }
    }

    internal static class InvokeScheduler
    {
        sealed class Entry { public MonoBehaviour mb; public string name; public float due; public float rate; public int frame; public bool cancelled; }
        static readonly List<Entry> s_entries = new List<Entry>();

        internal static void Add(MonoBehaviour mb, string name, float delay, float rate)
        {
            if (mb.m_destroyed) return;
            if (MessageCache.FindMethod(mb.GetType(), name, 0) == null || MessageCache.FindMethod(mb.GetType(), name, 0).GetParameters().Length != 0)
            {
                Debug.LogError($"Trying to Invoke method: {mb.GetType().Name}.{name} couldn't be called.");
                return;
            }
            s_entries.Add(new Entry { mb = mb, name = name, due = Time.time + Math.Max(0f, delay), rate = rate, frame = Time.frameCount });
        }

        internal static void Cancel(MonoBehaviour mb, string name)
        {
            foreach (var e in s_entries) if (e.mb == (object)mb && (name == null || e.name == name)) e.cancelled = true;
            s_entries.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name) => s_entries.Any(e => !e.cancelled && e.mb == (object)mb && (name == null || e.name == name));

        internal static void Tick()
        {
            foreach (var e in s_entries.ToArray())
            {
                for (int guard = 0; guard < 1000; guard++)
                {
                    if (e.cancelled || e.mb.m_destroyed) { e.cancelled = true; break; }
                    if (e.frame >= Time.frameCount || e.due > Time.time) break;
                    if (e.rate < 0f) e.cancelled = true;
                    else if (e.rate > 0f) e.due += e.rate;
                    else { e.due = Time.time; e.frame = Time.frameCount; }
                    var m = MessageCache.FindMethod(e.mb.GetType(), e.name, 0);
                    if (m != null) MessageCache.Call(e.mb, m, Array.Empty<object>(), out _);
                }
            }
            s_entries.RemoveAll(e => e.cancelled);
        }

        internal static void Clear() { foreach (var e in s_entries) e.cancelled = true; s_entries.Clear(); }
    }
}
