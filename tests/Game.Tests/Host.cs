using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What each test starts from: an engine with no objects, the shipped data folder, an empty
/// persistent folder of its own and the same random sequence. Helpers build the objects a scene
/// would hold.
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
        UnityEngine.Random.InitState(9);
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

    /// <summary>
    /// Fills the component's empty serialized object fields the way a scene would: a GameObject
    /// field gets a new inactive child, a component field a new active child holding that
    /// component, an asset field a blank placeholder, arrays and lists <paramref name="n"/> of
    /// them. Values already set are kept. Returns the component.
    /// </summary>
    public static T Wire<T>(T c, int n = 3) where T : Component
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                object value = f.GetValue(c);
                Type ft = f.FieldType;
                if (ft.IsArray && Fillable(ft.GetElementType()))
                {
                    Array a = value as Array;
                    if (a != null && a.Length > 0) continue;
                    a = Array.CreateInstance(ft.GetElementType(), n);
                    for (int i = 0; i < n; i++) a.SetValue(New(ft.GetElementType(), f.Name + i, c.transform), i);
                    f.SetValue(c, a);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]))
                {
                    IList l = value as IList;
                    if (l != null && l.Count > 0) continue;
                    l = (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < n; i++) l.Add(New(ft.GetGenericArguments()[0], f.Name + i, c.transform));
                    f.SetValue(c, l);
                }
                else if (Fillable(ft) && (value == null || (value is UnityEngine.Object o && o == null)))
                {
                    f.SetValue(c, New(ft, f.Name, c.transform));
                }
            }
        }
        return c;
    }

    static bool Fillable(Type t)
    {
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
            || t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Font);
    }

    static object New(Type t, string name, Transform parent)
    {
        if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Font))
            return Resources.Load("Wired/" + name, t);
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        if (t == typeof(GameObject))
        {
            go.SetActive(false);
            return go;
        }
        if (t == typeof(Transform)) return go.transform;
        return go.GetComponent(t) ?? go.AddComponent(t);
    }
}
