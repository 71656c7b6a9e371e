/*
 * Each method forwards its arguments to the Java static method named in the call and returns that
 * method's result synchronously. The AndroidJavaClass is created once, when the class is first
 * used, and nothing here checks the platform.
 */
using UnityEngine;

// The game's bridge to the device: every call goes to the Java class jp.tortatra.util.Native.
public static class Native
{
    /// <summary>
    /// A single shared handle used by every call below.
    /// </summary>
    private static AndroidJavaClass java = new AndroidJavaClass("jp.tortatra.util.Native");

    public static void ApplicationQuit()
    {
        Native.java.CallStatic("applicationQuit");
    }

    public static void DisplayInterstitial()
    {
        Native.java.CallStatic("displayInterstitial");
    }

    /// <summary>
    /// The image travels as a string, so the caller must supply it already Base64-encoded.
    /// </summary>
    public static void showActivityView(string message, string imageBase64)
    {
        Native.java.CallStatic("showActivityView", message, imageBase64);
    }

    public static void ShowEDGESApps()
    {
        Native.java.CallStatic("showEDGESApps");
    }

    public static void GoReview()
    {
        Native.java.CallStatic("goReview");
    }

    public static void RegistNotification(int seconds, string title, string content)
    {
        Native.java.CallStatic("registNotification", seconds, title, content);
    }

    public static void TrackPageView(string url)
    {
        Native.java.CallStatic("trackPageView", url);
    }

    /// <summary>
    /// Returns nothing, so the outcome of the purchase has to arrive by some other path.
    /// </summary>
    public static void RequestPurchase(string productId)
    {
        Native.java.CallStatic("requestPurchase", productId);
    }

    public static string RequestPurchaseProductPrice(string productId)
    {
        // Blocks until the Java method returns the price text.
        return Native.java.CallStatic<string>("requestPurchaseProductPrice", productId);
    }

    public static string GetModel()
    {
        return Native.java.CallStatic<string>("getModel");
    }

    public static string GetManufacturer()
    {
        return Native.java.CallStatic<string>("getManufacturer");
    }

    public static bool CheckInstallPackage(string packageName)
    {
        return Native.java.CallStatic<bool>("checkInstallPackage", packageName);
    }

    public static void OpenURL(string url)
    {
        Native.java.CallStatic("openURL", url);
    }

    public static void RequestRegistrationId()
    {
        Native.java.CallStatic("requestRegistrationId");
    }
}
