// Stand-in for UnityEngine (engine core): JsonUtility over public and [SerializeField] fields (Unity's serialization rules, own writer/reader).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = NewInstance(type);
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
                obj = ReadInto(doc.RootElement, obj, type);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (objectToOverwrite.GetType().IsValueType) throw new ArgumentException("FromJsonOverwrite needs a class instance");
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true });
            ReadInto(doc.RootElement, objectToOverwrite, objectToOverwrite.GetType());
        }

        // ---- rules ----
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    yield return f;
                }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object) || t == typeof(decimal)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && !IsCollection(t.GetElementType()) && IsSerializable(t.GetElementType());
            if (IsList(t)) return !IsCollection(t.GetGenericArguments()[0]) && IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            // A generic [Serializable] class used as a field type is skipped here, so such a field
            // is neither written nor read; Unity's serializer handles fields of such types.
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsCollection(Type t) => t.IsArray || IsList(t);

        static object NewInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---- writing ----
        const int MaxDepth = 10;

        static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in SerializedFields(type))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float)) { WriteFloat(w, (float)v); return; }
            if (t == typeof(double)) { double d = (double)v; if (double.IsFinite(d)) w.WriteNumberValue(d); else w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture)); return; }
            if (t == typeof(char)) { w.WriteNumberValue((int)(char)v); return; }
            if (t.IsPrimitive)
            {
                if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
                else w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                return;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (t.IsArray || IsList(t))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (var e in (IEnumerable)v) WriteValue(w, e, et, depth);
                w.WriteEndArray();
                return;
            }
            if (v == null) v = NewInstance(t); // Unity writes a null nested object as a default one
            WriteObject(w, v, t, depth);
        }

        static void WriteFloat(Utf8JsonWriter w, float f)
        {
            if (float.IsFinite(f)) w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
            else w.WriteStringValue(f.ToString(CultureInfo.InvariantCulture));
        }

        // ---- reading ----
        static object ReadInto(JsonElement e, object obj, Type type)
        {
            if (e.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: the document root must be an object.");
            foreach (var f in SerializedFields(type))
            {
                if (!e.TryGetProperty(f.Name, out var pe)) continue;
                if (TryRead(pe, f.FieldType, f.GetValue(obj), out object value)) f.SetValue(obj, value);
            }
            return obj;
        }

        static bool TryRead(JsonElement e, Type t, object current, out object value)
        {
            value = null;
            try
            {
                if (t == typeof(string))
                {
                    if (e.ValueKind == JsonValueKind.String) { value = e.GetString(); return true; }
                    if (e.ValueKind == JsonValueKind.Null) { value = null; return true; }
                    value = e.GetRawText(); return true;
                }
                if (t == typeof(bool))
                {
                    if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False) { value = e.GetBoolean(); return true; }
                    if (e.ValueKind == JsonValueKind.Number) { value = e.GetDouble() != 0; return true; }
                    return false;
                }
                if (t.IsEnum) { if (e.ValueKind != JsonValueKind.Number) return false; value = Enum.ToObject(t, e.GetInt64()); return true; }
                if (t.IsPrimitive)
                {
                    double d;
                    if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
                    else if (e.ValueKind == JsonValueKind.String && double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { }
                    else return false;
                    if (t == typeof(float)) value = (float)d;
                    else if (t == typeof(double)) value = d;
                    else if (t == typeof(char)) value = (char)(int)d;
                    else if (t == typeof(long) && e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long l)) value = l;
                    else if (t == typeof(ulong) && e.ValueKind == JsonValueKind.Number && e.TryGetUInt64(out ulong ul)) value = ul;
                    else value = Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(t)) return false; // instance IDs don't name live objects here
                if (t.IsArray || IsList(t))
                {
                    if (e.ValueKind != JsonValueKind.Array) return false;
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (var item in e.EnumerateArray())
                        items.Add(TryRead(item, et, null, out var iv) ? iv : (et.IsValueType ? Activator.CreateInstance(et) : null));
                    if (t.IsArray)
                    {
                        var arr = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        value = arr;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(t);
                        foreach (var i in items) list.Add(i);
                        value = list;
                    }
                    return true;
                }
                if (e.ValueKind != JsonValueKind.Object) return false;
                object target = current ?? NewInstance(t);
                value = ReadInto(e, target, t);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException)
            {
                return false;
            }
        }
    }
}
