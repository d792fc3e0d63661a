using System;
using UnityEngine;

/// <summary>
/// Speed-hack check of EodAntiHack: every second of engine real time is compared with the wall
/// clock; three checks in a row where the engine runs over 1.5 times faster call the callback once.
/// </summary>
public sealed class EodSpeedDetectorCustom : MonoBehaviour
{
	private const float CheckInterval = 1f;
	private const double MaxRate = 1.5;
	private const int MaxStrikes = 3;

	private static EodSpeedDetectorCustom instance;
	private Action onDetected;
	private float lastEngineTime;
	private DateTime lastWallTime;
	private int strikes;

	public static void StartDetection(Action callback)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("EodSpeedDetectorCustom");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<EodSpeedDetectorCustom>();
		}
		instance.onDetected = callback;
		instance.lastEngineTime = Time.realtimeSinceStartup;
		instance.lastWallTime = DateTime.UtcNow;
		instance.strikes = 0;
	}

	private void Update()
	{
		float engineElapsed = Time.realtimeSinceStartup - lastEngineTime;
		if (onDetected == null || engineElapsed < CheckInterval)
			return;

		double wallElapsed = (DateTime.UtcNow - lastWallTime).TotalSeconds;
		lastEngineTime = Time.realtimeSinceStartup;
		lastWallTime = DateTime.UtcNow;

		strikes = (wallElapsed <= 0 || engineElapsed / wallElapsed > MaxRate) ? strikes + 1 : 0;
		if (strikes >= MaxStrikes)
		{
			Action callback = onDetected;
			onDetected = null;
			callback();
		}
	}
}
