// Stand-in for UnityEngine.GUI, GUILayout, GUIStyle and TextAnchor (Unity engine): immediate-mode GUI that records drawn texts (Shown; a text field as [text]), answers one pending click (PendingClick, matched on the trimmed label; PendingIndex picks one of several) and types one pending text (PendingText) into the PendingField'th text field.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static string PendingClick;
        public static int PendingIndex;
        public static string PendingText;
        public static int PendingField;
        public static List<string> Shown = new List<string>();

        public delegate void WindowFunction(int id);

        public static bool Button(Rect position, string text) { return Button(position, text, null); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Shown.Add(text);
            // Returns true not on a mouse click but only for the PendingIndex'th button this frame
            // whose trimmed label equals PendingClick: with index 2 and two OK buttons, the first
            // counts down to 1 and fails, and the second counts down to 0 and clicks.
            if (PendingClick == null || PendingClick.Trim() != text.Trim() || --PendingIndex > 0)
            {
                return false;
            }
            PendingClick = null;
            return true;
        }

        public static void Label(Rect position, string text) { Shown.Add(text); }

        public static void Label(Rect position, string text, GUIStyle style) { Shown.Add(text); }

        public static void Box(Rect position, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Shown.Add(text);
            }
        }

        public static string TextField(Rect position, string text)
        {
            // PendingField counts down once per text field drawn while text is pending, so the
            // index'th field takes it.
            if (PendingText != null && --PendingField == 0)
            {
                text = PendingText;
                PendingText = null;
            }
            Shown.Add("[" + text + "]");
            return text;
        }

        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            Shown.Add(text);
            return text;
        }

        public static void DrawTexture(Rect position, Texture image) { }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Shown.Add(text);
            func(id);
            return clientRect;
        }

        public static void DragWindow(Rect position) { }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

        public static void EndScrollView() { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }

        public static void EndArea() { }

        public static void BeginVertical() { }

        public static void EndVertical() { }

        public static void FlexibleSpace() { }

        public static void Label(string text, GUIStyle style) { GUI.Shown.Add(text); }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public bool richText;
        public TextAnchor alignment;
        public int fontSize;

        public GUIStyle(string name)
        {
        }
    }

    public enum TextAnchor
    {
        MiddleCenter, LowerLeft
    }
}
