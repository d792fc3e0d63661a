using UnityEngine;

/// <summary>
/// Debug output of the quest manager: messages go to the engine log, with the context appended.
/// </summary>
public static class EodEnvironment
{
	public static void DebugError(string message, object context = null)
	{
		UnityEngine.Debug.LogError(context == null ? message : message + " " + context);
	}

	public static void DebugWarning(string message)
	{
		UnityEngine.Debug.LogWarning(message);
	}
}
