// Stand-in for the Unity engine: Input, whose keys, mouse and touches the host sets for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];
        static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => pressed[button];
        public static bool GetMouseButtonUp(int button) => released[button];

        // host side: what the player does before the next EngineHost.Step()
        public static void SetKeyDown(KeyCode key) => down.Add(key);
        public static void SetTouches(params Touch[] touches) => current = touches ?? new Touch[0];
        public static void SetMouseButton(int button, bool isDown)
        {
            if (held[button] == isDown) return;
            held[button] = isDown;
            (isDown ? pressed : released)[button] = true;
        }

        /// <summary>
        /// Touches set by the host last one frame, so a finger held down must be set again each
        /// frame, whereas Unity keeps reporting it until it lifts.
        /// </summary>
        internal static void EndFrame() { down.Clear(); current = new Touch[0]; Array.Clear(pressed); Array.Clear(released); }
        internal static void Clear() { EndFrame(); Array.Clear(held); mousePosition = default; }
    }
}
