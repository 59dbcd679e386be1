// Stand-in for UnityEngine (engine core): Object (identity, Unity's null for destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        readonly int m_id;
        string m_name;
        internal bool m_destroyed;           // really gone: compares equal to null
        internal bool m_destroyPending;      // Destroy() called, goes at end of frame

        public Object() { m_id = System.Threading.Interlocked.Increment(ref s_nextId); }

        public virtual string name { get => m_name ?? ""; set => m_name = value; }
        public int GetInstanceID() => m_id;
        public override int GetHashCode() => m_id;
        public override bool Equals(object other) => other is Object o ? CompareBaseObjects(this, o) : (other == null && !IsAlive(this));
        public override string ToString() => IsAlive(this) ? $"{name} ({GetType().FullName})" : "null";

        internal static bool IsAlive(Object o) => (object)o != null && !o.m_destroyed;
        static bool CompareBaseObjects(Object a, Object b)
        {
            bool an = !IsAlive(a), bn = !IsAlive(b);
            if (an && bn) return true;
            if (an || bn) return false;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) => CompareBaseObjects(a, b);
        public static bool operator !=(Object a, Object b) => !CompareBaseObjects(a, b);
        public static implicit operator bool(Object o) => IsAlive(o);

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);

        /// <summary>Copy of a non-scene object (asset): a shallow field copy by default. Assets may override.</summary>
        protected internal virtual Object CloneAsset()
        {
            var c = (Object)MemberwiseClone();
            typeof(Object).GetField(nameof(m_id), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(c, System.Threading.Interlocked.Increment(ref s_nextId));
            return c;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Lifecycle.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj)) return;
            Lifecycle.DestroyNow(obj);
        }
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DestroyObject(Object obj, float t) => Destroy(obj, t);

        /// <summary>Called when a non-scene object (asset) is destroyed; assets may override to free state.</summary>
        protected internal virtual void OnAssetDestroyed() { }

        public static void DontDestroyOnLoad(Object target)
        {
            if (!IsAlive(target)) return;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => EnumerateLive(type, false).FirstOrDefault();
        /// <summary>As in Unity, the array is of the asked type, so a script may cast it to that type's array.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] live = EnumerateLive(type, false).ToArray();
            Object[] found = (Object[])Array.CreateInstance(type, live.Length);
            live.CopyTo(found, 0);
            return found;
        }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)EnumerateLive(typeof(T), includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => EnumerateLive(typeof(T), includeInactive).Cast<T>().ToArray();

        internal static IEnumerable<Object> EnumerateLive(Type type, bool includeInactive)
        {
            foreach (GameObject go in Registry.AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!IsAlive(c) || !type.IsInstanceOfType(c)) continue;
                    yield return c;
                }
            }
        }
    }

    /// <summary>Every live GameObject, in creation order.</summary>
    internal static class Registry
    {
        static readonly List<GameObject> s_all = new List<GameObject>();
        internal static void Add(GameObject go) => s_all.Add(go);
        internal static void Remove(GameObject go) => s_all.Remove(go);
        internal static GameObject[] AllGameObjects() => s_all.Where(g => !g.m_destroyed).ToArray();
        internal static IEnumerable<GameObject> Roots() => AllGameObjects().Where(g => g.transform.parent == null);
    }
}
