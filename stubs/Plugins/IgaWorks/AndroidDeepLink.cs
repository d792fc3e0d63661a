// Stands in for the deep-link plug-in (AndroidDeepLink) beside IGAWorks live-ops: holds the last deep link, "null" when there is none, as the Android side reports it.
public static class AndroidDeepLink
{
    private static string url = "null";

    public static string GetURL() { return url; }
    public static void ResetURL() { url = "null"; }
}
