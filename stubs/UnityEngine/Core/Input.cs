// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode and Screen: input the host sets for the next frame, and a fixed screen size.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    // Unity's numbering.
    public enum KeyCode
    {
        Space = 32,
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
        UpArrow = 273,
        DownArrow = 274,
    }

    public static class Input
    {
        private static bool nextMouseHeld;
        private static Vector3 nextMousePosition;
        private static KeyCode[] nextKeys;
        private static Touch[] nextTouches;

        private static bool mouseHeld;
        private static bool lastMouseHeld;
        private static Vector3 m_MousePosition;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        private static Touch[] m_Touches = new Touch[0];

        // Stand-in only: the input of the next frame. The mouse button stays as given until set again;
        // down/up come from the previous frame's state. Keys and touches count for that one frame.
        public static void SetNextFrame(bool mouseHeld, Vector3 mousePosition, KeyCode[] keysPressed = null, Touch[] touches = null)
        {
            nextMouseHeld = mouseHeld;
            nextMousePosition = mousePosition;
            nextKeys = keysPressed;
            nextTouches = touches;
        }

        internal static void AdvanceFrame()
        {
            lastMouseHeld = mouseHeld;
            mouseHeld = nextMouseHeld;
            m_MousePosition = nextMousePosition;
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            keys.Clear();
            if (nextKeys != null)
            {
                keys.UnionWith(nextKeys);
            }
            m_Touches = nextTouches != null ? (Touch[])nextTouches.Clone() : new Touch[0];
            nextKeys = null;
            nextTouches = null;
        }

        internal static void Clear()
        {
            nextMouseHeld = false;
            nextMousePosition = Vector3.zero;
            nextKeys = null;
            nextTouches = null;
            mouseHeld = false;
            lastMouseHeld = false;
            m_MousePosition = Vector3.zero;
            keys.Clear();
            lastKeys.Clear();
            m_Touches = new Touch[0];
        }

        public static Touch[] touches
        {
            get { return (Touch[])m_Touches.Clone(); }
        }

        public static Vector3 mousePosition
        {
            get { return m_MousePosition; }
        }

        // Only the left button (0) is simulated.
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseHeld && !lastMouseHeld;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouseHeld && lastMouseHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastKeys.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    // A fixed portrait phone screen.
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }
}
