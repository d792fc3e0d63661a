// Stands in for the Adjust Unity SDK (com.adjust.sdk): records the configuration it is started with and the events it is told.
using System;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Production }
    public enum AdjustLogLevel { Info }

    public class AdjustConfig
    {
        public readonly string appToken;
        public readonly AdjustEnvironment environment;
        public readonly bool allowSuppressLogLevel;
        public AdjustLogLevel? logLevel;
        public bool? sendInBackground, eventBufferingEnabled, launchDeferredDeeplink;
        public Action<string> logDelegate;

        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel)
        {
            this.appToken = appToken; this.environment = environment; this.allowSuppressLogLevel = allowSuppressLogLevel;
        }

        public void setLogLevel(AdjustLogLevel logLevel) { this.logLevel = logLevel; }
        public void setSendInBackground(bool sendInBackground) { this.sendInBackground = sendInBackground; }
        public void setEventBufferingEnabled(bool eventBufferingEnabled) { this.eventBufferingEnabled = eventBufferingEnabled; }
        public void setLaunchDeferredDeeplink(bool launchDeferredDeeplink) { this.launchDeferredDeeplink = launchDeferredDeeplink; }
        public void setLogDelegate(Action<string> logDelegate) { this.logDelegate = logDelegate; }
    }

    public class AdjustEvent
    {
        public readonly string eventToken;
        public double? revenue;
        public string currency, transactionId;

        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }
        public void setRevenue(double amount, string currency) { revenue = amount; this.currency = currency; }
        public void setTransactionId(string transactionId) { this.transactionId = transactionId; }
    }

    public class Adjust
    {
        public static AdjustConfig StartedWith { get; private set; }
        public static readonly List<AdjustEvent> TrackedEvents = new List<AdjustEvent>();

        /// <summary>
        /// Only keeps the configuration in StartedWith; the Adjust SDK would start tracking with
        /// it.
        /// </summary>
        public static void start(AdjustConfig adjustConfig) { StartedWith = adjustConfig; }
        /// <summary>
        /// Only appends the event to TrackedEvents; the SDK would send it to Adjust.
        /// </summary>
        public static void trackEvent(AdjustEvent adjustEvent) { lock (TrackedEvents) TrackedEvents.Add(adjustEvent); }
    }
}
