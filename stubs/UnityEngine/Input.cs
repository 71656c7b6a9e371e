// Stand-in for UnityEngine.Input (Unity engine): mouse, one touch mirroring it, keys; set by Host each frame.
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

        public static Vector3 mousePosition { get { return mouse; } }

        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static int touchCount { get { return held || up ? 1 : 0; } }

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

        public static float GetAxis(string axisName) { return 0f; }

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
            keys = new List<KeyCode>();
        }
    }
}
