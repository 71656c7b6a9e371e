/*
 * Opens Twitter's web tweet intent with the message percent-encoded as the prefilled text.
 */
using System;
using UnityEngine;


public class TwitterService
{
    public static void PostToWall(string message)
    {
        string urlFormat = "https://twitter.com/intent/tweet?text={0}";
        string url = string.Format(urlFormat, Uri.EscapeDataString(message));
        Application.OpenURL(url);
    }
}
