/*
 * Plays the game's final room through to the end. LastRoom builds Chapter01 with a torch, a mouse
 * item watched by an S6CheckAllEventItem gate, and the girl item, whose ending screen is a
 * PanelBase plus EndingPanel on the UI layer. The test sets Complete00 to Complete10 before
 * launch, and the mouse's CompletedKey is Complete11. It then gives the player the cat item and
 * plays the room as a player would. It checks the gate's lock and sound, the share text, the
 * achievement keys, the opened links, the sequel dialog and the return to the title.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
    // The last room: a gate (S6CheckAllEventItem) waits for the mouse; holding the cat then plays
    // the ending, whose screen (PanelBase + EndingPanel on the UI layer) ends in the sequel dialog.
    static void LastRoom()
    {
        Scene.Chapter("Chapter01", room =>
        {
            room.gameObject.AddComponent<MapController>();
            Flashlight torch = Scene.Add<Flashlight>("Torch", room);
            torch.light = torch.gameObject.AddComponent<Light>();
            torch.LightCollider = Scene.Obj("Shade", room);
            torch.LightCollider.AddComponent<BoxCollider>();
            torch.LightSprite = Scene.Obj("Beam", room);
            TouchEventItem mouse = Scene.Item<TouchEventItem>(room, "Mouse", -150, 0);
            mouse.CompletedKey = "Complete11";
            S6CheckAllEventItem gate = Scene.Item<S6CheckAllEventItem>(room, "Gate", 150, -300);
            gate.EventItems = new EventItem[] { mouse };
            gate.NeedTime = 1f;
            gate.light = torch;
            gate.Mouse = mouse;
            S6FindGirlTimeEventItem girl = Scene.Item<S6FindGirlTimeEventItem>(room, "Girl", 150, 0);
            girl.NeedTime = 1f;
            girl.light = torch;
            girl.CheckAllEventItem = gate;
            girl.EndingSound = Scene.Add<AudioSource>("EndingSound", room);
            girl.Eye1 = Scene.Add<MeshFilter>("Eye1", room);
            girl.Eye2 = Scene.Add<MeshFilter>("Eye2", room);
            girl.Blood = Scene.Sprite("Blood", room, "blood", 0, 0);
            girl.Blood1 = Scene.Sprite("Blood1", room, "blood", 0, 0);
            foreach (string part in new[] { "Girl", "Hand", "HandKirei", "Cat", "UserEye", "UserEyeUp", "UserEyeBottom", "LightObject" })
            {
                // Each name must match a public field of S6FindGirlTimeEventItem exactly, since
                // GetField returns null for an unknown name and SetValue would then throw. Each
                // field gets a new child object under the girl.
                typeof(S6FindGirlTimeEventItem).GetField(part).SetValue(girl, Scene.Obj(part, girl.transform));
            }
            // The chained assignment stores the same new object in girl.Ending and in end, placed
            // at depth 600.
            GameObject end = girl.Ending = Scene.Obj("Ending", room, 0, 0, 600);
            end.layer = Scene.UILayer;
            PanelBase screen = end.AddComponent<PanelBase>();
            // The mask is the single bit of the UI layer, so the panel only works with that layer.
            // Status starts as Showed.
            screen.LayerMask = 1 << Scene.UILayer;
            screen.Status = PanelBase.PanelStatus.Showed;
            EndingPanel panel = end.AddComponent<EndingPanel>();
            panel.texture = new Texture2D(1, 1);
            panel.ShareMessage = Scene.Add<UILabel>("Share", end.transform, 0, 300);
            girl.EndingLabel = Scene.Text("Credits", end.transform, "THE END", 0, -700).gameObject;
            // The collider array keeps button order: GoTitle first, then Twitter.
            girl.Colliders = new[] { Scene.Btn("GoTitle", end.transform, -80, -300), Scene.Btn("Twitter", end.transform, 80, -300) }.Select(b => b.GetComponent<BoxCollider>()).ToArray();
            // The dialog camera sits at depth -1100, uses orthographic size 480 and renders only
            // the UI layer, which is the layer the ending object uses.
            girl.DialogCamera = Scene.Add<Camera>("DialogCamera", end.transform, 0, 0, -1100);
            girl.DialogCamera.orthographicSize = 480;
            girl.DialogCamera.cullingMask = 1 << Scene.UILayer;
        });
    }

    [Fact]
    public void HoldingTheCatPlaysTheEndingWithCompletionSharesAndBackToTitle()
    {
        for (int i = 0; i < 11; i++)
        {
            // The "00" format pads to two digits, so i = 3 gives Complete03. The loop covers
            // Complete00 to Complete10.
            PlayerPrefs.SetInt("Complete" + i.ToString("00"), 1);
        }
        Launch();
        LastRoom();
        // The cat is added after the room is built and before Play, so it is in the bag when the
        // game starts.
        ItemController.Instance.Items.Add("item_cat03");
        Play();
        Tap("Mouse");
        Scene.Wait(2f);
        // While the gate runs, the HUD is hidden and the chapter line reads locked.
        Assert.Null(Line("HUD"));
        Assert.Contains("(locked)", Line("Chapter"));
        Scene.Wait(18f);
        Assert.Contains("se_eat2", AudioSource.Played);
        // After the gate finishes, the chapter line lists only Shade, Gate and Girl. The Mouse
        // entry is gone.
        Assert.Equal("Chapter Chapter01: [Shade] [Gate] [Girl]", Line("Chapter"));
        Tap("Bag");
        Tap("ItemIcon(Clone)");
        Tap("Equip");
        Scene.Wait(27f);
        // Eleven keys set up front plus Complete11 from the mouse are expected to read as 100%.
        Assert.Equal("You found 100% of the secrets.", EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<EndingPanel>()[0].ShareMessage.text);
        Assert.Equal(1, PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_ALL_COMPLETED"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_PLACEHOLDER"));
        Tap("Twitter");
        // The link carries "100%25", the URL-encoded form of "100%".
        Assert.Contains("100%25", Application.OpenedURLs.Last());
        Scene.Wait(11f);
        Assert.Contains("The story goes on in the sequel.", Line("MessageDialog"));
        // While the sequel dialog is up, GoTitle cannot be tapped. It works again once Yes closes
        // the dialog.
        Assert.False(Scene.Tap("GoTitle"));
        Tap("Yes");
        Assert.Contains("com.example.sequel", Application.OpenedURLs.Last());
        Tap("GoTitle");
        Scene.Wait(3f);
        // Going back to the title saves GameCleared as 1 and leaves no chapter on screen.
        Assert.Equal(1, PlayerPrefs.GetInt("GameCleared"));
        Assert.Null(Line("Chapter"));
        Assert.DoesNotContain("[GameStart]", Line("Startup"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }
}
