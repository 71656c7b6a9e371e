/*
 * Shares text through the LINE app when its Android package is installed, opening a LINE message
 * URL with percent-encoded text; otherwise it does nothing.
 */
using System;
using UnityEngine;

public class LineService
{
    public static void PostToWall(string message)
    {
        string packageName = "jp.naver.line.android";
        if (Native.CheckInstallPackage(packageName))
        {
            string format = "line://msg/text/{0}";
            // Percent-encodes the message so spaces and symbols survive in the URL, for example "a
            // b" becomes "a%20b".
            string url = string.Format(format, Uri.EscapeDataString(message));
            Native.OpenURL(url);
        }
    }

    public static bool CheckInstall()
    {
        string packageName = "jp.naver.line.android";
        return Native.CheckInstallPackage(packageName);
    }
}
