// Stand-in for UnityEngine.Events: UnityAction delegates, UnityEventBase, UnityEvent, UnityEvent<T0> (runtime listeners kept and invoked).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Keeps the runtime listeners in the order they were added. As in Unity, runtime listeners are not
    /// serialized, so Instantiate gives the copy's events no listeners.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> m_Calls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            if (call == null) throw new ArgumentNullException("call");
            m_Calls.Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            if (call == null) return;
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        /// <summary>The listeners as they are when Invoke starts: listeners added or removed by a listener take
        /// effect from the next Invoke.</summary>
        internal Delegate[] Snapshot() => m_Calls.ToArray();

        public void RemoveAllListeners() => m_Calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
