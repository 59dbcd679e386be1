// Stand-in for UnityEngine (engine core): PlayerPrefs kept in <persistentDataPath>/playerprefs.json (int, float and string kept apart, as Unity does).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// No code here throws this exception, while Unity throws it when setting a value would go past
    /// the storage space allowed for preferences.
    /// </summary>
    public sealed class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

    public static class PlayerPrefs
    {
        static readonly object s_lock = new object();
        static Dictionary<string, int> s_ints;
        static Dictionary<string, float> s_floats;
        static Dictionary<string, string> s_strings;
        static bool s_dirty;
        static string s_loadedFrom;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (_, __) => { try { FlushIfDirty(); } catch (Exception) { } };
        }

        /// <summary>
        /// Unity keeps preferences in a store for each platform, such as the registry on Windows or
        /// a plist file on macOS, not in a file under persistentDataPath, so values saved by a
        /// Unity build are not seen here.
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static void EnsureLoaded()
        {
            if (s_ints != null) return;
            s_ints = new Dictionary<string, int>();
            s_floats = new Dictionary<string, float>();
            s_strings = new Dictionary<string, string>();
            string path = FilePath;
            s_loadedFrom = path;
            if (!File.Exists(path)) return;
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(path));
                if (doc.RootElement.TryGetProperty("ints", out var ints))
                    foreach (var p in ints.EnumerateObject()) s_ints[p.Name] = p.Value.GetInt32();
                if (doc.RootElement.TryGetProperty("floats", out var floats))
                    foreach (var p in floats.EnumerateObject()) s_floats[p.Name] = p.Value.GetSingle();
                if (doc.RootElement.TryGetProperty("strings", out var strings))
                    foreach (var p in strings.EnumerateObject()) s_strings[p.Name] = p.Value.GetString() ?? "";
            }
            catch (Exception e) { Debug.LogError("PlayerPrefs: could not read " + path + ": " + e.Message); }
        }

        /// <summary>Forgets the loaded values (the persistent folder changed); they are read again on next use.</summary>
        internal static void Unload()
        {
            lock (s_lock) { s_ints = null; s_floats = null; s_strings = null; s_dirty = false; }
        }

        internal static void FlushIfDirty()
        {
            lock (s_lock) { if (s_dirty) Write(); }
        }

        static void Write()
        {
            if (s_ints == null) return;
            string path = s_loadedFrom ?? FilePath;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var buffer = new MemoryStream();
                using (var w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    w.WriteStartObject();
                    w.WriteStartObject("ints"); foreach (var kv in s_ints) w.WriteNumber(kv.Key, kv.Value); w.WriteEndObject();
                    w.WriteStartObject("floats"); foreach (var kv in s_floats) w.WriteNumber(kv.Key, kv.Value); w.WriteEndObject();
                    w.WriteStartObject("strings"); foreach (var kv in s_strings) w.WriteString(kv.Key, kv.Value); w.WriteEndObject();
                    w.WriteEndObject();
                }
                string tmp = path + ".tmp";
                File.WriteAllBytes(tmp, buffer.ToArray());
                File.Move(tmp, path, true);
                s_dirty = false;
            }
            catch (Exception e) { Debug.LogError("PlayerPrefs: could not write " + path + ": " + e.Message); }
        }

        static void Set<T>(Dictionary<string, T> target, string key, T value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            s_ints.Remove(key); s_floats.Remove(key); s_strings.Remove(key);
            target[key] = value;
            s_dirty = true;
        }

        public static void SetInt(string key, int value) { lock (s_lock) { EnsureLoaded(); Set(s_ints, key, value); } }
        public static void SetFloat(string key, float value) { lock (s_lock) { EnsureLoaded(); Set(s_floats, key, value); } }
        public static void SetString(string key, string value) { lock (s_lock) { EnsureLoaded(); Set(s_strings, key, value ?? ""); } }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { lock (s_lock) { EnsureLoaded(); return key != null && s_ints.TryGetValue(key, out int v) ? v : defaultValue; } }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { lock (s_lock) { EnsureLoaded(); return key != null && s_floats.TryGetValue(key, out float v) ? v : defaultValue; } }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (s_lock) { EnsureLoaded(); return key != null && s_strings.TryGetValue(key, out string v) ? v : defaultValue; } }

        public static bool HasKey(string key)
        {
            lock (s_lock) { EnsureLoaded(); return key != null && (s_ints.ContainsKey(key) || s_floats.ContainsKey(key) || s_strings.ContainsKey(key)); }
        }
        public static void DeleteKey(string key)
        {
            lock (s_lock)
            {
                EnsureLoaded();
                if (key == null) return;
                if (s_ints.Remove(key) | s_floats.Remove(key) | s_strings.Remove(key)) s_dirty = true;
            }
        }
        public static void DeleteAll()
        {
            lock (s_lock) { EnsureLoaded(); s_ints.Clear(); s_floats.Clear(); s_strings.Clear(); s_dirty = true; }
        }
        public static void Save() { lock (s_lock) { EnsureLoaded(); Write(); } }
    }
}
