using System.Runtime.CompilerServices;

/// <summary>
/// Logs a request that could not be filled from the stored arguments.
/// </summary>
public static class Argument
{
	public static void LogError([CallerMemberName] string caller = "")
	{
		UnityEngine.Debug.LogError("Invalid argument in " + caller);
	}
}
