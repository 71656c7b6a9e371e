// Stand-in for UnityEngine.Advertisements (Unity Ads plug-in): a video ad service, always ready; every ad is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Finished;
            Debug.Log("Advertisement.Show " + (placementId ?? "default") + ": " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
