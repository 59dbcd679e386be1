// Stand-in for UnityEngine (engine core): GameObject (components, activation, tags, Find).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            base.name = name;
            Registry.Add(this);
            m_transform = new Transform();
            AttachComponent(m_transform);
            if (components != null) foreach (var t in components) AddComponent(t);
        }

        // constructor for the cloner: no Transform yet
        internal GameObject(string name, bool bare)
        {
            base.name = name;
            Registry.Add(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any layer number is stored here without a check; Unity reports an error for a layer
        /// outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and null or empty becomes Untagged; Unity instead
        /// throws for a tag that is not defined in its tag settings.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        /// <summary>
        /// This is a plain string comparison, so a tag that is not defined just gives false here;
        /// Unity also reports that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) => m_tag == tag;
        /// <summary>
        /// Any object not marked DontDestroyOnLoad reports the active scene here; Unity gives the
        /// scene the object belongs to, even when several scenes are loaded.
        /// </summary>
        public UnityEngine.SceneManagement.Scene scene => m_dontDestroyOnLoad ? new UnityEngine.SceneManagement.Scene(-1, "DontDestroyOnLoad") : UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed) return false;
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }
        [Obsolete("use activeSelf/SetActive")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool parentActive = m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy;
            m_activeSelf = value;
            if (parentActive) Lifecycle.HierarchyActivationChanged(this, value);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (m_destroyed) throw new MissingReferenceException($"The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError($"AddComponent: '{componentType}' is not a component type that can be added");
                return null;
            }
            if (componentType == typeof(Transform)) return m_transform;
            if (componentType == typeof(RectTransform))
            {
                if (m_transform is RectTransform rt0) return rt0;
                return ReplaceTransformWithRect();
            }
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                var existing = m_components.FirstOrDefault(c => componentType.IsInstanceOfType(c) && !c.m_destroyed);
                if (existing != null) return existing;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var comp = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(comp);
            Lifecycle.ComponentAdded(comp);
            return comp;
        }

        internal void AttachComponent(Component comp)
        {
            comp.m_gameObject = this;
            m_components.Add(comp);
            if (comp is Transform t && m_transform == null) m_transform = t;
            try { comp.OnComponentAdded(); } catch (Exception e) { Debug.LogException(e); }
        }

        RectTransform ReplaceTransformWithRect()
        {
            Transform old = m_transform;
            var rt = new RectTransform();
            rt.m_gameObject = this;
            rt.CopyFrom(old);
            int idx = m_components.IndexOf(old);
            m_components[idx] = rt;
            m_transform = rt;
            old.m_destroyed = true;
            try { rt.OnComponentAdded(); } catch (Exception e) { Debug.LogException(e); }
            return rt;
        }

        internal IEnumerable<Component> LiveComponents() => m_components.Where(c => !c.m_destroyed).ToArray();

        public T GetComponent<T>()
        {
            foreach (var c in m_components) if (!c.m_destroyed && c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public T[] GetComponents<T>() => m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            foreach (Transform t in m_transform.SelfAndDescendants())
                if (includeInactive || t.m_gameObject.activeInHierarchy) yield return t.m_gameObject;
        }
        IEnumerable<GameObject> SelfAndAncestors(bool includeInactive)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
                if (includeInactive || t.m_gameObject.activeInHierarchy) yield return t.m_gameObject;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in SelfAndDescendants(includeInactive)) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var go in SelfAndDescendants(includeInactive)) { var c = go.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            foreach (var go in SelfAndAncestors(false)) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public Component GetComponentInParent(Type type)
        {
            foreach (var go in SelfAndAncestors(false)) { var c = go.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => SelfAndAncestors(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = MessageCache.SendToObject(this, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                bool rooted = name.StartsWith("/");
                string[] parts = name.Trim('/').Split('/');
                var candidates = rooted ? Registry.Roots() : Registry.AllGameObjects();
                foreach (var go in candidates)
                {
                    if (go.name != parts[0] || !go.activeInHierarchy) continue;
                    Transform t = go.transform;
                    for (int i = 1; i < parts.Length && t != null; i++)
                        t = t.FindDirectChild(parts[i], true);
                    if (t != null) return t.gameObject;
                }
                return null;
            }
            foreach (var go in Registry.AllGameObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, since neither checks that the tag exists; Unity throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Registry.AllGameObjects().FirstOrDefault(g => g.m_tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Registry.AllGameObjects().Where(g => g.m_tag == tag && g.activeInHierarchy).ToArray();
    }

    public class MissingReferenceException : Exception { public MissingReferenceException(string m) : base(m) { } }
    public class MissingComponentException : Exception { public MissingComponentException(string m) : base(m) { } }
    public class UnassignedReferenceException : Exception { public UnassignedReferenceException(string m) : base(m) { } }
}
