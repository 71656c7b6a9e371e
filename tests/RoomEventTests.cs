/*
 * Plays hand-built Chapter01 rooms to check event items: one-shot coins, one of them inside a
 * detail panel, the saved light switch, the curtain and mother scares, the random scare panel, the
 * cat head with a flashlight spot, and an S4 gate. Each room is built through Scene.Chapter after
 * Launch and before Play. Tests that call Restart rebuild the same room, so saved keys are read
 * back against it. Box makes a named sprite with a 100×100×10 box collider so it takes taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomEventTests : GameTest
{
    [Fact]
    public void CoinsFoundInRoomsAreAddedOnceSavedAndShownOnTheHud()
    {
        Launch();
        // The room is kept as an action so the identical room can be built again after Restart.
        System.Action rooms = () => Scene.Chapter("Chapter01", room =>
        {
            S1CoinTouchEventItem coin = Scene.Item<S1CoinTouchEventItem>(room, "Coin_2", -150, 200);
            coin.IsOneShot = true;
            coin.CompletedKey = "CompleteCoin00";
            // The coin hides itself once completed and is one-shot, so a second tap finds nothing.
            coin.OnCompleteHidden = new[] { coin.gameObject };
            EscapeInformation drawer = Scene.Content<EscapeInformation>(Scene.Item<TouchEventItem>(room, "Drawer", 150, 0), "Inside");
            // The drawer's coin lives in the detail content on the UI layer. Its collider lets it
            // be tapped once the detail is open.
            GameObject g = Scene.Obj("Coin_5", drawer.transform, 100, 100);
            g.layer = Scene.UILayer;
            g.AddComponent<BoxCollider>().size = new Vector3(100, 100, 10);
            CoinInDetail found = g.AddComponent<CoinInDetail>();
            found.Method = "OnClick";
            found.Target = g;
            found.SaveKey = "Drawer";
            found.CompletedKey = "CompleteCoin01";
        });
        rooms();
        Play();
        Tap("Coin_2");
        Assert.Contains("\"x2\"", Line("HUD"));
        Assert.Equal("+2", EffectController.Instance.GetComponentsInChildren<CoinCountEffect>()[0].Count.text);
        Assert.False(Scene.Tap("Coin_2"));
        Tap("Drawer");
        Scene.Wait(1f);
        Tap("Coin_5");
        // The HUD total goes 2 + 5 = 7, with se_getcoin played once per coin.
        Assert.Contains("\"x7\"", Line("HUD"));
        Assert.Equal(2, AudioSource.Played.Count(s => s == "se_getcoin"));
        Tap("Detail/Close");
        Scene.Wait(1f);
        Tap("Drawer");
        Scene.Wait(1f);
        // Reopening the drawer no longer shows the found coin.
        Assert.False(Scene.Tap("Coin_5"));
        Restart();
        rooms();
        Play();
        Assert.Contains("\"x7\"", Line("HUD"));
        Assert.Equal("Chapter Chapter01: [Drawer]", Line("Chapter"));
        // After a restart the total is still 7, Coin_2 stays hidden, and both coin keys are saved.
        Assert.Equal(2, PlayerPrefs.GetInt("CompleteCoin00") + PlayerPrefs.GetInt("CompleteCoin01"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    static GameObject Box(string name, Transform parent, float x, float y)
    {
        GameObject g = Scene.Sprite(name, parent, name, x, y).gameObject;
        g.AddComponent<BoxCollider>().size = new Vector3(100, 100, 10);
        return g;
    }

    static void SwitchRoom()
    {
        Scene.Chapter("Chapter01", room =>
        {
            LightOnOffTouchEventItem light = Scene.Item<LightOnOffTouchEventItem>(room, "Switch", -200, 0);
            light.lightController = Scene.Add<Light>("Lamp", room).gameObject.AddComponent<LightController>();
            light.lightController.light = light.lightController.GetComponent<Light>();
            light.lightController.SaveKey = "Lamp";
            // The default intensity and the off intensity are both 0.1.
            light.lightController.defaultIntensity = light.OffIntensity = 0.1f;
            light.LightCollider = Box("Dark", room, 0, -300);
            light.LightObject = Scene.Sprite("Glow", room, "glow", 0, 300).gameObject;
            S5LianziTouchEventItem curtain = Scene.Item<S5LianziTouchEventItem>(room, "Curtain", 0, 0);
            curtain.GuiCount = 1;
            curtain.CompletedKey = "Complete04";
            curtain.Open = new[] { Scene.Sprite("Opened", room, "opened", 0, 100).gameObject };
            curtain.Close = new[] { Scene.Sprite("Closed", room, "closed", 0, 100).gameObject };
            curtain.Normal = Scene.Sprite("Window", room, "window", 0, 100).gameObject;
            curtain.Gui = Scene.Sprite("Ghost", room, "ghost", 0, 100).gameObject;
            curtain.BlackCollider = Box("Black", room, 200, -300);
            // The black collider starts hidden. The first curtain tap brings it out.
            curtain.BlackCollider.SetActive(false);
            S52MotherTimeEventItem mother = Scene.Item<S52MotherTimeEventItem>(room, "Mother", 200, 0);
            mother.Time = 5f;
            mother.Face = Scene.Add<MeshFilter>("Face", room);
            mother.Face.gameObject.SetActive(false);
        });
    }

    [Fact]
    public void LightSwitchIsSavedCurtainShowsTheGhostMotherScaresOnce()
    {
        Launch();
        SwitchRoom();
        Play();
        // At first the dark shade, the switch, the curtain and the mother are all listed.
        Assert.Equal("Chapter Chapter01: [Switch] [Dark] [Curtain] [Mother]", Line("Chapter"));
        Tap("Switch");
        Light lamp = EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<Light>()[0];
        Assert.Equal(1f, lamp.GetComponent<LightController>().intensity);
        // Switching on raises the lamp to 1 and removes the Dark shade.
        Assert.DoesNotContain("[Dark]", Line("Chapter"));
        Tap("Curtain");
        Assert.Contains("[Black]", Line("Chapter"));
        Tap("Curtain");
        Assert.Contains("se_shock", AudioSource.Played);
        // The second curtain tap plays se_shock and saves Complete04.
        Assert.Equal(1, PlayerPrefs.GetInt("Complete04"));
        Scene.Wait(3f);
        Assert.Single(AudioSource.Played, "se_voice_gyaaaa");
        Scene.Wait(10f);
        // The mother's scream plays exactly once, even after ten more seconds.
        Assert.Single(AudioSource.Played, "se_voice_gyaaaa");
        Restart();
        SwitchRoom();
        Play();
        // After restart the lamp is saved as on, so Dark is not listed and the intensity is 1.
        Assert.Equal("Chapter Chapter01: [Switch] [Curtain] [Mother]", Line("Chapter"));
        lamp = EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<Light>()[0];
        Assert.Equal(1f, lamp.intensity);
        Tap("Switch");
        Assert.Equal(0.1f, lamp.GetComponent<LightController>().intensity);
        // Switching off returns the lamp to 0.1 and brings back Dark.
        Assert.Contains("[Dark]", Line("Chapter"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ScarePanelFollowsClosedPanelsOutsideTheFirstRoom()
    {
        Launch();
        // A rate of 100 is used so the scare is expected every time it is allowed.
        Singleton<GUIGroup>.Instance.TerrifyingRate = 100;
        Play();
        Tap("Memo");
        Scene.Wait(1f);
        Tap("Memo/Close");
        Scene.Wait(1f);
        // In the first room, closing a panel brings no scare panel.
        Assert.Null(Line("Terrifying"));
        Tap("Door");
        Scene.Wait(3f);
        Tap("Memo");
        Scene.Wait(1f);
        Tap("Memo/Close");
        Scene.Wait(1f);
        // In Chapter02, closing the memo shows the scare panel with se_ghost, and it leaves after
        // a second.
        Assert.Contains("<shadow>", Line("Terrifying"));
        Assert.Contains("se_ghost", AudioSource.Played);
        Scene.Wait(1f);
        Assert.Null(Line("Terrifying"));
        Assert.Contains("Chapter Chapter02:", Line("Chapter"));
    }

    [Fact]
    public void CatHeadBringsTheHeartbeatFlashlightHeldOnTheSpotShowsTheFace()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            MapController map = room.gameObject.AddComponent<MapController>();
            map.Min = new Vector2(-400, -400);
            // The map bounds are ±400 on both axes.
            map.Max = new Vector2(400, 400);
            Flashlight torch = Scene.Add<Flashlight>("Torch", room);
            torch.IsOn = true;
            torch.light = torch.gameObject.AddComponent<Light>();
            torch.LightCollider = Box("Shade", room, -200, -300);
            torch.LightSprite = Scene.Sprite("Beam", room, "beam", 0, 0).gameObject;
            S22CheckFlashLight spot = Scene.Item<S22CheckFlashLight>(room, "Spot", 200, 0);
            // This is the rectangle the beam has to stay in, for NeedTime 2 s.
            spot.CheckRect = new Rect(100, -100, 300, 100);
            spot.NeedTime = 2f;
            spot.CompletedKey = "Complete01";
            spot.FlashLight = torch.LightSprite;
            spot.FaceMesh = Scene.Add<MeshFilter>("Face", spot.transform);
            spot.Face = spot.FaceMesh.gameObject;
            Scene.Item<S2CatHeadEventItem>(room, "Cat", -200, 300).CatHead = Scene.Add<Animator>("Head", room);
        });
        ItemController.Instance.Items.Add("item_flashlight2");
        Play();
        Transform eye = EscapeGameController.Instance.CurrentChapter.chapterCamera.transform;
        Host.Press(new Vector2(320, 700));
        Host.Step();
        Host.Press(new Vector2(120, 700));
        Host.Step();
        Host.Release(new Vector2(120, 700));
        Scene.Wait(3f);
        // A 200 px drag to the left, from x 320 to x 120, moves the camera to x 200.
        Assert.Equal(200f, eye.position.x, 1);
        Assert.Contains("se_catstep", AudioSource.Played);
        Assert.Contains("se_heart", AudioSource.Played);
        // Before the flashlight is equipped, the Shade is still there and the spot has not fired.
        Assert.Single(Scene.Find("Shade"));
        Assert.DoesNotContain("se_kioku2", AudioSource.Played);
        Tap("Bag");
        Tap("ItemIcon(Clone)");
        Tap("Equip");
        Scene.Wait(1.5f);
        // Equipping the flashlight2 removes the Shade within 1.5 s.
        Assert.Empty(Scene.Find("Shade"));
        Assert.DoesNotContain("se_kioku2", AudioSource.Played);
        Scene.Wait(1f);
        // se_kioku2 plays between 1.5 s and 2.5 s after equipping.
        Assert.Contains("se_kioku2", AudioSource.Played);
        Assert.Equal(0, PlayerPrefs.GetInt("Chapter01SpotIsCompleted"));
        Scene.Wait(2f);
        // The spot's completion is saved under Chapter01SpotIsCompleted only after two more
        // seconds, together with Complete01.
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter01SpotIsCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("Complete01"));
    }

    [Fact]
    public void CheckAllGateWaitsForEveryItemAndClosedPanelsThenGoesOn()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            TouchEventItem note = Scene.Item<TouchEventItem>(room, "Note", -150, 0);
            Scene.Content<EscapeInformation>(note, "Letter");
            TouchEventItem vase = Scene.Item<TouchEventItem>(room, "Vase", 150, 0);
            S4CheckAllEventItem gate = Scene.Item<S4CheckAllEventItem>(room, "Gate", 0, -300);
            gate.EventItems = new EventItem[] { note, vase };
            // The gate waits on both the note and the vase for one second.
            gate.NeedTime = 1f;
        });
        Play();
        Tap("Vase");
        Scene.Wait(2f);
        Tap("Note");
        Scene.Wait(2f);
        Assert.NotNull(Line("Detail"));
        // Both items are tapped, but the note's detail panel is still open, so the gate has not
        // fired.
        Assert.DoesNotContain("se_shower", AudioSource.Played);
        Tap("Detail/Close");
        Scene.Wait(1.5f);
        Assert.Contains("se_shower", AudioSource.Played);
        Assert.Contains("(locked)", Line("Chapter"));
        // Once the panel closes, the gate plays se_shower, locks the chapter and hides the HUD.
        Assert.Null(Line("HUD"));
        Scene.Wait(1f);
        Assert.Contains("The shower turned on by itself.", Line("Text"));
        Scene.Wait(6f);
        Assert.StartsWith("Chapter Chapter02: [Door] ", Line("Chapter"));
        Assert.Equal(1, PlayerPrefs.GetInt("EscapeGameControllerCurrentChapterIndex"));
        // The gate then moves the game to Chapter02 (index 1) and the HUD returns.
        Assert.NotNull(Line("HUD"));
    }
}
