// Stand-in for the Unity engine (UnityEngine): KeyCode and Input, whose keys the host presses for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    // Unity's values.
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }

    // A key pressed by the host (PlayerLoop.PressKey) goes down at the start of the next frame,
    // is held during that frame only and goes up at the start of the frame after. Between frames
    // the answers are those of the last frame.
    public static class Input
    {
        private static HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(); // for the next frame
        private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool anyKeyDown
        {
            get { return s_Down.Count > 0; }
        }

        // Settable by the host (in Unity it is read-only): the pointer in screen pixels.
        public static Vector3 mousePosition { get; set; }

        // Not a Unity API: set by the host while the pointer (the left button, a finger) is down;
        // the buttons below follow it from the start of the next frame.
        public static bool mouseButtonHeld { get; set; }

        private static bool s_MouseNow;
        private static bool s_MouseBefore;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_MouseNow && !s_MouseBefore;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseNow;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !s_MouseNow && s_MouseBefore;
        }

        internal static void Press(KeyCode key)
        {
            s_Pressed.Add(key);
        }

        // Called by PlayerLoop at the start of each frame.
        internal static void BeginFrame()
        {
            s_Up = s_Held;
            s_Down = s_Pressed;
            s_Held = new HashSet<KeyCode>(s_Pressed);
            s_Pressed = new HashSet<KeyCode>();
            s_MouseBefore = s_MouseNow;
            s_MouseNow = mouseButtonHeld;
        }

        internal static void Reset()
        {
            s_Pressed = new HashSet<KeyCode>();
            s_Down = new HashSet<KeyCode>();
            s_Held = new HashSet<KeyCode>();
            s_Up = new HashSet<KeyCode>();
            mousePosition = Vector3.zero;
            mouseButtonHeld = false;
            s_MouseNow = false;
            s_MouseBefore = false;
        }
    }
}
