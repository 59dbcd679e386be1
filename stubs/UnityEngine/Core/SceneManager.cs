// Stand-in for UnityEngine.SceneManagement: SceneManager (scene loads destroy what DontDestroyOnLoad doesn't keep; scenes load empty), Scene, LoadSceneMode.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly int m_index;
        readonly string m_name;
        readonly bool m_valid;
        internal Scene(int index, string name) { m_index = index; m_name = name; m_valid = true; }
        public int buildIndex => m_valid ? m_index : -1;
        public string name => m_name;
    }

    public static class SceneManager
    {
        internal static string[] s_names = new string[0];
        static int s_activeIndex;
        static string s_activeName; // null: named from the build list (EngineHost.SetSceneNames) or the index
        static readonly List<(int index, string name, AsyncOperation op, int frame)> s_pending = new List<(int, string, AsyncOperation, int)>();

        /// <summary>Raised after a scene load (Unity's delegate type is UnityAction&lt;Scene, LoadSceneMode&gt;; this stand-in uses Action).</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        static string NameOf(int index) => index >= 0 && index < s_names.Length && !string.IsNullOrEmpty(s_names[index]) ? s_names[index] : index.ToString();
        static int IndexOf(string name) { int i = Array.IndexOf(s_names, name); return i; }

        public static Scene GetActiveScene() => new Scene(s_activeIndex, s_activeName ?? NameOf(s_activeIndex));

        public static void LoadScene(int sceneBuildIndex) => Queue(sceneBuildIndex, null, null);
        public static void LoadScene(string sceneName) => Queue(IndexOf(sceneName), sceneName, null);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { var op = new SceneLoadOperation(); Queue(sceneBuildIndex, null, op); return op; }

        sealed class SceneLoadOperation : AsyncOperation
        {
            internal void Progress(float p) => SetProgress(p);
            internal void Done() => Complete();
        }

        static void Queue(int index, string name, AsyncOperation op)
        {
            Debug.Log("[Scene] load " + (name ?? index.ToString()) + (op != null ? " (async)" : ""));
            s_pending.Add((index, name, op, Time.frameCount));
        }

        /// <summary>End of frame: a plain load happens at the end of the frame it was asked in; an async one reaches 0.9 on
        /// the next frame and activates on the frame after that once allowSceneActivation is true.</summary>
        internal static void ProcessPending()
        {
            for (int i = 0; i < s_pending.Count; i++)
            {
                var p = s_pending[i];
                if (p.op is SceneLoadOperation sop)
                {
                    if (Time.frameCount <= p.frame) continue;
                    if (sop.progress < 0.9f) { sop.Progress(0.9f); continue; }
                    if (!sop.allowSceneActivation) continue;
                }
                s_pending.RemoveAt(i);
                DoLoad(p.index, p.name);
                (p.op as SceneLoadOperation)?.Done();
                return; // one load per frame
            }
        }

        static void DoLoad(int index, string name)
        {
            Lifecycle.DestroyAll(true);
            s_activeIndex = index;
            s_activeName = name;
            Time.LevelLoaded();
            Lifecycle.Broadcast("OnLevelWasLoaded", index);
            try { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void ResetScenes()
        {
            s_pending.Clear();
            s_activeIndex = 0;
            s_activeName = null;
        }
    }
}
