// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics, AnalyticsResult) and UnityEngine.RemoteSettings: events are logged; remote settings hold nothing, so every key answers its default.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform
    }

    public static class Analytics
    {
        /// <summary>
        /// This stub only logs and always answers Ok, unlike Unity Analytics, which sends the event
        /// and can return other results.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            Debug.Log("[Analytics] " + customEventName);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var sb = new StringBuilder("[Analytics] ").Append(customEventName);
            if (eventData != null)
            {
                foreach (var kv in eventData)
                    sb.Append(' ').Append(kv.Key).Append('=').Append(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            }
            Debug.Log(sb.ToString());
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Debug.Log("[Analytics] Transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine
{
    /// <summary>No remote configuration is fetched: each key answers the default.</summary>
    public static class RemoteSettings
    {
        /// <summary>
        /// This stub always returns the default, unlike Unity, which returns a fetched value when
        /// the key exists.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return defaultValue; }

        public static bool GetBool(string key, bool defaultValue = false) { return defaultValue; }
    }
}
