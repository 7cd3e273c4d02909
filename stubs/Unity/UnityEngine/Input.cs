// Stand-in for Unity's engine API (UnityEngine.Input): keys and mouse buttons that the host presses through
// EngineLoop.PressKey are down for one frame and up the next; there is no touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly List<KeyCode> s_queued = new List<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        internal static void Press(KeyCode key) { lock (s_queued) s_queued.Add(key); }
        internal static void Reset() { lock (s_queued) s_queued.Clear(); s_down.Clear(); s_up.Clear(); }
        internal static void BeginFrame()
        {
            s_up.Clear();
            s_up.UnionWith(s_down);
            s_down.Clear();
            lock (s_queued) { s_down.UnionWith(s_queued); s_queued.Clear(); }
            s_up.ExceptWith(s_down);
        }

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_down.Contains(KeyCode.Mouse0 + button); }
        /// <summary>
        /// Reports a button only on the frame it was pressed, because pressed keys last one frame,
        /// while Unity's GetMouseButton stays true for as long as the button is held.
        /// </summary>
        public static bool GetMouseButton(int button) { return s_down.Contains(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static LocationService location { get; } = new LocationService();
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}
