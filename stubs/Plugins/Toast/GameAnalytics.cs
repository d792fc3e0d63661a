// Stands in for the Toast Analytics SDK (Toast.Analytics.GameAnalytics): records what it is told in Calls.
using System.Collections.Generic;

namespace Toast.Analytics
{
    public static class GameAnalytics
    {
        /// <summary>
        /// Unlike the SDK's, these calls send nothing to the analytics service, and each only adds
        /// an entry to Calls.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>Returns 0, the SDK's success code: the recording always starts.</summary>
        public static int initializeSdk(string appId, string companyId, string appVersion, bool useLoggingUserId)
        {
            CallLog.Add(Calls, "initializeSdk", appId, companyId, appVersion, useLoggingUserId);
            return 0;
        }

        public static void setUserId(string userId, bool useCampaignOrPromotion) { CallLog.Add(Calls, "setUserId", userId, useCampaignOrPromotion); }
        public static void traceActivation() { CallLog.Add(Calls, "traceActivation"); }
        public static void traceDeactivation() { CallLog.Add(Calls, "traceDeactivation"); }
        public static void traceFacebookInstall(string url) { CallLog.Add(Calls, "traceFacebookInstall", url); }
        public static void traceMoneyAcquisition(string usageCode, string type, float amount, int level) { CallLog.Add(Calls, "traceMoneyAcquisition", usageCode, type, amount, level); }
        public static void traceMoneyConsumption(string usageCode, string type, float amount, int level) { CallLog.Add(Calls, "traceMoneyConsumption", usageCode, type, amount, level); }
        public static void tracePurchase(string itemCode, float payment, float unitCost, string currency, int level) { CallLog.Add(Calls, "tracePurchase", itemCode, payment, unitCost, currency, level); }
        public static void traceEvent(string eventType, string eventCode, string param1, string param2, float value, int level) { CallLog.Add(Calls, "traceEvent", eventType, eventCode, param1, param2, value, level); }
        public static void traceLevelUp(int level) { CallLog.Add(Calls, "traceLevelUp", level); }
        public static void traceFriendCount(int friendCount) { CallLog.Add(Calls, "traceFriendCount", friendCount); }
    }
}
