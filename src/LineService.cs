using System;
using UnityEngine;

public class LineService
{
    public static void PostToWall(string message)
    {
        string text = "jp.naver.line.android";
        if (Native.CheckInstallPackage(text))
        {
            string str = "line://msg/text/{0}";
            string url = string.Format(str, Uri.EscapeDataString(message));
            Native.OpenURL(url);
        }
    }

    public static bool CheckInstall()
    {
        string packageName = "jp.naver.line.android";
        return Native.CheckInstallPackage(packageName);
    }
}
