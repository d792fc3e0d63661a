// Stands in for UnityEngine.StackTraceUtility: the managed stack of the caller as text.
namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return new System.Diagnostics.StackTrace(1, true).ToString();
        }
    }
}
