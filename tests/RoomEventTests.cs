using System.Linq;
using UnityEngine;
using Xunit;

public class RoomEventTests : GameTest
{
    [Fact]
    public void CoinsFoundInRoomsAreAddedOnceSavedAndShownOnTheHud()
    {
        Launch();
        System.Action rooms = () => Scene.Chapter("Chapter01", room =>
        {
            S1CoinTouchEventItem coin = Scene.Item<S1CoinTouchEventItem>(room, "Coin_2", -150, 200);
            coin.IsOneShot = true;
            coin.CompletedKey = "CompleteCoin00";
            coin.OnCompleteHidden = new[] { coin.gameObject };
            EscapeInformation drawer = Scene.Content<EscapeInformation>(Scene.Item<TouchEventItem>(room, "Drawer", 150, 0), "Inside");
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
        Assert.Contains("\"x7\"", Line("HUD"));
        Assert.Equal(2, AudioSource.Played.Count(s => s == "se_getcoin"));
        Tap("Detail/Close");
        Scene.Wait(1f);
        Tap("Drawer");
        Scene.Wait(1f);
        Assert.False(Scene.Tap("Coin_5"));
        Restart();
        rooms();
        Play();
        Assert.Contains("\"x7\"", Line("HUD"));
        Assert.Equal("Chapter Chapter01: [Drawer]", Line("Chapter"));
        Assert.Equal(2, PlayerPrefs.GetInt("CompleteCoin00") + PlayerPrefs.GetInt("CompleteCoin01"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }
}
