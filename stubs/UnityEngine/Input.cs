// Stand-in for the Unity engine: Screen, Input (no touch or key; the mouse is pressed only where a caller holds it, as a player's
// hand would), SystemInfo, Handheld.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Menu = 319
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// Always gives the window size at 60 Hz; Unity reports the display's current mode. The
        /// refresh-rate overload of SetResolution below ignores the rate it is given.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
    }

    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        static int held = -1, heldFrom;
        /// <summary>The pointer's screen position; it moves only where a caller puts it.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>Holds the mouse button at the screen position from the next frame on (its first frame is GetMouseButtonDown), as a player's finger does.</summary>
        public static void HoldMouseButton(int button, Vector3 position) { held = button; heldFrom = Time.frameCount + 1; mousePosition = position; }
        /// <summary>Lets the held button go.</summary>
        public static void ReleaseMouseButton() { held = -1; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return button == held && Time.frameCount >= heldFrom; }
        public static bool GetMouseButtonDown(int button) { return button == held && Time.frameCount == heldFrom; }
        public static float GetAxis(string name) { return 0f; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        /// <summary>
        /// Built from the machine and user names, so it changes with the user; Unity's is a
        /// per-device id.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
    public static class Handheld
    {
        /// <summary>
        /// Only logs the path and returns true at once; Unity plays the movie.
        /// </summary>
        public static bool PlayFullScreenMovie(string path) { Debug.Log("Handheld.PlayFullScreenMovie: " + path); return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path); }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path); }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return PlayFullScreenMovie(path); }
    }
}
