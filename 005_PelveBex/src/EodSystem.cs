using UnityEngine;

/// <summary>
/// Client-wide log calls and the result code the test events compare replies with.
/// </summary>
public static class EodSystem
{
	public static class AlertInfo
	{
		public enum DefineResultCode
		{
			RESULT_SUCCESS = 0,
		}
	}

	public static void EventLog(string text)
	{
		Debug.Log(text);
	}

	public static void Warning(string text)
	{
		Debug.LogWarning(text);
	}

	public static void Error(string text)
	{
		Debug.LogError(text);
	}
}
