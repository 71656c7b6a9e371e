// Debug screens: the Debuger and its OnGUI windows, the Facebook and GUI debug panels.
using System;
using System.Diagnostics;
using System.Linq;
using jp.tortatra.services.social.facebook;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds one instance per test and disposes it afterwards. The this.Dispose() inside binds
/// to a Dispose inherited from GameTest, not to this explicit interface method, so it does not
/// recurse.
/// </summary>
public class DebugTests : GameTest, IDisposable
{
    GameServer server;

    void IDisposable.Dispose()
    {
        // Redirect is static, so clearing it makes later tests' placeholder hosts fail at once
        // instead of reaching a stopped server.
        WWW.Redirect = null;
        if (this.server != null)
        {
            this.server.Stop();
        }
        this.Dispose();
    }

    // The server stand-in on a free port, the game's placeholder hosts sent to it.
    void Serve()
    {
        this.server = new GameServer();
        // Start with no port takes a free loopback port, so tests need no fixed port.
        this.server.Start();
        WWW.Redirect = this.server.Url;
    }

    // Frames run until the answer came (real HTTP takes real time).
    static void Until(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Runs up to 5 seconds of frames, 5 ms apart; done() is checked once more after the loop,
        // so a timeout fails the assertion.
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            Host.Step();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }

    static void Click(string label)
    {
        // The debuger is shown again before every click, and the assertion fails when no control
        // with that label was drawn.
        Scene.ShowDebuger();
        Assert.True(Scene.Click(label), label + " is not drawn");
    }

    [Fact]
    public void DebugerListsOpensAndClosesItsWindows()
    {
        Launch();
        Assert.DoesNotContain("InterfaceDebuger", GUI.Shown);
        Scene.ShowDebuger();
        Host.Step();
        Assert.Contains("InterfaceDebuger", GUI.Shown);
        // The shop window would pass the full-game purchase check: `debug` leaves it out.
        Assert.DoesNotContain("ShopDebuger", GUI.Shown);
        Click("InterfaceDebuger");
        Click("GameCenterDebuger");
        Assert.Contains("Interface Debuger", GUI.Shown);
        Assert.Contains("Game Center Debuger", GUI.Shown);
        Click("X");
        Host.Step();
        Assert.DoesNotContain("Interface Debuger", GUI.Shown);
        Assert.Contains("Game Center Debuger", GUI.Shown);
    }

    [Fact]
    public void ShopWindowCompletesEachProductThroughThePurchaseReceiver()
    {
        Launch();
        Scene.ShowDebuger();
        Debuger debuger = UnityEngine.Object.FindObjectOfType<Debuger>();
        // ShopDebuger is attached to the debuger's Children by hand, since the default list leaves
        // it out; buying coin5 and coin2 then gives 5 + 2 = 7 coins.
        debuger.Children.Add(Scene.Obj("ShopDebuger", debuger.transform).AddComponent<ShopDebuger>().gameObject);
        Click("ShopDebuger");
        Assert.Contains("unlock 0", GUI.Shown);
        Click("coin5 0");
        Click("coin2 0");
        Assert.Equal(7, ItemController.Instance.Coin.Value);
    }

    [Fact]
    public void InterfaceDebugerSubmitsTheChosenInterface()
    {
        Launch();
        Serve();
        Click("InterfaceDebuger");
        Until(() => GUI.Shown.Contains("Login"));
        Click("UserInterface");
        Click("DebugInterface");
        Assert.Contains("GetDebugInfo", GUI.Shown);
        // Submitting DebugInterface.GetDebugInfo makes the server reply with its interface list,
        // whose first entry is UserInterface, drawn once Responce appears.
        Click("Submit");
        Until(() => GUI.Shown.Contains("Responce"));
        Assert.Contains(GUI.Shown, s => s.StartsWith("{\"List\":[{\"Name\":\"UserInterface\""));
    }

    [Fact]
    public void FacebookDebugPanelRowsShowProfilesAndDeleteRequestsWhenTapped()
    {
        // FacebookNative is reset before Launch, so the three friends and two app requests the
        // assertions count start from a reset state.
        FacebookNative.Reset();
        Launch();
        Scene.ShowDebuger();
        FacebookDebugPanel panel = UnityEngine.Object.FindObjectOfType<FacebookDebeger>().Panel;
        Click("FacebookDebeger");
        Click("Login");
        Click("GetFriends");
        Click("ShowProfile");
        Scene.Wait(0.1f);
        Transform users = panel.UsersGrid.transform;
        Assert.Equal(3, users.childCount);
        Assert.True(Scene.Tap(users.GetChild(1).gameObject));
        Assert.Equal("SuzukiJiro 55", panel.UserName.text + " " + panel.Score.text);
        Assert.Contains("\"SuzukiJiro\" \"100003\" \"YES\" \"55\"", Line("FacebookDebugPanel"));
        Click("GetAppRequest");
        Click("ShowAppRequests");
        Scene.Wait(0.1f);
        // Showing the requests hides the users grid; deleting the first of two requests leaves
        // only 5002 and a single row.
        Assert.False(users.gameObject.activeInHierarchy);
        Transform requests = panel.MessageGrid.transform;
        Assert.Equal(2, requests.childCount);
        Assert.True(Scene.Tap(requests.GetChild(0).Find("Delete").gameObject));
        Scene.Wait(0.2f);
        Assert.Equal(new[] { "5002" }, FacebookNative.AppRequests.Keys);
        Assert.Equal("Try this room.", requests.GetChild(0).GetComponent<FacebookAppRequestsItem>().Message.text);
        Assert.Equal(1, requests.childCount);
    }

    [Fact]
    public void GuiDebugPanelTogglesSavesAndResetsAll()
    {
        Launch();
        Play();
        Tap("ShowDebugPanel");
        // The coin value set here survives Restart, and Initialize quits and deletes GamePlayFlag
        // from PlayerPrefs.
        ItemController.Instance.Coin.Value = 7;
        Tap("AddDiamond");
        Tap("ShowDebugPanel");
        Assert.Empty(Scene.Find("AddDiamond"));
        Restart();
        Assert.Equal(7, ItemController.Instance.Coin.Value);
        Tap("ShowDebugPanel");
        Tap("Initialize");
        Assert.True(Host.Quitted);
        Assert.False(PlayerPrefs.HasKey("GamePlayFlag"));
    }
}
