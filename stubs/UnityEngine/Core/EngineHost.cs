// Stand-in for UnityEngine (engine core): EngineHost, the host-only entry point that advances frames (Unity's player loop), and Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Drives the stand-in engine: the host (player, tests) calls Step/RunFrames/RunSeconds/RunUntil.</summary>
    public static class EngineHost
    {
        static float s_frameStep = 1f / 30f;
        static bool s_inStep;
        static bool s_quitSent;

        /// <summary>Simulated length of one frame in unscaled seconds (default 1/30 s).</summary>
        public static float FrameStep { get => s_frameStep; set => s_frameStep = value > 0f ? value : throw new ArgumentOutOfRangeException(nameof(value)); }
        /// <summary>Frames run so far (= Time.frameCount).</summary>
        public static int FrameCount => Time.frameCount;

        /// <summary>Raised once per frame after Update and the coroutine pass, before LateUpdate (tweens hook in here).</summary>
        public static event Action FrameUpdate;
        /// <summary>Raised by Reset after every object is destroyed, for plug-ins to drop their state.</summary>
        public static event Action Resetting;

        /// <summary>True once the game called Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>One frame: time advances; pending Start; Update; invokes; coroutines; FrameUpdate; LateUpdate;
        /// end-of-frame coroutines; destroys; scene loads; PlayerPrefs written if changed.</summary>
        public static void Step()
        {
            if (s_inStep) throw new InvalidOperationException("EngineHost.Step called from inside a frame");
            s_inStep = true;
            try
            {
                Time.Advance(s_frameStep);
                Lifecycle.RunStarts();
                Lifecycle.RunMessage("Update");
                InvokeScheduler.Tick();
                CoroutineRunner.Tick(false);
                try { FrameUpdate?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
                Lifecycle.RunMessage("LateUpdate");
                CoroutineRunner.Tick(true);
                Lifecycle.ProcessDestroys();
                UnityEngine.SceneManagement.SceneManager.ProcessPending();
                PlayerPrefs.FlushIfDirty();
            }
            finally { s_inStep = false; }
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

        /// <summary>Runs as many frames as cover <paramref name="simulatedSeconds"/> of unscaled time.</summary>
        public static void RunSeconds(float simulatedSeconds)
        {
            int n = (int)Math.Ceiling(simulatedSeconds / s_frameStep - 1e-4);
            RunFrames(Math.Max(0, n));
        }

        /// <summary>Runs frames until <paramref name="done"/> is true (checked before each frame) or maxSeconds of unscaled time passed.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            int max = (int)Math.Ceiling(maxSeconds / s_frameStep - 1e-4);
            for (int i = 0; i < max; i++)
            {
                if (done()) return true;
                Step();
            }
            return done();
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too), drops invokes/coroutines, resets Time and the scene; raises Resetting. PlayerPrefs are kept.</summary>
        public static void Reset()
        {
            if (s_inStep) throw new InvalidOperationException("EngineHost.Reset called from inside a frame");
            PlayerPrefs.FlushIfDirty();
            // OnDestroy handlers may make new objects: repeat until nothing is left
            for (int i = 0; i < 10 && Registry.AllGameObjects().Length > 0; i++) Lifecycle.DestroyAll(false);
            CoroutineRunner.Clear();
            InvokeScheduler.Clear();
            Time.ResetClock();
            UnityEngine.SceneManagement.SceneManager.ResetScenes();
            QuitRequested = false;
            s_quitSent = false;
            try { Resetting?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
        }

        public static void SetDataPath(string path) => Application.s_dataPath = path;
        public static void SetPersistentDataPath(string path)
        {
            PlayerPrefs.FlushIfDirty();
            Application.s_persistentDataPath = path;
            PlayerPrefs.Unload();
            SystemInfo.s_deviceId = null;
        }

        /// <summary>The device's OS string that SystemInfo.operatingSystem answers (null: this machine's).</summary>
        public static void SetOperatingSystem(string os) => SystemInfo.s_operatingSystem = os;

        /// <summary>Optional: names of the scenes by build index, so GetActiveScene().name answers for index loads.</summary>
        public static void SetSceneNames(params string[] namesByBuildIndex) => UnityEngine.SceneManagement.SceneManager.s_names = namesByBuildIndex ?? new string[0];

        /// <summary>Application quitting: OnApplicationQuit on every script (once), PlayerPrefs written.</summary>
        public static void Quit()
        {
            if (!s_quitSent)
            {
                s_quitSent = true;
                Lifecycle.Broadcast("OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }
        /// <summary>Application paused/resumed: OnApplicationPause(bool) on every script.</summary>
        public static void Pause(bool paused) => Lifecycle.Broadcast("OnApplicationPause", paused);
        /// <summary>Application focus changed: OnApplicationFocus(bool) on every script.</summary>
        public static void Focus(bool focused) => Lifecycle.Broadcast("OnApplicationFocus", focused);
    }

    public static class Time
    {
        static float s_timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - s_levelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get => s_timeScale;
            set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); s_timeScale = value; }
        }
        static float s_levelLoadTime;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * s_timeScale;
            time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
        }
        internal static void LevelLoaded() { s_levelLoadTime = time; }
        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = smoothDeltaTime = 0f;
            frameCount = 0; s_timeScale = 1f; s_levelLoadTime = 0f;
        }
    }
}
