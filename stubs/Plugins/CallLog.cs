// Shared by the recording stand-ins below (IgaWorks, Adjust, Toast, GLink, ...): writes one call as "name(arg, arg)".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal static class CallLog
{
    internal static void Add(List<string> calls, string name, params object[] args)
    {
        lock (calls)
            calls.Add(name + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
    }
}
