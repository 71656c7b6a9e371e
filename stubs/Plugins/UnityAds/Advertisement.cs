// Stand-in for UnityEngine.Advertisements (Unity Ads plug-in): a video ad service; Ready and Result are set by the host.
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
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static bool isReady()
        {
            return Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = Ready ? Result : ShowResult.Failed;
            Debug.Log("Advertisement.Show " + (placementId ?? "default") + ": " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
