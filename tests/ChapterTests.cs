/*
 * Drives scripted chapters end to end: each test seeds PlayerPrefs where needed, calls Launch,
 * builds rooms with Scene.Chapter and Scene.Item, calls Play, then taps items by name or screen
 * point and runs frames with Scene.Wait. Results are read from the rendered text lines (Line), the
 * AudioSource.Played record, ItemController.Instance and PlayerPrefs, which carry state from step
 * to step. Restart followed by the same chapter builder and Play checks what a saved game brings
 * back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChapterTests : GameTest
{
    static EventItem Item(string name)
    {
        // Finds the item by its GameObject name in the current chapter; First throws when none
        // matches, so a misspelt name fails the test instead of giving null.
        return EscapeGameController.Instance.CurrentChapter.Items.First(i => i.name == name);
    }

    // A box that needs item_key equipped and two touches; when done it shows a lid and starts Next.
    static void Box()
    {
        Scene.Chapter("Chapter01", room =>
        {
            TouchEventItem box = Scene.Item<TouchEventItem>(room, "Box", -150, 0);
            box.TouchCount = 2;
            box.NeedItem = "item_key";
            box.TouchSound = "se_tap";
            box.TouchText = "text_s3light";
            box.CompleteText = "text_s4_shower";
            box.Effect = box.gameObject.AddComponent<TouchPunchScaleEffect>();
            box.Effect.Sprite = box.gameObject;
            // Lid is built inactive and listed in OnCompleteShow, and Next has IsAutoStart off and
            // is listed in OnCompleteStart, so both wait on Box completing.
            GameObject lid = Scene.Item<TouchEventItem>(room, "Lid", 0, -200).gameObject;
            lid.SetActive(false);
            box.OnCompleteShow = new[] { lid };
            TouchEventItem next = Scene.Item<TouchEventItem>(room, "Next", 150, 0);
            next.IsAutoStart = false;
            box.OnCompleteStart = new EventItem[] { next };
        });
    }

    /// <summary>
    /// Seeding the saved inventory before Launch puts item_key in the bag. A tap without it
    /// equipped shows TouchText, plays the sound and runs the punch effect but leaves CurrentCount
    /// at 0; with it equipped, the second tap completes the box.
    /// </summary>
    [Fact]
    public void TouchEventNeedsItsItemCountsTouchesAndIsRestored()
    {
        PlayerPrefs.SetString("ItemControllerItems", "[\"item_key\"]");
        Launch();
        Box();
        Play();
        Tap("Box");
        Scene.Wait(0.1f);
        Assert.Contains("The light turned blue.", Line("Text"));
        Assert.Contains("se_tap", AudioSource.Played);
        Assert.NotEqual(Vector3.one, Scene.Find("Box")[0].transform.localScale);
        Assert.Equal(0, ((TouchEventItem)Item("Box")).CurrentCount);
        Tap("Bag");
        Tap("ItemIcon(Clone)");
        Tap("Equip");
        Scene.Wait(3f);
        Tap("Box");
        Assert.False(Item("Box").IsCompleted);
        Tap("Box");
        Assert.Contains("The shower turned on by itself.", Line("Text"));
        // The bag is back to its plain icon and the inventory is empty: completing the box used up
        // the key.
        Assert.Contains("[Bag <btn_item>]", Line("HUD"));
        Assert.Empty(ItemController.Instance.Items);
        Restart();
        Box();
        Play();
        Assert.Equal("Chapter Chapter01: [Box] [Lid] [Next]", Line("Chapter"));
        Assert.True(Item("Box").IsCompleted);
        Assert.True(Item("Next").IsStart);
    }

    /// <summary>
    /// With Time 4, the clock has not fired 5 seconds in with the bag open, nor 1 second after
    /// closing it, but it has 2 seconds after; Assert.Single then checks that exactly one
    /// se_ashioto was played.
    /// </summary>
    [Fact]
    public void TimedEventFiresOnceAfterItsTimeAndWaitsWhileAPanelIsOpen()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            TimeEventItem clock = Scene.Item<TimeEventItem>(room, "Clock", 0, 0);
            clock.Time = 4;
            clock.CompletedSound = "se_ashioto";
        });
        Play();
        Tap("Bag");
        Scene.Wait(5f);
        Assert.False(Item("Clock").IsCompleted);
        Tap("Bag/Close");
        Scene.Wait(1f);
        Assert.False(Item("Clock").IsCompleted);
        Scene.Wait(1f);
        Assert.True(Item("Clock").IsCompleted);
        Scene.Wait(5f);
        Assert.Single(AudioSource.Played, "se_ashioto");
    }

    [Fact]
    public void TouchCountEventFiresOnTheThirdTapAnywhere()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            TouchCountEventItem knock = Scene.Item<TouchCountEventItem>(room, "Knock", 0, 0);
            knock.ExcuteTouchCount = 3;
            knock.CompletedSound = "se_ashioto";
        });
        Play();
        // Host.Tap sends a raw screen point, not an item by name; the count reaches
        // ExcuteTouchCount 3 on the third tap.
        Host.Tap(new Vector2(10, 500));
        Host.Tap(new Vector2(10, 500));
        Assert.False(Item("Knock").IsCompleted);
        Host.Tap(new Vector2(10, 500));
        Assert.True(Item("Knock").IsCompleted);
        Assert.Contains("se_ashioto", AudioSource.Played);
    }

    [Fact]
    public void ContentsOpenTheirPanels()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            Scene.Content<EscapeInformation>(Scene.Item<TouchEventItem>(room, "Note", -200, 0), "Paper").LocalizeKey = "map";
            Scene.Content<EscapeItem>(Scene.Item<TouchEventItem>(room, "Drawer", 0, 0), "item_key");
            Scene.Content<EscapeSmallGame>(Scene.Item<TouchEventItem>(room, "Safe", 200, 0), "Dial").LocalizeKey = "desc_s2puzzle";
        });
        Play();
        Tap("Note");
        Scene.Wait(1f);
        Assert.Equal("Detail: \"A map of the house.\" [Close]", Line("Detail"));
        // While the detail panel is open the chapter shows as locked, and a tap still spawns the
        // touch effect object.
        Assert.Contains("(locked)", Line("Chapter"));
        Host.Tap(new Vector2(100, 100));
        Assert.NotNull(GameObject.Find("touch(Clone)"));
        Tap("Detail/Close");
        Scene.Wait(1f);
        Assert.Null(Line("Detail"));
        Assert.DoesNotContain("(locked)", Line("Chapter"));
        Tap("Drawer");
        Assert.Contains("<item_key> \"item_key\"", Line("ItemDetail"));
        Assert.Contains("se_itemget", AudioSource.Played);
        Assert.Equal("[\"item_key\"]", PlayerPrefs.GetString("ItemControllerItems"));
        Tap("ItemDetail/Close");
        Scene.Wait(1f);
        Tap("Safe");
        Assert.Contains("Slide the pieces to finish the picture.", Line("Game"));
    }

    /// <summary>
    /// Taps a door, waits 3 seconds for the chapter change, then checks the chapter name, the saved
    /// index and the last sound; the saved index is the chapter number minus one (Chapter02 gives
    /// 1, Chapter12 gives 11).
    /// </summary>
    static void Hop(string door, string to, int index, string sound)
    {
        Tap(door);
        Scene.Wait(3f);
        Assert.StartsWith("Chapter " + to + ":", Line("Chapter"));
        Assert.Equal(index, PlayerPrefs.GetInt("EscapeGameControllerCurrentChapterIndex"));
        Assert.Equal(sound, AudioSource.Played.Last());
    }

    /// <summary>
    /// Plain doors go to the next chapter; the floor stays on Chapter04 until item_key is held, the
    /// toilet stays on Chapter07 with a text until the flashlight is held, and Stairs with Index 6
    /// lands on Chapter07, the same zero-based numbering as the saved index.
    /// </summary>
    [Fact]
    public void DoorsLoadTheNextOrGivenChapter()
    {
        Launch();
        Scene.Chapter("Chapter02", room => Scene.Item<S1EnterDoorEventItem>(room, "Door", 0, 0));
        Scene.Chapter("Chapter03", room => Scene.Item<S1EnterDoorEventItemUnlock>(room, "Door", 0, 0));
        Scene.Chapter("Chapter04", room => Scene.Item<S2EnterFloorEventItem>(room, "Floor", 0, 0).CheckItem = "item_key");
        Scene.Chapter("Chapter05", room => Scene.Item<GotoChapterEventItem>(room, "Stairs", 0, 0).Index = 6);
        Scene.Chapter("Chapter07", room => Scene.Item<S22ToiletTouchEventItem>(room, "Toilet", 0, 0));
        Scene.Chapter("Chapter12", room =>
        {
            S7DoorTouchEventItem wc = Scene.Item<S7DoorTouchEventItem>(room, "WC", 0, 0);
            wc.CheckItem = "item_key";
            wc.CompletePicture = Scene.Obj("Open", wc.transform);
            wc.CompletePicture2 = Scene.Obj("Open2", wc.transform);
            Scene.Content<EscapeSmallGame>(wc, "Lock");
        });
        Play();
        Hop("Door", "Chapter02", 1, "se_door_open");
        Hop("Door", "Chapter03", 2, "se_ashioto");
        Hop("Door", "Chapter04", 3, "se_ashioto");
        Hop("Floor", "Chapter04", 3, "se_ashioto");
        ItemController.Instance.AddItem("item_key");
        Hop("Floor", "Chapter05", 4, "se_ashioto");
        Hop("Stairs", "Chapter07", 6, "se_ashioto");
        Hop("Toilet", "Chapter07", 6, "se_ashioto");
        Assert.Contains("It's too dark to see.", Line("Text"));
        ItemController.Instance.AddItem("item_flashlight");
        Hop("Toilet", "Chapter12", 11, "se_toiret_door");
        // Without the key equipped, WC opens its Lock game; with it equipped, the tap plays
        // se_post_open and uses the key up, leaving only the flashlight, and the next tap returns
        // to Chapter07 and saves ToiletCompleted.
        Tap("WC");
        Assert.NotNull(Line("Game"));
        Tap("Game/Close");
        Scene.Wait(1f);
        Tap("Bag");
        Tap("ItemIcon(Clone)");
        Tap("Equip");
        Scene.Wait(1f);
        Tap("WC");
        Assert.Equal("se_post_open", AudioSource.Played.Last());
        Assert.Equal(new[] { "item_flashlight" }, ItemController.Instance.Items);
        Hop("WC", "Chapter07", 6, "se_toiret_door");
        Assert.Equal(1, PlayerPrefs.GetInt("ToiletCompleted"));
    }

    static string Rooms()
    {
        // One letter per map room: '-' when inactive; otherwise 'r' when red is below 1, 'R' when
        // red is 1 and green is 0, and 'Y' else. A colour (1,0,0) gives R and (1,1,0) gives Y.
        return string.Join(" ", GUIGroup.Instance.Map.Rooms.Select(r => r.gameObject.activeSelf ? (r.color.r < 1 ? "r" : r.color.g == 0 ? "R" : "Y") : "-"));
    }

    [Fact]
    public void MapColoursTheRoomsAndTravels()
    {
        // MapIcon 1 and a saved index of 6 (Chapter07) are set before Launch; the fifth room stays
        // hidden until ToiletCompleted is 1.
        PlayerPrefs.SetInt("MapIcon", 1);
        PlayerPrefs.SetInt("EscapeGameControllerCurrentChapterIndex", 6);
        Launch();
        Play();
        Tap("Map");
        Assert.Equal("R Y Y Y -", Rooms());
        Scene.Wait(0.5f);
        Assert.Equal("r Y Y Y -", Rooms());
        Tap("Living");
        Scene.Wait(3f);
        Assert.StartsWith("Chapter Chapter09:", Line("Chapter"));
        Assert.Equal("se_ashioto", AudioSource.Played.Last());
        PlayerPrefs.SetInt("ToiletCompleted", 1);
        Tap("Map");
        Assert.Equal("Y Y R Y Y", Rooms());
        Tap("Toilet");
        Scene.Wait(3f);
        Assert.StartsWith("Chapter Chapter12:", Line("Chapter"));
        Assert.Equal(11, PlayerPrefs.GetInt("EscapeGameControllerCurrentChapterIndex"));
        Assert.Equal("se_toiret_door", AudioSource.Played.Last());
        Assert.Contains("[Map]", Line("HUD"));
    }
}
