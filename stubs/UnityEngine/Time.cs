// Stand-in for UnityEngine.Time (Unity engine): frame times, advanced by Host.Step.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float maximumDeltaTime = 1f / 3f;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// realtimeSinceStartup moves only when Advance runs, unlike Unity, where it follows the
        /// real clock.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            maximumDeltaTime = 1f / 3f;
            deltaTime = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
