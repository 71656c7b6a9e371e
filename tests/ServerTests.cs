// The jobs that talk to the game's server, against the server stand-in started in-process on a
// free port, with the engine's WWW pointed at it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest, IDisposable
{
    /// <summary>
    /// Each xUnit test gets its own GameServer, started in the constructor and stopped in Dispose.
    /// </summary>
    readonly GameServer server = new GameServer();
    /// <summary>
    /// Field initializers run before the constructor body changes the redirect, so this keeps the
    /// earlier value for Dispose to put back.
    /// </summary>
    readonly string saved = WWW.Redirect;
    readonly bool online = Scene.Online;

    public ServerTests()
    {
        // GetTempFileName creates an empty file, so after one purchase its trimmed text equals the
        // single history sent.
        this.server.HistoryFile = Path.GetTempFileName();
        this.server.Start();
        WWW.Redirect = this.server.Url;
        Scene.Online = true;
        // Clearing the list lets link tests compare the exact URLs opened during the test.
        Application.OpenedURLs.Clear();
    }

    /// <summary>
    /// Because the class lists IDisposable itself, the interface call maps to this method, which
    /// runs the base cleanup first, then restores the statics and stops the server before deleting
    /// its file.
    /// </summary>
    public new void Dispose()
    {
        base.Dispose();
        WWW.Redirect = this.saved;
        Scene.Online = this.online;
        this.server.Stop();
        File.Delete(this.server.HistoryFile);
    }

    // Runs frames until done, the server answering in real time.
    static void Until(Func<bool> done)
    {
        // The condition is checked before each frame, so one that is already true costs no frame;
        // after ten seconds the assert fails with "timed out" instead of looping forever.
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
            Host.Step();
            Thread.Sleep(5);
        }
    }

    // Frames over real time, for answers that show nothing.
    static void Settle()
    {
        // Twenty frames of 10 ms give about 200 ms for an answer to arrive and be handled, so
        // later asserts can show that nothing changed.
        for (int i = 0; i < 20; i++)
        {
            Host.Step();
            Thread.Sleep(10);
        }
    }

    static T Get<T>(string name) where T : Component
    {
        // The object is found by name and the component read from that object itself, not from its
        // children.
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void AppLinkButtonIsPlacedAtItsAnchorAndOpensItsLink()
    {
        Launch();
        AppLinkButton app = Get<AppLinkButton>("AppLink");
        // The later asserts on position and collider hold only after the button has been placed
        // under the anchor and its sprite scaled to 128.
        Until(() => app.Anchor.transform.childCount == 1 && app.GetComponentsInChildren<LinkButton>().FirstOrDefault().Sprite.transform.localScale.x == 128);
        LinkButton link = app.GetComponentsInChildren<LinkButton>().FirstOrDefault();
        Assert.Equal(new Vector3(80, 60, 0), link.transform.localPosition);
        Assert.Equal(tk2dBaseSprite.Anchor.LowerLeft, app.Anchor.AnchorPoint);
        Assert.Equal(new Vector3(128, 64, 1), ((BoxCollider)link.GetComponent<Collider>()).size);
        Tap("AppLink/Anchor/LinkButton(Clone)");
        Assert.Equal(new[] { "http://api.example/apps/link" }, Application.OpenedURLs);
    }

    [Fact]
    public void AppPanelShowsItsImageOpensTheLinkAndCloses()
    {
        Launch();
        AppPanel panel = Get<AppPanel>("AppPanel");
        // The close button turning active shows the panel has been filled, so the asserts after it
        // see the loaded content.
        Until(() => panel.CloseButton.activeSelf);
        Assert.True(panel.Background.gameObject.activeSelf);
        Assert.Equal(new Vector3(170, 220, -20), panel.CloseButton.transform.localPosition);
        Assert.Equal(400, panel.GetComponentsInChildren<LinkButton>().FirstOrDefault().Sprite.transform.localScale.x);
        Tap("AppPanel/Foreground/LinkButton(Clone)");
        Assert.Equal(new[] { "http://api.example/apps/panel" }, Application.OpenedURLs);
        Tap("AppPanel/Close");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void PullBarBuildsPagesPullsAndPages()
    {
        Launch();
        PullBarPanel pull = Get<PullBarPanel>("PullBar");
        PullBarPageController pages = pull.PageController;
        Until(() => pages.PullButton.activeSelf);
        Assert.Equal(3, pages.PageCount);
        // Page 0 holds an app button and then a link button, in that order.
        Assert.Equal(new[] { "AppButton(Clone)", "LinkButton(Clone)" }, pages.PageParent.GetChild(0).Cast<Transform>().Select(t => t.name));
        // Pages sit 640 apart along x, so page 1 is at 640.
        Assert.Equal(new Vector3(640, 0, 0), pages.PageParent.GetChild(1).localPosition);
        Assert.NotNull(pages.PageParent.GetChild(1).GetComponentsInChildren<Image>().FirstOrDefault());
        // Passing true includes buttons on inactive pages, in hierarchy order.
        LinkButton[] links = pages.GetComponentsInChildren<LinkButton>(true);
        Assert.Equal(new[] { "http://services.example/apps/one/googleplay", "http://services.example/apps/two/googleplay", "http://services.example/news" }, links.Select(b => b.Url));
        Assert.Equal("http://services.example/img/200x120.png", links[1].TextureUrl);
        Tap("Pull");
        Scene.Wait(1f);
        // The first pull moves the bar to y -300 within a second, and the second pull sends it to
        // -600.
        Assert.Equal(-300, pull.PullBar.transform.localPosition.y, 1);
        // A drag of one page width goes one page.
        Host.Press(new Vector2(620, 180));
        // The drag runs from x 620 to -20, 640 px or one page width, in 40 px steps, with a frame
        // after each so the movement registers.
        for (int x = 580; x >= -20; x -= 40)
        {
            Host.Press(new Vector2(x, 180));
            Host.Step();
        }
        Host.Release(new Vector2(-20, 180));
        Scene.Wait(2f);
        Assert.Equal(1, pages.CurrentPage);
        Assert.Equal(-640, pages.PageParent.position.x, 0);
        Assert.Contains("<dot> <dot> <focus> <dot>", Line("PullBar"));
        // Next wraps at the last page: from page 1, two taps give 2 and then 0, and Previous from
        // 0 goes to 2.
        Tap("Next");
        Tap("Next");
        Assert.Equal(0, pages.CurrentPage);
        Tap("Previous");
        Assert.Equal(2, pages.CurrentPage);
        Assert.Contains("<dot> <dot> <dot> <focus>", Line("PullBar"));
        Tap("Pull");
        Scene.Wait(1f);
        Assert.Equal(-600, pull.PullBar.transform.localPosition.y, 1);
    }

    [Fact]
    public void NicoNicoBannerTextureGoesToTheUi()
    {
        Launch();
        NicoNicoUI ui = Get<NicoNicoUI>("NicoTexture");
        Until(() => ui.backgroundTexture != null);
        Assert.Equal(new[] { 256, 64 }, new[] { ui.backgroundTexture.width, ui.backgroundTexture.height });
    }

    [Fact]
    public void PurchaseHistoryReachesTheServer()
    {
        Launch();
        // This message is the same one the native store sends when a purchase completes.
        Host.UnitySendMessage("PurchaseReceiver", "OnPurchaseCompleted", "coin11");
        Until(() => this.server.Histories.Count == 1);
        JsonData history = JsonMapper.ToObject(this.server.Histories.First());
        Assert.Equal("coin11", (string)history["Product"]);
        // Only the yyyy/MM/dd prefix of the date is compared, so the time of day does not matter.
        Assert.StartsWith(DateTime.Now.ToString("yyyy/MM/dd"), (string)history["PurchaseDate"]);
        Assert.Equal(Native.GetModel(), (string)history["Model"]);
        Assert.Equal(Native.GetManufacturer(), (string)history["Manufacturer"]);
        Assert.Equal(this.server.Histories.First(), File.ReadAllText(this.server.HistoryFile).Trim());
    }

    [Fact]
    public void RankingPresentAndInterfaceAnswersAreShown()
    {
        Launch();
        // The debug panel must be showing for Scene.Click to find the OnGUI buttons by label.
        Scene.ShowDebuger();
        Assert.True(Scene.Click("ServiceManager"));
        Assert.True(Scene.Click("Ranking"));
        Until(() => Line("Ranking") == "Ranking: \"01\" \"1200\" \"02\" \"950\" \"03\" \"400\"");
        Assert.Equal(new[] { "100001", "100002", "100003" }, Singleton<GUIGroup>.Instance.Ranking.RankingItems.Select(r => r.UID));

        // The first Daily Present adds one coin. The second is received by the server, as the
        // request count of 2 shows, but after Settle the balance has not grown again.
        int coins = ItemController.Instance.Coin.Value;
        Assert.True(Scene.Click("Daily Present"));
        Until(() => ItemController.Instance.Coin.Value == coins + 1);
        Assert.Equal("x" + (coins + 1), Singleton<GUIGroup>.Instance.HUD.CoinLabel.text);
        Scene.Click("Daily Present");
        Until(() => this.server.Requests.Count(r => r == "daily_present") == 2);
        Settle();
        Assert.Equal(coins + 1, ItemController.Instance.Coin.Value);

        Assert.True(Scene.Click("InterfaceDebuger"));
        Until(() => GUI.Shown.Contains("UserInterface"));
        Assert.Contains("UserName:", GUI.Shown);
        Assert.True(Scene.Click("Submit"));
        // Submit sends the form's defaults, user guest with an empty password, and the request
        // echoed back is drawn as JSON.
        Until(() => GUI.Shown.Contains("{\"Interface\":\"UserInterface\",\"Function\":\"Login\",\"Params\":{\"UserName\":\"guest\",\"Password\":\"\"}}"));
    }

    [Fact]
    public void NothingAndErrorAnswersTakeTheClientsOwnPaths()
    {
        // Each of the four answer files holds a single character instead of usual data.
        string dir = this.server.DataDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "applink.json"), "*");
        File.WriteAllText(Path.Combine(dir, "apppanel.json"), "*");
        File.WriteAllText(Path.Combine(dir, "pullbar.json"), "*");
        File.WriteAllText(Path.Combine(dir, "niconico.json"), "#");
        bool called = false;
        Launch();
        // The callback must not run for an unknown function, as the final assert checks.
        Communications.PrivateServer.Request("UserInterface", "Unknown", null, t => called = true);
        // The wait ends once five requests have arrived and the pull button shows, even without
        // pages.
        Until(() => this.server.Requests.Count == 5 && Get<PullBarPanel>("PullBar").PageController.PullButton.activeSelf);
        Settle();
        // The directory is removed before the asserts, so a failing assert does not leave it
        // behind.
        Directory.Delete(dir, true);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LinkButton>());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        Assert.Equal(0, Get<PullBarPanel>("PullBar").PageController.PageParent.childCount);
        Assert.Null(Get<NicoNicoUI>("NicoTexture").backgroundTexture);
        Assert.False(called);
    }

    [Fact]
    public void AnUnreachableServerStillShowsThePullButton()
    {
        // With the server stopped before launch, every request fails, yet the pull button still
        // appears.
        this.server.Stop();
        Launch();
        Until(() => Get<PullBarPanel>("PullBar").PageController.PullButton.activeSelf);
    }
}
