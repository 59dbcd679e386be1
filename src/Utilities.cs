using System;
using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>Dictionary helpers for plist and Facebook results.</summary>
public static class Utilities
{
    /// <summary>
    /// The value under key converted to T (plist numbers come as long, int or text). False, with
    /// default(T), when the key is missing or the value does not convert.
    /// </summary>
    public static bool TryGetValue<T>(Dictionary<string, object> dict, string key, out T value)
    {
        value = default(T);
        object raw;
        if (dict == null || key == null || !dict.TryGetValue(key, out raw) || raw == null)
        {
            return false;
        }
        if (raw is T)
        {
            value = (T)raw;
            return true;
        }
        try
        {
            value = (T)Convert.ChangeType(raw, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>The dictionary as JSON text.</summary>
    public static string ToJson(IDictionary<string, object> dict)
    {
        return Json.Serialize(dict);
    }
}
