// Stands in for CodeStage Anti-Cheat Toolkit's detectors: they keep the callback and never fire on their own.
using System;

namespace CodeStage.AntiCheat.Detectors
{
    public static class InjectionDetector
    {
        public static Action<string> Callback { get; private set; }
        public static void StartDetection(Action<string> callback) { Callback = callback; }
    }

    public static class ObscuredCheatingDetector
    {
        public static Action Callback { get; private set; }
        public static void StartDetection(Action callback) { Callback = callback; }
    }
}
