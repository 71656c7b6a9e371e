// Stand-in for UnityEngine.Application, Handheld, SystemLanguage and TouchScreenKeyboard (Unity engine): device facts; URLs are recorded, vibrations logged; the open keyboard is typed into by Host.Type.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static List<string> OpenedURLs = new List<string>();

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static string unityVersion { get { return "4.6.9f1"; } }

        /// <summary>
        /// The URL is only recorded and logged; Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit() { Host.Quit(); }
    }

    public enum SystemLanguage
    {
        Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Thai,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Vibrate");
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default
    }

    public class TouchScreenKeyboard
    {
        public string text;
        public bool done;
        internal static TouchScreenKeyboard open;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
        {
            // No keyboard is shown; it waits for Host.Type to fill in its text and set done.
            return open = new TouchScreenKeyboard { text = text };
        }
    }
}
