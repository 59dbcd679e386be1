// Stand-in for UnityEngine (engine core): Object.Instantiate's copy of an object tree (components' serialized fields copied, references inside the tree remapped).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original.m_destroyed) throw new MissingReferenceException("The object of type '" + original.GetType().Name + "' has been destroyed but you are still trying to access it.");

            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcRoot.transform, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var kv in map.ToArray())
                if (kv.Key is Component sc && !(kv.Key is Transform)) CopyFields(sc, (Component)kv.Value, map);

            Transform src = srcRoot.transform, dst = root.transform;
            if (parent != null && !parent.m_destroyed)
            {
                dst.m_parent = parent;
                parent.m_children.Add(dst);
                if (position.HasValue) { dst.position = position.Value; dst.rotation = rotation ?? Quaternion.identity; }
                else if (worldSpace) { dst.position = src.position; dst.rotation = src.rotation; }
            }
            else
            {
                if (position.HasValue) { dst.m_localPosition = position.Value; dst.m_localRotation = rotation ?? Quaternion.identity; }
                else { dst.m_localPosition = src.position; dst.m_localRotation = src.rotation; }
            }

            if (root.activeInHierarchy) Lifecycle.HierarchyActivationChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(Transform src, Dictionary<object, object> map)
        {
            GameObject sg = src.m_gameObject;
            var g = new GameObject(sg.name, true) { tag = sg.tag, layer = sg.layer };
            g.m_activeSelf = sg.m_activeSelf;
            map[sg] = g;
            Transform t = src is RectTransform ? new RectTransform() : new Transform();
            CopyAllFields(src, t, typeof(Transform), map, true);
            t.m_localPosition = src.m_localPosition; t.m_localRotation = src.m_localRotation; t.m_localScale = src.m_localScale;
            t.m_gameObject = g;
            g.m_transform = t;
            g.m_components.Add(t);
            map[src] = t;
            foreach (var c in sg.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = g;
                g.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.m_children.ToArray())
            {
                if (child.m_destroyed) continue;
                GameObject cg = CopyTree(child, map);
                cg.m_transform.m_parent = t;
                t.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            CopyAllFields(src, dst, src.GetType(), map, false);
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    if (t == typeof(Transform)) break; // Transform's own state is copied by hand
                    foreach (var f in t.GetFields(Flags))
                    {
                        if (f.IsLiteral || f.IsStatic) continue;
                        if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                        bool engine = t.Assembly == s_engine;
                        if (!engine && !IsSerializedField(f)) continue;
                        list.Add(f);
                    }
                }
                fs = list.ToArray();
                s_fields[type] = fs;
                return fs;
            }
        }

        static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsInitOnly) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            if (t.Assembly == s_engine) return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
            if (t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }
        static bool IsSerializableElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);

        static void CopyAllFields(object src, object dst, Type type, Dictionary<object, object> map, bool transformOnly)
        {
            if (transformOnly)
            {
                // RectTransform's own stored values (anchors, pivot, size)
                if (src is RectTransform)
                    foreach (var f in typeof(RectTransform).GetFields(Flags))
                        if (!f.IsStatic) f.SetValue(dst, f.GetValue(src));
                return;
            }
            foreach (var f in FieldsOf(type))
            {
                object v = f.GetValue(src);
                if (TryCopyValue(v, f.FieldType, map, out object copy, f.DeclaringType.Assembly == s_engine))
                    f.SetValue(dst, copy);
            }
        }

        /// <summary>Copy of a field value: scene objects inside the copied tree are remapped, lists/arrays/[Serializable] classes deep-copied.
        /// Returns false when the value is not serialized (the copy keeps its constructor's value).</summary>
        static bool TryCopyValue(object v, Type declared, Dictionary<object, object> map, out object copy, bool engineField)
        {
            copy = null;
            // An unassigned field stays null in this copy, whatever its type; Unity's serializer
            // gives a null field of a plain serializable class a fresh, default instance when it
            // clones.
            if (v == null) return true;
            Type t = v.GetType();
            if (v is Object o) { copy = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) { copy = v; return true; }
            if (t.IsValueType) { copy = v; return true; }
            if (v is Delegate) { if (engineField) { copy = v; return true; } return false; }
            if (map.TryGetValue(v, out var done)) { copy = done; return true; }
            if (v is Array arr)
            {
                if (arr.Rank != 1) return false;
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++)
                    if (TryCopyValue(arr.GetValue(i), t.GetElementType(), map, out var e, engineField)) na.SetValue(e, i);
                copy = na; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                Type et = t.GetGenericArguments()[0];
                foreach (var item in (IList)v)
                    nl.Add(TryCopyValue(item, et, map, out var e, engineField) ? e : (et.IsValueType ? Activator.CreateInstance(et) : null));
                copy = nl; return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is ICollection) && !t.IsArray)
            {
                object n;
                try { n = Activator.CreateInstance(t, true); } catch { n = RuntimeHelpers.GetUninitializedObject(t); }
                // The map makes a plain serializable object that several fields share, or that
                // refers back to itself, come out as one shared copy here. Unity copies such
                // objects by value, so each field gets its own copy, unless the field is marked
                // SerializeReference.
                map[v] = n;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(Flags))
                    {
                        if (f.IsStatic || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                        bool engine = bt.Assembly == s_engine;
                        if (!engine && !IsSerializedField(f)) continue;
                        if (TryCopyValue(f.GetValue(v), f.FieldType, map, out var fc, engine)) f.SetValue(n, fc);
                    }
                copy = n; return true;
            }
            return false;
        }
    }
}
