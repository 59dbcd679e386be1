// Stand-in for UnityEngine (Android bridge): AndroidJavaObject, AndroidJavaClass. No Java here: every call is logged and does nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            if (!(this is AndroidJavaClass)) Log("new " + className, args);
        }

        /// <summary>A Java object handed back by a call: stands for it, and is as inert.</summary>
        internal AndroidJavaObject(string className, bool returned) { m_className = className; }

        public void Call(string methodName, params object[] args) => Log(m_className + "." + methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Log(m_className + "." + methodName, args);
            return Answer<T>(m_className + "." + methodName + "()");
        }

        public void CallStatic(string methodName, params object[] args) => Log(m_className + "." + methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log(m_className + "." + methodName, args);
            return Answer<T>(m_className + "." + methodName + "()");
        }

        public T GetStatic<T>(string fieldName)
        {
            Log(m_className + "." + fieldName, null);
            return Answer<T>(m_className + "." + fieldName);
        }

        // Values answer their default (false, 0, null); an object answer is another inert stand-in,
        // so a chained call (GetInstance().Call(...)) is logged too rather than failing.
        static T Answer<T>(string what)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(what, true);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(what);
            return default;
        }

        static void Log(string what, object[] args)
        {
            string a = args == null ? "" : string.Join(", ", System.Array.ConvertAll(args, x => x?.ToString() ?? "null"));
            Debug.Log("[Android] " + what + "(" + a + ") - no device, nothing done");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
