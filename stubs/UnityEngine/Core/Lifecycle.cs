// Stand-in for UnityEngine (engine core): the life cycle (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy), message dispatch by name, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Finds message methods by name (any visibility, walking base classes) and calls them, logging exceptions.</summary>
    internal static class MessageCache
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>All instance methods called <paramref name="name"/>, most-derived class first.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            lock (s_cache)
            {
                if (s_cache.TryGetValue((type, name), out var ms)) return ms;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (var m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                ms = list.ToArray();
                s_cache[(type, name)] = ms;
                return ms;
            }
        }

        /// <summary>The method with that name taking <paramref name="argCount"/> parameters, else (for 1 argument) one taking none.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var ms = Methods(type, name);
            foreach (var m in ms) if (m.GetParameters().Length == argCount) return m;
            if (argCount > 0) foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        internal static object Call(object target, MethodInfo m, object[] args, out bool ok)
        {
            ok = false;
            try
            {
                int n = m.GetParameters().Length;
                if (n != args.Length) args = n == 0 ? Array.Empty<object>() : args.Take(n).Concat(Enumerable.Repeat<object>(null, Math.Max(0, n - args.Length))).ToArray();
                object r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                ok = true;
                return r;
            }
            catch (Exception e)
            {
                Debug.LogException(e, target as Object);
                return null;
            }
        }

        /// <summary>Calls a message on a MonoBehaviour if it declares it; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            object r = Call(mb, m, args, out bool ok);
            // Any message method that returns IEnumerator is started as a coroutine here, Update
            // and LateUpdate included; Unity reports a script error for an Update written as a
            // coroutine.
            if (ok && r is IEnumerator e && mb.CanRunCoroutines()) CoroutineRunner.Start(mb, e, name);
            return true;
        }

        internal static bool SendToObject(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (var c in go.LiveComponents())
            {
                if (!(c is MonoBehaviour mb) || c.m_destroyed) continue;
                if (Send(mb, name, value == null ? Array.Empty<object>() : new[] { value })) any = true;
            }
            return any;
        }
    }

    internal static class Lifecycle
    {
        internal static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> s_enabled = new List<MonoBehaviour>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly List<(Object obj, float due)> s_timedDestroy = new List<(Object, float)>();

        internal static void ComponentAdded(Component c)
        {
            if (c.m_gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (c.m_destroyed) return;
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                if (c is MonoBehaviour mb) MessageCache.Send(mb, "Awake");
                if (c.m_destroyed) return;
            }
            RefreshEnabled(c);
        }

        /// <summary>Calls OnEnable / OnDisable when the component's effective enabled state changed.</summary>
        internal static void RefreshEnabled(Component c)
        {
            bool should = !c.m_destroyed && c.m_gameObject != null && c.m_gameObject.activeInHierarchy && c.m_awoken && (!(c is Behaviour b) || b.enabled);
            if (!c.m_awoken && !c.m_destroyed && c.m_gameObject != null && c.m_gameObject.activeInHierarchy) { Activate(c); return; }
            if (should && !c.m_enableCalled)
            {
                c.m_enableCalled = true;
                try { c.OnComponentEnabled(); } catch (Exception e) { Debug.LogException(e, c); }
                if (c is MonoBehaviour mb)
                {
                    s_enabled.Add(mb);
                    if (!mb.m_started && !s_startQueue.Contains(mb)) s_startQueue.Add(mb);
                    MessageCache.Send(mb, "OnEnable");
                }
            }
            else if (!should && c.m_enableCalled)
            {
                c.m_enableCalled = false;
                try { c.OnComponentDisabled(); } catch (Exception e) { Debug.LogException(e, c); }
                if (c is MonoBehaviour mb)
                {
                    s_enabled.Remove(mb);
                    MessageCache.Send(mb, "OnDisable");
                }
            }
        }

        /// <summary>The object's activeInHierarchy flipped (SetActive or re-parenting): wake/enable or disable its subtree.</summary>
        internal static void HierarchyActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
            {
                GameObject g = t.m_gameObject;
                if (g.m_destroyed) continue;
                foreach (var c in g.LiveComponents())
                {
                    if (nowActive) { if (g.activeInHierarchy) Activate(c); }
                    else
                    {
                        RefreshEnabled(c);
                        if (c is MonoBehaviour mb) CoroutineRunner.StopAll(mb);
                    }
                }
            }
        }

        // ---- per frame ----
        internal static void RunStarts()
        {
            for (int guard = 0; guard < 100 && s_startQueue.Count > 0; guard++)
            {
                var batch = s_startQueue.ToArray();
                s_startQueue.Clear();
                foreach (var mb in batch)
                {
                    if (mb.m_started || mb.m_destroyed || !mb.m_enableCalled) continue;
                    mb.m_started = true;
                    MessageCache.Send(mb, "Start");
                }
            }
        }

        internal static void RunMessage(string name)
        {
            foreach (var mb in s_enabled.ToArray())
            {
                if (mb.m_destroyed || !mb.m_enableCalled || !mb.m_started) continue;
                if (MessageCache.Methods(mb.GetType(), name).Length == 0) continue;
                MessageCache.Send(mb, name);
            }
        }

        /// <summary>Sends a message to every live MonoBehaviour of active objects (application messages, level loaded).</summary>
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (var go in Registry.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.LiveComponents())
                    if (c is MonoBehaviour mb && !mb.m_destroyed && mb.enabled && MessageCache.Methods(mb.GetType(), name).Length > 0)
                        MessageCache.Send(mb, name, args);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay > 0f) { s_timedDestroy.Add((obj, Time.time + delay)); return; }
            if (obj.m_destroyPending) return;
            obj.m_destroyPending = true;
            s_destroyQueue.Add(obj);
        }

        /// <summary>
        /// EngineHost.Step calls this after the end-of-frame coroutine pass, so those coroutines
        /// still see objects that were destroyed earlier in the frame as alive; Unity completes
        /// destruction before rendering, which comes before WaitForEndOfFrame resumes.
        /// </summary>
        internal static void ProcessDestroys()
        {
            for (int i = s_timedDestroy.Count - 1; i >= 0; i--)
                if (s_timedDestroy[i].due <= Time.time)
                {
                    var o = s_timedDestroy[i].obj;
                    s_timedDestroy.RemoveAt(i);
                    if (Object.IsAlive(o) && !o.m_destroyPending) { o.m_destroyPending = true; s_destroyQueue.Add(o); }
                }
            for (int guard = 0; guard < 100 && s_destroyQueue.Count > 0; guard++)
            {
                var batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    obj.m_destroyPending = false;
                    break;
                case Component c:
                    DisableAndDestroyComponent(c);
                    c.m_gameObject?.m_components.Remove(c);
                    break;
                default:
                    obj.m_destroyed = true;
                    try { obj.OnAssetDestroyed(); } catch (Exception e) { Debug.LogException(e); }
                    break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            var subtree = go.transform.SelfAndDescendants().Select(t => t.m_gameObject).Where(g => !g.m_destroyed).ToArray();
            // OnDisable for everything first, then OnDestroy (as Unity does)
            foreach (var g in subtree)
                foreach (var c in g.LiveComponents())
                    if (c.m_enableCalled) { c.m_destroyPending = true; ForceDisable(c); }
            foreach (var g in subtree)
                foreach (var c in g.LiveComponents())
                    DisableAndDestroyComponent(c);
            Transform t0 = go.transform;
            t0.m_parent?.m_children.Remove(t0);
            t0.m_parent = null;
            foreach (var g in subtree)
            {
                g.m_destroyed = true;
                Registry.Remove(g);
            }
        }

        static void ForceDisable(Component c)
        {
            if (!c.m_enableCalled) return;
            c.m_enableCalled = false;
            try { c.OnComponentDisabled(); } catch (Exception e) { Debug.LogException(e, c); }
            if (c is MonoBehaviour mb) { s_enabled.Remove(mb); MessageCache.Send(mb, "OnDisable"); }
        }

        static void DisableAndDestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            ForceDisable(c);
            if (c is MonoBehaviour mb)
            {
                CoroutineRunner.StopAll(mb);
                InvokeScheduler.Cancel(mb, null);
                s_startQueue.Remove(mb);
                if (mb.m_awoken) MessageCache.Send(mb, "OnDestroy");
            }
            try { c.OnComponentDestroyed(); } catch (Exception e) { Debug.LogException(e, c); }
            c.m_destroyed = true;
        }

        /// <summary>Destroys every live object (Reset) or every object not kept by DontDestroyOnLoad (scene load).</summary>
        internal static void DestroyAll(bool keepDontDestroyOnLoad)
        {
            foreach (var go in Registry.Roots().ToArray())
                if (!go.m_destroyed && !(keepDontDestroyOnLoad && go.m_dontDestroyOnLoad)) DestroyGameObject(go);
            if (!keepDontDestroyOnLoad)
            {
                s_startQueue.Clear(); s_enabled.Clear(); s_destroyQueue.Clear(); s_timedDestroy.Clear();
            }
        }
    }
}
