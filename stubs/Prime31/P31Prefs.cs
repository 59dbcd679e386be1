// Stand-in for Prime31's P31Prefs (the iCloud key-value store): values kept for real in <persistentDataPath>/p31prefs.json, apart from PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
    public static class P31Prefs
    {
        /// <summary>
        /// Values stay in a local JSON file and never sync between devices, unlike P31Prefs on iOS,
        /// which keeps them in iCloud's key-value store.
        /// </summary>
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "p31prefs.json"); } }

        private static Dictionary<string, string> Load()
        {
            string path = FilePath;
            if (!File.Exists(path)) return new Dictionary<string, string>();
            try
            {
                return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
            }
            catch (JsonException)
            {
                Debug.LogWarning("[P31Prefs] unreadable " + path + "; starting empty");
                return new Dictionary<string, string>();
            }
        }

        private static void Save(Dictionary<string, string> values)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void setString(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Save(values);
        }

        /// <summary>The stored string, or null when the key is absent.</summary>
        public static string getString(string key)
        {
            string value;
            return Load().TryGetValue(key, out value) ? value : null;
        }

        public static void removeAll()
        {
            Save(new Dictionary<string, string>());
        }
    }
}
