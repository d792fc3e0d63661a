/*
 * Connects anti-cheat detectors to callbacks that all lead to one quit path. The injection and
 * obscured-value detectors start in Start, while the speed detector starts only when StartDetect
 * is called. Each callback maps its detection type to a label starting with a newline and passes
 * it, with any argument, to the game manager's HackingQuitApplication. TimeHack has a handler, but
 * no detector for it is started here.
 */
using UnityEngine;

using CodeStage.AntiCheat.Detectors;

public class EodAntiHack : MonoBehaviour 
{
    public enum DetectionType { Ram, Speed, Injection, TimeHack }

    public static class GameObjectName
    {
        public const string Owner = "AntiHack";
    }

    private void Start()
    {
        InjectionDetector.StartDetection(DetectedInjection);
        ObscuredCheatingDetector.StartDetection(DetectedRam);
    }

    public void StartDetect()
    {
        EodSpeedDetectorCustom.StartDetection(DetectedSpeedHack);
    }

    public void DetectedInjection(string argument)
    {
        // The detector's argument goes on its own line after the label.
        DetectedHack(DetectionType.Injection, "\n" + argument);
    }

    public void DetectedRam()
    {
        DetectedHack(DetectionType.Ram, string.Empty);
    }

    public void DetectedSpeedHack()
    {
        DetectedHack(DetectionType.Speed, string.Empty);
    }

    public void DetectedTimeHack()
    {
        DetectedHack(DetectionType.TimeHack, string.Empty);
    }

    public void DetectedHack(DetectionType dType, string argument)
    {
        EodGameManager.Get.HackingQuitApplication(DetectionString(dType) + argument);
    }

    string DetectionString(DetectionType dType)
    {
        switch (dType)
        {
        case DetectionType.Ram:			return "\nRamModified";
        case DetectionType.Speed:		return "\nSpeedHack";
        case DetectionType.Injection:	return "\nDll Injection";
        case DetectionType.TimeHack:	return "\nTime Cheat";
        }
        // This is reached only for a value outside the four enum members, such as a cast integer,
        // so only the argument is reported.
        return string.Empty;
    }
}
