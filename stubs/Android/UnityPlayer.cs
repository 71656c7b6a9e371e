// Stand-in for the Java class com.unity3d.player.UnityPlayer (Unity's Android player): only currentActivity.
using UnityEngine;

namespace Android
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public static class UnityPlayer
    {
        // AndroidJavaObject runs runOnUiThread itself, on the calling thread.
        public sealed class Activity
        {
        }

        public static readonly Activity currentActivity = new Activity();
    }
}
