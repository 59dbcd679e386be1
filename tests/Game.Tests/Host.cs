using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What each test starts from: an engine with no objects, the shipped data folder and an empty
/// persistent folder of its own. Helpers build the objects a scene would hold.
/// </summary>
public static class Host
{
    public static void Fresh()
    {
        EngineHost.Reset();
        EngineHost.SetDataPath(Path.Combine(AppContext.BaseDirectory, "data"));
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        EngineHost.SetPersistentDataPath(dir);
        Time.timeScale = 1f;
    }

    /// <summary>A component on a new object, left inactive until the test turns it on.</summary>
    public static T Make<T>(string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>A new active object with the component, for fields that a script only reads.</summary>
    public static T Part<T>(string name = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>Sets a serialized field that the scene would have filled in.</summary>
    public static void Set(object target, string field, object value)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.NotNull(f);
        f.SetValue(target, value);
    }

    public static object Get(object target, string field)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.NotNull(f);
        return f.GetValue(target);
    }
}
