// Stand-in for the Adjust SDK: the Adjust component and AdjustEvent. Nothing is sent anywhere:
// each tracked event is written to the log. The SDK's enums (AdjustEnvironment...) are in
// src/com/adjust/sdk, which this assembly cannot name: environment holds whichever one is set.
using System;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        public string appToken;

        public Enum environment;

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            string revenue = adjustEvent.currency == null ? "" : ", revenue " + adjustEvent.revenue + " " + adjustEvent.currency;
            Debug.Log("Adjust: event " + adjustEvent.eventToken + revenue);
        }
    }

    public class AdjustEvent
    {
        internal string eventToken;
        internal double revenue;
        internal string currency;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }
    }
}
