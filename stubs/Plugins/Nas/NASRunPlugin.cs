// Stands in for the NAS ad tracking plug-in (Nas.NASRunPlugin): records what it is told in Calls.
using System.Collections.Generic;

namespace Nas
{
    public class NASRunPlugin
    {
        public static readonly NASRunPlugin Instance = new NASRunPlugin();
        public readonly List<string> Calls = new List<string>();

        public void run(string key) { CallLog.Add(Calls, "run", key); }
    }
}
