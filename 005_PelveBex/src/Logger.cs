using System.Text;
using UnityEngine;

/// <summary>
/// Log output of the windows' network summaries.
/// </summary>
public static class Logger
{
	public static void LogCommon(StringBuilder str)
	{
		Debug.Log(str.ToString());
	}
}
