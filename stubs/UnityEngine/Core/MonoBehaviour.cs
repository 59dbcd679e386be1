// Stand-in for UnityEngine (engine core): MonoBehaviour (coroutines, Invoke by method name, print).
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!CanRunCoroutines())
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            return CoroutineRunner.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = MessageCache.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            if (!CanRunCoroutines())
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            object r = MessageCache.Call(this, m, value == null ? Array.Empty<object>() : new[] { value }, out bool ok);
            if (!ok || !(r is IEnumerator e)) return null;
            return CoroutineRunner.Start(this, e, methodName);
        }
        /// <summary>
        /// Only the IEnumerator overload of StopCoroutine is given; Unity also has overloads taking
        /// a Coroutine and a method name.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) => CoroutineRunner.Stop(this, routine);
        public void StopAllCoroutines() => CoroutineRunner.StopAll(this);

        internal bool CanRunCoroutines() => !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy;

        public void Invoke(string methodName, float time) => InvokeScheduler.Add(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => InvokeScheduler.Add(this, methodName, time, repeatRate);
        public void CancelInvoke() => InvokeScheduler.Cancel(this, null);
        public void CancelInvoke(string methodName) => InvokeScheduler.Cancel(this, methodName);
        public bool IsInvoking(string methodName) => InvokeScheduler.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
