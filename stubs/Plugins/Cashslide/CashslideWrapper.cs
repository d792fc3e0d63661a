// Stands in for the Cashslide ad-reward plug-in (CashslideWrapper): records what it is told in Calls.
using System.Collections.Generic;

public static class CashslideWrapper
{
    public static readonly List<string> Calls = new List<string>();

    public static void AppFirstLaunched(string appKey) { CallLog.Add(Calls, "AppFirstLaunched", appKey); }
    public static void MissionCompleted(string missionKey) { CallLog.Add(Calls, "MissionCompleted", missionKey); }
}
