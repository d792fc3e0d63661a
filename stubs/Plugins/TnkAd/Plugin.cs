// Stands in for the Tnk ad tracking plug-in (TnkAd.Plugin): records what it is told in Calls.
using System.Collections.Generic;

namespace TnkAd
{
    public class Plugin
    {
        public static readonly Plugin Instance = new Plugin();
        public readonly List<string> Calls = new List<string>();

        public void applicationStarted() { CallLog.Add(Calls, "applicationStarted"); }
        public void actionCompleted(string actionName) { CallLog.Add(Calls, "actionCompleted", actionName); }
    }
}
