/*
 * Covers coins and the store: buying a chapter's hints with coins or being sent to the shop, a
 * free coin from a movie followed by a 30-minute timer, purchase requests reaching the store's
 * native call list, a completed purchase adding coins and posting its history, the paid unlock
 * that lets play go past a door, and store prices. Progress is kept in PlayerPrefs and
 * ItemController, so the tests read both those and the panels' text lines, and use Restart to show
 * what was saved. The history post is caught by a one-shot HttpListener on a free local port, with
 * WWW redirected to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Store = jp.tortatra.util.Native;

public class ShopTests : GameTest
{
    static int Coins { get { return ItemController.Instance.Coin.Value; } }

    static void Row(string title)
    {
        // Single throws unless exactly one hint row carries the title, so the titles in a
        // chapter's hint list must be distinct.
        Assert.True(Scene.Tap(Scene.Find("HintItem(Clone)").Single(r => r.GetComponent<HintItem>().Title.text == title)));
    }

    [Fact]
    public void HintsOfTheChapterAreBoughtWithCoinsOrOfferTheShop()
    {
        Launch();
        Play();
        Tap("Hint");
        // The first hint shows no price, while the next two cost 1 and 2 coins.
        Assert.Contains("\"It's dark\" \"The door\" \"x1\" \"The house\" \"x2\"", Line("Hint"));
        Row("The door");
        // With zero coins a priced hint opens the not-enough-coins dialog, and Yes there opens the
        // shop.
        Assert.Contains("Not enough coins", Line("MessageDialog"));
        Tap("Yes");
        Assert.Contains("\"x0\"", Line("Shop"));
        Tap("Shop/Close");
        Tap("Hint/Close");
        // Coin_3 gives three coins, so buying the one-coin door hint below leaves 2.
        Tap("Coin_3");
        Tap("Hint");
        Row("The door");
        Assert.Contains("Use 1 coins", Line("MessageDialog"));
        Tap("Yes");
        Assert.Equal(2, Coins);
        Assert.Contains("\"x2\"", Line("HUD"));
        Assert.Equal("HintDetail: \"The door\" \"The door is not locked. Just open it.\" [Close]", Line("HintDetail"));
        Row("The house");
        // While the hint detail is open, a tap on another row opens no dialog.
        Assert.Null(Line("MessageDialog"));
        Tap("HintDetail/Close");
        // A hint already bought opens its detail straight away, with no new dialog and no second
        // charge, so coins stay at 2.
        Row("The door");
        Assert.Null(Line("MessageDialog"));
        Assert.NotNull(Line("HintDetail"));
        Assert.Equal(2, Coins);
        Tap("HintDetail/Close");
        Tap("Hint/Close");
        // Going through the door moves to the next chapter, and the hint list changes with it: the
        // old first hint disappears and the locked-door hint takes its place.
        Tap("Door");
        Scene.Wait(3f);
        Tap("Hint");
        Assert.Contains("\"The locked door\" \"x1\" \"The house\" \"x2\"", Line("Hint"));
        Assert.DoesNotContain("It's dark", Line("Hint"));
    }

    [Fact]
    public void AMovieGivesAFreeCoinThenTheTimerRuns()
    {
        Launch();
        Play();
        Tap("Hint");
        Assert.Contains("\"Watch a movie: free coin\"", Line("Hint"));
        Tap("ShowMovie");
        Scene.Wait(0.1f);
        Assert.Equal(1, Coins);
        // The timer shows 30:00, or a value in the 29:5x range if a few seconds have passed since
        // the movie.
        Assert.Matches("\"Next free coin in / (30:00|29:5.)\"", Line("Hint"));
        Assert.DoesNotContain("UntiyAds", Line("HUD"));
        // A second movie while the timer runs gives nothing.
        Tap("ShowMovie");
        Assert.Equal(1, Coins);
        long start = long.Parse(PlayerPrefs.GetString("IntervalHealerStart"));
        // IntervalHealerStart is kept as seconds; moving it back by 1800 s, the 30 minutes, makes
        // the timer run out, so the movie offer returns.
        PlayerPrefs.SetString("IntervalHealerStart", (start - 1800).ToString());
        Scene.Wait(0.1f);
        Assert.Contains("\"Watch a movie: free coin\"", Line("Hint"));
        Tap("Hint/Close");
        // At hours 12 and 21 the HUD shows the doubled button, which gives 2 coins instead of 1,
        // so the total becomes 3 rather than 2.
        bool bonus = DateTime.Now.Hour == 12 || DateTime.Now.Hour == 21;
        Tap(bonus ? "UntiyAdsX2" : "UntiyAdsX1");
        Scene.Wait(0.1f);
        Assert.Equal(bonus ? 3 : 2, Coins);
        Assert.DoesNotContain("UntiyAds", Line("HUD"));
    }

    [Fact]
    public void TheMovieDialogsWatchButtonPlaysTheAd()
    {
        Launch();
        Play();
        // Whichever ad button the HUD shows is used once, and the start is then moved back 1800 s,
        // so the next offer comes as the movie dialog.
        Tap(Line("HUD").Contains("UntiyAdsX2") ? "UntiyAdsX2" : "UntiyAdsX1");
        int coins = Coins;
        PlayerPrefs.SetString("IntervalHealerStart", (long.Parse(PlayerPrefs.GetString("IntervalHealerStart")) - 1800).ToString());
        Scene.Wait(0.1f);
        Assert.EndsWith("[Watch] [NotNow]", Line("MovieDialog"));
        Tap("Watch");
        Scene.Wait(1f);
        Assert.True(Coins > coins);
    }

    [Fact]
    public void BuyAsksTheStoreWhichGrantsNothingUnpaid()
    {
        Launch();
        Play();
        // The call list is cleared after launch, so only this test's purchase requests are
        // compared.
        Store.Calls.Clear();
        Tap("Coin");
        Assert.Contains("\"x0\"", Line("Shop2"));
        Tap("Shop2/coin11");
        Tap("Shop2/Close");
        Tap("Hint");
        Tap("ShowShop");
        Tap("Shop/unlock");
        Scene.Wait(2f);
        // Both requests reach the store, but with no completed-purchase callback nothing is
        // granted: coins stay 0 and the unlock flag stays 0.
        Assert.Equal(new[] { "requestPurchase:coin11", "requestPurchase:unlock" }, Store.Calls);
        Assert.Contains("\"x0\"", Line("Shop"));
        Assert.Equal(0, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("IsGameAllUnlock"));
    }

    [Fact]
    public void ACompletedPurchaseGrantsSavesTracksAndPostsItsHistory()
    {
        // Binding to port 0 makes the system pick a free port; the listener is stopped so
        // HttpListener can take that port.
        System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        string body = null;
        // A background task serves exactly one request and keeps its body for the assert below.
        Task.Run(() =>
        {
            HttpListenerContext c = server.GetContext();
            body = new StreamReader(c.Request.InputStream).ReadToEnd();
            c.Response.Close();
        });
        WWW.Redirect = url;
        try
        {
            Launch();
            Play();
            Tap("Coin");
            // This message is the same one the native store sends when a purchase completes.
            Host.UnitySendMessage("PurchaseReceiver", "OnPurchaseCompleted", "coin5");
            Scene.Wait(0.1f);
            Assert.Equal(5, Coins);
            Assert.Contains("\"x5\"", Line("Shop2"));
            Assert.Contains("\"x5\"", Line("HUD"));
            Assert.Contains("se_getmoney", AudioSource.Played);
            Assert.Contains("Track.OnChargeRequest coin5 coin5 2 CNY 5 MM", Host.Log);
            // Waits up to 100 × 100 ms, ten seconds, for the history post to arrive.
            for (int i = 0; i < 100 && body == null; i++)
            {
                Thread.Sleep(100);
            }
            // The body is one form field, data=; its value is URL-decoded and then passed through
            // the Decrypt extension to get the JSON.
            string json = WebUtility.UrlDecode(body.Substring("data=".Length)).Decrypt();
            Assert.Contains("\"Product\":\"coin5\"", json);
            Assert.Contains("\"Service\":\"purchase_history\"", json);
            // After Restart the five coins are still there, so the grant was saved.
            Restart();
            Play();
            Assert.Equal(5, Coins);
        }
        finally
        {
            // The redirect is cleared and the listener stopped even when an assert above fails.
            WWW.Redirect = null;
            server.Stop();
        }
    }

    [Fact]
    public void TheWayOnOpensOnlyWithThePaidUnlockAndStaysOpenAfterANewGame()
    {
        Launch();
        Play();
        Tap("Door");
        Scene.Wait(3f);
        Tap("Door");
        // The second door offers the paid unlock in its detail panel.
        Assert.Contains("Unlock the full game", Line("Detail"));
        Tap("Purchase");
        Scene.Wait(3f);
        // Purchase only sends the request to the store; with no completion, the chapter after
        // Restart is still Chapter02 at the door.
        Assert.Contains("requestPurchase:unlock", Store.Calls);
        Tap("Detail/Close");
        Restart();
        Play();
        Assert.StartsWith("Chapter Chapter02: [Door]", Line("Chapter"));
        Tap("Door");
        // Completing the unlock while the door's detail is open closes it and moves play on to
        // Chapter03.
        Host.UnitySendMessage("PurchaseReceiver", "OnPurchaseCompleted", "unlock");
        Scene.Wait(3f);
        Assert.Null(Line("Detail"));
        Assert.StartsWith("Chapter Chapter03", Line("Chapter"));
        Tap("Setting");
        Tap("GoTitle");
        Tap("Yes");
        Scene.Wait(3f);
        Tap("GameNew");
        Tap("Yes");
        Scene.Wait(3f);
        // A new game resets the chapter index to 0, but the unlock remains, so after launching
        // again both doors lead straight to Chapter03 with no detail panel.
        Assert.Equal(0, PlayerPrefs.GetInt("EscapeGameControllerCurrentChapterIndex"));
        Launch();
        Play();
        Tap("Door");
        Scene.Wait(3f);
        Tap("Door");
        Scene.Wait(3f);
        Assert.StartsWith("Chapter Chapter03", Line("Chapter"));
    }

    [Fact]
    public void StorePricesShowInTheShopAndAReviewUnlocksItsAchievement()
    {
        Launch();
        Tap("Review");
        Scene.Wait(0.1f);
        // Tapping Review stores 1 under the achievement key in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_PLACEHOLDER"));
        Play();
        Tap("Coin");
        Scene.Wait(0.1f);
        // The shop shows the prices the store reports for each product.
        Assert.Contains("[coin5] \"￥400\"", Line("Shop2"));
        Assert.Contains("[unlock] \"￥300\"", Line("Shop2"));
    }
}
