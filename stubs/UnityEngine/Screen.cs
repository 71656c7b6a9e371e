// Stand-in for UnityEngine.Screen (Unity engine): screen size in pixels (set by Host.SetScreen).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 960;
    }
}
