// Stand-in for com.unity3d.player.UnityPlayer (the device's Unity player, Java side): currentActivity, whose runOnUiThread AndroidJavaObject runs at once.
namespace com.unity3d.player
{
    [UnityEngine.JavaClass("com.unity3d.player.UnityPlayer")]
    public static class UnityPlayer
    {
        public static readonly object currentActivity = new object();
    }
}
