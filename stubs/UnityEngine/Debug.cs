// Stand-in for UnityEngine.Debug (Unity engine): log lines go to the console and to Host.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string level, object message)
        {
            string line = level + (message == null ? "Null" : message.ToString());
            Console.WriteLine(line);
            Host.Log.Add(line);
        }
    }
}
