namespace PelveBex.Debugging
{
	/// <summary>
	/// Trace output of the client, written to the engine log.
	/// </summary>
	public static class Trace
	{
		public static void WriteLine(object message) { UnityEngine.Debug.Log(message); }
		public static void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
		public static void LogError(object message) { UnityEngine.Debug.LogError(message); }
	}
}
