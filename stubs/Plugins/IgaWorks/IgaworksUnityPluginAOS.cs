// Stands in for the IGAWorks Unity plug-in for Android (IgaworksUnityPluginAOS): records what it is told in Calls; it holds
// no coupon, so a coupon it checks is answered failed.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static readonly List<string> Calls = new List<string>();

        public delegate void onSendCouponSucceed(string msg, int itemKey, string itemName, long quantity);
        public delegate void onSendCouponFailed(string msg);
        public delegate void onLiveOpsPopupClick();

        public static onSendCouponSucceed OnSendCouponSucceed;
        public static onSendCouponFailed OnSendCouponFailed;
        public static onLiveOpsPopupClick OnLiveOpsPopupClick;

        public enum CohortVariable { COHORT_1, COHORT_2 }

        public static void InitPlugin() { CallLog.Add(Calls, "InitPlugin"); }

        public static class Common
        {
            public static void startApplication() { CallLog.Add(Calls, "Common.startApplication"); }
            public static void startSession() { CallLog.Add(Calls, "Common.startSession"); }
            public static void endSession() { CallLog.Add(Calls, "Common.endSession"); }
            public static void setUserId(string userId) { CallLog.Add(Calls, "Common.setUserId", userId); }
            public static void setReferralUrlForFacebook(string url) { CallLog.Add(Calls, "Common.setReferralUrlForFacebook", url); }
        }

        public static class Adbrix
        {
            public enum Currency { KR_KRW }

            public static void retention(string activityName) { CallLog.Add(Calls, "Adbrix.retention", activityName); }
            public static void firstTimeExperience(string activityName) { CallLog.Add(Calls, "Adbrix.firstTimeExperience", activityName); }
            public static void buy(string productName) { CallLog.Add(Calls, "Adbrix.buy", productName); }
            public static void setCustomCohort(CohortVariable cohort, string value) { CallLog.Add(Calls, "Adbrix.setCustomCohort", cohort, value); }
            public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category)
            { CallLog.Add(Calls, "Adbrix.purchase", orderId, productId, productName, price, quantity, currency, category); }
        }

        public static class LiveOps
        {
            public static void initialize() { CallLog.Add(Calls, "LiveOps.initialize"); }
            public static void setLiveOpsPopupEventListener() { CallLog.Add(Calls, "LiveOps.setLiveOpsPopupEventListener"); }
            /// <summary>
            /// No popup is fetched or shown, and nothing here ever calls OnLiveOpsPopupClick,
            /// unlike the plug-in.
            /// </summary>
            public static void requestPopupResource() { CallLog.Add(Calls, "LiveOps.requestPopupResource"); }
            public static void enableService(bool enable) { CallLog.Add(Calls, "LiveOps.enableService", enable); }
            public static void setNotificationIconStyle(string smallIcon, string largeIcon, string color) { CallLog.Add(Calls, "LiveOps.setNotificationIconStyle", smallIcon, largeIcon, color); }
            public static void showPopUp(string spaceKey) { CallLog.Add(Calls, "LiveOps.showPopUp", spaceKey); }
            public static void destroyPopup() { CallLog.Add(Calls, "LiveOps.destroyPopup"); }
            public static void destroyAllPopups() { CallLog.Add(Calls, "LiveOps.destroyAllPopups"); }
            public static void pause() { CallLog.Add(Calls, "LiveOps.pause"); }
            public static void resume() { CallLog.Add(Calls, "LiveOps.resume"); }
            public static void setNormalClientPushEvent(long second, string contentText, int eventId, bool alwaysIsShown) { CallLog.Add(Calls, "LiveOps.setNormalClientPushEvent", second, contentText, eventId, alwaysIsShown); }
            public static void cancelClientPushEvent(int eventId) { CallLog.Add(Calls, "LiveOps.cancelClientPushEvent", eventId); }
            public static void setTargetingData(string key, string value) { CallLog.Add(Calls, "LiveOps.setTargetingData", key, value); }
            public static void setTargetingData(string key, int value) { CallLog.Add(Calls, "LiveOps.setTargetingData", key, value); }
        }

        public static class Coupon
        {
            public static void showCouponDialog(bool isMessageShow) { CallLog.Add(Calls, "Coupon.showCouponDialog", isMessageShow); }
            public static void checkCoupon(string coupon)
            {
                CallLog.Add(Calls, "Coupon.checkCoupon", coupon);
                // Every coupon fails, and the failure handler runs at once within this call,
                // unlike the plug-in, whose answer comes back later from Android;
                // OnSendCouponSucceed is never called.
                if (OnSendCouponFailed != null) OnSendCouponFailed("no such coupon");
            }
        }
    }
}
