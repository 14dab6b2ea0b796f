// Stand-in for the game engine's Time (simulated, stepped by EngineHost), Screen, Application, Input and KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;
        internal static double s_Time, s_Unscaled;
        internal static int s_Frame;
        public static float timeScale { get; set; } = 1f;
        public static double timeAsDouble { get { return s_Time; } }
        public static double realtimeSinceStartupAsDouble { get { return s_Unscaled; } }
        public static float time { get { return (float)s_Time; } }
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        /// <summary>
        /// Always one sixtieth of a second times timeScale, for example 1/120 at timeScale 0.5.
        /// Unity measures the real time each frame took.
        /// </summary>
        public static float deltaTime { get { return FrameSeconds * timeScale; } }
        public static float fixedDeltaTime { get; set; } = FrameSeconds;
        public static int frameCount { get { return s_Frame; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static bool fullScreen { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
        internal static void Reset() { width = 720; height = 1280; fullScreen = false; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        /// <summary>Every URL the game asked to open, in order (nothing is opened).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static string dataPath { get { return EngineHost.DataFolder; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void OpenURL(string url) { OpenedUrls.Add(url); }
        public static void Quit() { EngineHost.Quit(); }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        /// <summary>
        /// In this stub GetKey answers like GetKeyDown: it is true only on the frame a queued key
        /// arrives. In Unity, GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
        public static float GetAxisRaw(string axisName) { return axisName == "Mouse ScrollWheel" ? EngineHost.ScrollWheel : 0f; }

        internal static void BeginFrame()
        {
            s_Down.Clear(); s_Down.UnionWith(s_Pending); s_Pending.Clear();
        }
        internal static void Clear() { s_Pending.Clear(); s_Down.Clear(); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
