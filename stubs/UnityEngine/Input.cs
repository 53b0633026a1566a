// Stand-ins for Unity's Input, Touch and Screen: nothing is pressed or touched unless a test sets it; the screen is 1280x720 unless a test says otherwise.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // The stand-in's own: the keys that a test presses this frame, the axes it moves and the touches it makes. Cleared by Engine.Reset.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];

        static Input()
        {
            Engine.OnReset += () => { keysDown.Clear(); axes.Clear(); mousePosition = Vector3.zero; touches = new Touch[0]; };
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, A = 97, C = 99, D = 100, L = 108, M = 109, Q = 113, S = 115 }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 96f;
        public static bool lockCursor { get; set; }
    }
}
