// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode and Screen: input the host sets for the next frame, and a fixed screen width.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    // The keys the debug controls read.
    public enum KeyCode
    {
        Space,
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        UpArrow,
        DownArrow,
    }

    public static class Input
    {
        private static bool nextMouseHeld;
        private static Vector3 nextMousePosition;
        private static KeyCode[] nextKeys;
        private static Touch[] nextTouches;

        private static bool mouseHeld;
        private static bool lastMouseHeld;
        private static Vector3 mousePositionValue;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        private static Touch[] touchesValue = new Touch[0];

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
            mousePositionValue = nextMousePosition;
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            keys.Clear();
            if (nextKeys != null)
            {
                keys.UnionWith(nextKeys);
            }
            touchesValue = nextTouches != null ? (Touch[])nextTouches.Clone() : new Touch[0];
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
            mousePositionValue = Vector3.zero;
            keys.Clear();
            lastKeys.Clear();
            touchesValue = new Touch[0];
        }

        public static Touch[] touches
        {
            get { return (Touch[])touchesValue.Clone(); }
        }

        public static Vector3 mousePosition
        {
            get { return mousePositionValue; }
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
    }

    // A fixed portrait phone screen's width.
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }
    }
}
