// Stand-in for the Java class jp.tortatra.util.Native (the game's device bridge): records each call; billing answers unpaid.
using System.Collections.Generic;
using UnityEngine;

namespace jp.tortatra.util
{
    [JavaClass("jp.tortatra.util.Native")]
    public static class Native
    {
        public const string PurchaseReceiver = "PurchaseReceiver", GCMReceiver = "GCMReceiver";
        public static List<string> Calls = new List<string>();
        public static HashSet<string> InstalledApps = new HashSet<string>();
        public static Dictionary<string, string> Prices;
        public static string Model, Manufacturer, RegistrationId;

        static Native()
        {
            Reset();
        }

        public static void Reset()
        {
            Calls.Clear();
            InstalledApps.Clear();
            Prices = new Dictionary<string, string>
            {
                { "coin1", "¥100" }, { "coin2", "¥200" }, { "coin5", "¥400" }, { "coin11", "¥800" },
                { "coin18", "¥1,200" }, { "coin28", "¥1,800" }, { "coin40", "¥2,400" }, { "unlock", "¥300" }
            };
            Model = "Phone";
            Manufacturer = "Maker";
            RegistrationId = "gcm-registration-id";
        }

        static void Record(string name, params object[] args)
        {
            Calls.Add(name + ":" + string.Join("|", args));
        }

        public static void applicationQuit()
        {
            Record("applicationQuit");
            Application.Quit();
        }

        public static void displayInterstitial() { Record("displayInterstitial"); }

        public static void showActivityView(string message, string imageBase64) { Record("showActivityView", message, imageBase64); }

        public static void showEDGESApps() { Record("showEDGESApps"); }

        public static void goReview()
        {
            Record("goReview");
            Host.UnitySendMessage(PurchaseReceiver, "OnReviewCompleted", string.Empty);
        }

        public static void registNotification(int seconds, string title, string content) { Record("registNotification", seconds, title, content); }

        public static void trackPageView(string url) { Record("trackPageView", url); }

        // The store is never paid here: no completion is sent. Tests play the store by sending
        // OnPurchaseCompleted to PurchaseReceiver themselves.
        public static void requestPurchase(string productId) { Record("requestPurchase", productId); }

        public static string requestPurchaseProductPrice(string productId)
        {
            string price;
            return Prices.TryGetValue(productId, out price) ? price : string.Empty;
        }

        public static string getModel() { return Model; }

        public static string getManufacturer() { return Manufacturer; }

        public static bool checkInstallPackage(string packageName) { return InstalledApps.Contains(packageName); }

        public static void openURL(string url) { Record("openURL", url); }

        public static void requestRegistrationId()
        {
            Record("requestRegistrationId");
            Host.UnitySendMessage(GCMReceiver, "OnRegistered", RegistrationId);
        }

        public static void sendMessageToWhatApp(string escapedMessage) { Record("sendMessageToWhatApp", escapedMessage); }

        public static void postImageWithMessage(int type, string imageBase64, string message) { Record("postImageWithMessage", type, imageBase64, message); }

        public static void postText(int type, string message) { Record("postText", type, message); }
    }
}
