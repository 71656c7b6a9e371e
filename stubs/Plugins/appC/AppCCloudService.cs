// Stand-in for AppCCloudService (appC plug-in): opening its web page is only logged.
using UnityEngine;

public static class AppCCloudService
{
    public static void CallWebActivity()
    {
        Debug.Log("AppCCloudService.CallWebActivity");
    }
}
