/*
 * Sends text to WhatsApp through a static Java method with the message already percent-encoded.
 * CheckInstall tests for the WhatsApp Android package.
 */
using System;
using UnityEngine;

public class WhatsAppService
{
    public static void PostToWall(string message)
    {
        // Creates a new Java class handle on every call.
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("jp.tortatra.util.Native");
        androidJavaClass.CallStatic("sendMessageToWhatApp", new object[]
        {
            Uri.EscapeDataString(message)
        });
    }

    public static bool CheckInstall()
    {
        string packageName = "com.whatsapp";
        return Native.CheckInstallPackage(packageName);
    }
}
