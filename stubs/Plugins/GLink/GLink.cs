// Stands in for Naver's GLink community widget SDK (GLink, IGLink): records what it is told in Calls.
using System.Collections.Generic;

public interface IGLink
{
    void startWidget();
    void executeHome();
    void syncGameUserId(string gameUserId);
}

public class GLink : IGLink
{
    private static readonly GLink instance = new GLink();
    public readonly List<string> Calls = new List<string>();

    public static IGLink sharedInstance() { return instance; }

    public void startWidget() { CallLog.Add(Calls, "startWidget"); }
    public void executeHome() { CallLog.Add(Calls, "executeHome"); }
    public void syncGameUserId(string gameUserId) { CallLog.Add(Calls, "syncGameUserId", gameUserId); }
}
