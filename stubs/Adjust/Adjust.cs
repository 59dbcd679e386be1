// Stand-in for the Adjust SDK (com.adjust.sdk): Adjust.trackEvent and AdjustEvent; events are logged, nothing is sent.
using System.Globalization;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

        public string eventToken { get; private set; }
        public double? revenue { get; private set; }
        public string currency { get; private set; }
        public string transactionId { get; private set; }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }

        public void setTransactionId(string transactionId) { this.transactionId = transactionId; }
    }

    public static class Adjust
    {
        /// <summary>
        /// This stub only writes the event to the Unity log, unlike the Adjust SDK, which sends it
        /// to Adjust's servers.
        /// </summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (adjustEvent == null) return;
            Debug.Log("[Adjust] trackEvent " + adjustEvent.eventToken
                + (adjustEvent.revenue.HasValue ? " revenue=" + adjustEvent.revenue.Value.ToString(CultureInfo.InvariantCulture) + " " + adjustEvent.currency : string.Empty)
                + (adjustEvent.transactionId != null ? " transaction=" + adjustEvent.transactionId : string.Empty));
        }
    }
}
