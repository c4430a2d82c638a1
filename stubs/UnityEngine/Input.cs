// Stand-in for the Unity engine: input state set by the host (EngineHost.set*); Down/Up edges last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319, Mouse0 = 323
    }

    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            // tapCount is always 1 in this stub, whereas Unity counts quick successive taps.
            this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase; tapCount = 1;
        }
        public int fingerId { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public TouchPhase phase { get; }
        public int tapCount { get; }
    }

    public static class Input
    {
        internal static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static bool GetMouseButton(int button) { return mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || System.Array.IndexOf(mouseDown, true) >= 0; } }
        /// <summary>
        /// An unknown axis name gives 0 here, unlike Unity, which throws when the axis is not set
        /// up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        internal static void setMouseButton(int button, bool down)
        {
            if (mouse[button] == down) return;
            mouse[button] = down;
            (down ? mouseDown : mouseUp)[button] = true;
        }

        internal static void setKey(KeyCode key, bool down)
        {
            if (keys.Contains(key) == down) return;
            if (down) { keys.Add(key); keysDown.Add(key); } else { keys.Remove(key); keysUp.Add(key); }
        }

        internal static void endFrame()
        {
            System.Array.Clear(mouseDown); System.Array.Clear(mouseUp);
            keysDown.Clear(); keysUp.Clear();
        }

        internal static void reset()
        {
            endFrame();
            System.Array.Clear(mouse);
            keys.Clear(); axes.Clear();
            touchList = new Touch[0];
            mousePosition = acceleration = Vector3.zero;
        }
    }
}
