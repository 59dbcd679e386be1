// Stand-in for UnityEngine (Resources): Resources.Load from the copied data/Resources folder; absent art and prefabs become blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        // One object per (type, path), as Unity hands back the same asset for the same path.
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static bool s_hooked;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            Type type = systemTypeInstance ?? typeof(Object);
            HookReset();
            string key = type.FullName + "|" + path;
            if (s_cache.TryGetValue(key, out Object cached) && cached != null) return cached;

            Object asset = FromFile(path, type) ?? Placeholder(path, type);
            if (asset != null) s_cache[key] = asset;
            else s_cache.Remove(key);
            return asset;
        }

        static void HookReset()
        {
            if (s_hooked) return;
            s_hooked = true;
            EngineHost.Resetting += () => s_cache.Clear();
        }

        // The file under <dataPath>/Resources/ whose path without extension is the asked path (case-insensitive, as Unity).
        internal static string FindFile(string path)
        {
            string root = Path.Combine(Application.dataPath, "Resources");
            string rel = path.Replace('\\', '/').Trim('/');
            int slash = rel.LastIndexOf('/');
            string dir = slash < 0 ? root : Path.Combine(root, rel.Substring(0, slash));
            string leaf = slash < 0 ? rel : rel.Substring(slash + 1);
            if (!Directory.Exists(dir)) return null;
            string found = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                string name = Path.GetFileNameWithoutExtension(f);
                if (name == leaf) return f;
                if (found == null && string.Equals(name, leaf, StringComparison.OrdinalIgnoreCase)) found = f;
            }
            return found;
        }

        static Object FromFile(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg";
            bool audio = ext == ".wav" || ext == ".ogg" || ext == ".mp3";

            if (image && (type == typeof(Object) || type.IsAssignableFrom(typeof(Texture2D))))
                return LoadTexture(file, name);
            if (image && type.IsAssignableFrom(typeof(Sprite)))
            {
                Texture2D tex = LoadTexture(file, name);
                Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                s.name = name;
                return s;
            }
            if (audio && type.IsAssignableFrom(typeof(AudioClip)))
            {
                AudioClip clip = AudioClip.FromFileBytes(File.ReadAllBytes(file));
                clip.name = name;
                return clip;
            }
            if (!image && !audio && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            return null;
        }

        static Texture2D LoadTexture(string file, string name)
        {
            var tex = new Texture2D(2, 2);
            tex.LoadImage(File.ReadAllBytes(file));
            tex.name = name;
            return tex;
        }

        // Absent art or prefab: a blank object of the asked type named after the asset (last path segment). Text is not invented.
        internal static Object Placeholder(string path, Type type)
        {
            string name = path.Replace('\\', '/').TrimEnd('/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(GameObject))
                return PrefabStore.Make(name);
            if (typeof(TextAsset).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)
                || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var o = (Object)Activator.CreateInstance(type, nonPublic: true);
            o.name = name;
            return o;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Blank prefabs for absent ones: a GameObject kept out of the scene (not in the object registry, so
    /// Find, FindObjectsOfType and scene loads never see it). It stays active like a saved prefab, so Instantiate
    /// makes active copies.</summary>
    internal static class PrefabStore
    {
        internal static GameObject Make(string name)
        {
            var go = new GameObject(name);
            Registry.Remove(go);
            return go;
        }
    }
}
