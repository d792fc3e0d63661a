// Stands in for Google Analytics for Unity (GoogleAnalyticsV4): a component that records the hits it is told in Calls.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;
    public static string androidTrackingCode;
    public static readonly List<string> Calls = new List<string>();

    void Awake() { instance = this; }

    /// <summary>
    /// Nothing is sent to Google Analytics here; this and the Log methods only pass their name and
    /// arguments to CallLog.Add.
    /// </summary>
    public void StartSession() { CallLog.Add(Calls, "StartSession", androidTrackingCode); }
    public void StopSession() { CallLog.Add(Calls, "StopSession", androidTrackingCode); }
    public void LogScreen(string title) { CallLog.Add(Calls, "LogScreen", title); }
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { CallLog.Add(Calls, "LogEvent", eventCategory, eventAction, eventLabel, value); }
    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    { CallLog.Add(Calls, "LogTransaction", transID, affiliation, revenue, tax, shipping, currencyCode); }
    public void LogItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode)
    { CallLog.Add(Calls, "LogItem", transID, name, sku, category, price, quantity, currencyCode); }
}
