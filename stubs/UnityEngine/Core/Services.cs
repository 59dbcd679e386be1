// Stand-in for UnityEngine (engine core): Application, SystemInfo, Screen, Input (plain desktop values; OpenURL/Quit logged).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_dataPath;
        internal static string s_persistentDataPath;
        static string s_createdPersistent;

        /// <summary>The copied data/ folder next to the binaries (EngineHost.SetDataPath overrides).</summary>
        public static string dataPath => s_dataPath ??= Path.Combine(AppContext.BaseDirectory, "data");
        /// <summary>$GAME_PERSISTENT_DATA_PATH, else &lt;LocalApplicationData&gt;/RestaurantGame (EngineHost.SetPersistentDataPath overrides). Created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
                    s_persistentDataPath = !string.IsNullOrEmpty(env) ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RestaurantGame");
                }
                if (s_createdPersistent != s_persistentDataPath)
                {
                    try { Directory.CreateDirectory(s_persistentDataPath); s_createdPersistent = s_persistentDataPath; } catch (Exception) { }
                }
                return s_persistentDataPath;
            }
        }
        /// <summary>
        /// Always LinuxPlayer whatever the host OS, while Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string version => "1.0";
        public static string productName => "RestaurantGame";
        public static string identifier => "com.example.restaurantgame";
        public static ApplicationSandboxType sandboxType => ApplicationSandboxType.NotSandboxed;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; } = true;
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
        /// <summary>Logged; EngineHost.QuitRequested becomes true (the host decides to stop; EngineHost.Quit() sends OnApplicationQuit).</summary>
        public static void Quit() { Debug.Log("[Application] Quit"); EngineHost.QuitRequested = true; }
        /// <summary>
        /// The exit code is dropped, while Unity uses it as the process exit code on desktop.
        /// </summary>
        public static void Quit(int exitCode) => Quit();
    }

    public static class SystemInfo
    {
        internal static string s_deviceId;
        /// <summary>Made once (a random GUID) and kept in &lt;persistentDataPath&gt;/device_id.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_deviceId != null) return s_deviceId;
                string file = Path.Combine(Application.persistentDataPath, "device_id");
                try
                {
                    if (File.Exists(file))
                    {
                        string id = File.ReadAllText(file).Trim();
                        if (id.Length > 0) return s_deviceId = id;
                    }
                }
                catch (Exception e) { Debug.LogWarning("device id unreadable: " + e.Message); }
                // Unity derives this id from the hardware on desktop, so deleting the file there
                // keeps the id, but here it gives a new random one.
                s_deviceId = Guid.NewGuid().ToString("N");
                try { File.WriteAllText(file, s_deviceId); } catch (Exception e) { Debug.LogWarning("device id not kept: " + e.Message); }
                return s_deviceId;
            }
        }
        internal static string s_operatingSystem;
        public static string operatingSystem => s_operatingSystem ?? RuntimeInformation.OSDescription;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public const string unsupportedIdentifier = "n/a";
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed, while Unity reports the current screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        /// <summary>0: no physical display to measure (as Unity answers when the density is unknown).</summary>
        public static float dpi => 0f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// These always return false, while Unity reads real input and throws ArgumentException for
        /// a button name not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetMouseButton(int button) => false;
    }
}
