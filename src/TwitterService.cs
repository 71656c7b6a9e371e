using System;
using UnityEngine;


public class TwitterService
{
    public static void PostToWall(string message)
    {
        string str = "https://twitter.com/intent/tweet?text={0}";
        string url = string.Format(str, Uri.EscapeDataString(message));
        Application.OpenURL(url);
    }
}
