// Stand-in for UnityEngine.Input (Unity engine): mouse (buttons, wheel), one touch mirroring it, keys, acceleration; set by Host each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse;
        static Vector3 lastMouse;
        static bool held;
        static bool down;
        static bool up;
        static List<KeyCode> keys = new List<KeyCode>();
        internal static int button;
        internal static float wheel;
        internal static Vector3 tilt;

        public static Vector3 mousePosition { get { return mouse; } }

        public static Vector3 acceleration { get { return tilt; } }

        public static bool GetMouseButton(int button) { return button == Input.button && held; }

        public static bool GetMouseButtonDown(int button) { return button == Input.button && down; }

        public static bool GetMouseButtonUp(int button) { return button == Input.button && up; }

        public static int touchCount { get { return held || up ? 1 : 0; } }

        /// <summary>
        /// The index is ignored and the mouse is always returned, where Unity throws for an index
        /// outside touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            Touch t = new Touch();
            t.position = mouse;
            t.deltaPosition = mouse - lastMouse;
            t.deltaTime = Time.deltaTime;
            t.phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : mouse != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
            return t;
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        /// <summary>
        /// Any other axis name gives 0, where Unity throws for an axis not set up in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0f; }

        internal static void BeginFrame(KeyValuePair<bool, Vector2>? click, List<KeyCode> pressed)
        {
            lastMouse = mouse;
            down = false;
            up = false;
            if (click.HasValue)
            {
                mouse = click.Value.Value;
                down = click.Value.Key && !held;
                up = !click.Value.Key && held;
                held = click.Value.Key;
            }
            keys = pressed;
        }

        internal static void Reset()
        {
            mouse = lastMouse = Vector3.zero;
            held = down = up = false;
            button = 0;
            wheel = 0f;
            tilt = Vector3.zero;
            keys = new List<KeyCode>();
        }
    }
}
