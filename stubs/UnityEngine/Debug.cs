// Stand-in for the Unity engine (UnityEngine.Debug): writes to the console.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }
}
