// Stand-in for the Unity engine: input, time, screen, cursor, logging and the application, as
// plain state that the host sets and the game's scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, E, S, W,
        Tab, Escape, LeftShift, RightAlt, LeftControl, RightControl, LeftArrow, RightArrow,
        Mouse0
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    /// <summary>
    /// The host sets each frame's input before the frame; GetKeyDown is true in the first held
    /// frame and GetKeyUp in the frame after release.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();
        private static float mouseX;
        private static float mouseY;

        public static Vector2 mouseScrollDelta { get; private set; }

        public static void Set(IEnumerable<KeyCode> keys, float axisMouseX, float axisMouseY, float scroll)
        {
            held = new HashSet<KeyCode>(keys);
            mouseX = axisMouseX;
            mouseY = axisMouseY;
            mouseScrollDelta = new Vector2(0, scroll);
        }

        internal static void EndFrame()
        {
            before = held;
            Set(new KeyCode[0], 0, 0, 0);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !held.Contains(key) && before.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "MouseX" ? mouseX : axisName == "MouseY" ? mouseY : 0;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame is one fixed step, and the host paces frames in real time at it.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Screen
    {
        public const int width = 1280;
        public const int height = 720;
        public static bool fullScreen = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return Engine.scenes.ContainsKey(levelName);
        }

        /// <summary>
        /// The run ends after the frame.
        /// </summary>
        public static void Quit()
        {
            Engine.HasQuit = true;
        }
    }
}
