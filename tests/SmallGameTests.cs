/*
 * Builds small puzzles into Chapter01 with Scene helpers before Play, then drives them by taps and
 * drags and reads the game panel's text line. The puzzles are a light board, a sliding puzzle
 * whose order is saved, a four-piece puzzle that needs an equipped item, an unlock paid for with
 * coins, a safe with wrapping digits, and the lock, password and match games started from the HUD.
 * Board and TapPiece both read the line's "[Name(Clone) <picture> @x,y]" entries, the first to
 * shorten each piece to its picture and the second to tap a piece at its printed screen point.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SmallGameTests : GameTest
{
    static T Game<T>() where T : EscapeSmallGame
    {
        // The cast throws if the panel's current game is of another type.
        return (T)GUIGroup.Instance.Game.it;
    }

    // The game panel's line with each piece as its picture alone.
    static string Board()
    {
        // For example, "[Light(Clone) <light_off> @200,480]" becomes "<light_off>"; entries in any
        // other form are left as they are.
        return Regex.Replace(Line("Game"), @"\[\w+\(Clone\) (<\w+>) @\d+,\d+\]", "$1");
    }

    // Taps the nth piece (from 0) whose picture matches, at the screen point show prints for it.
    static void TapPiece(string picture, int n = 0)
    {
        // Matches[n] throws if fewer than n+1 pieces match, and Groups[1] is the "x,y" text,
        // passed to Drag as a single-point path, which acts as a tap.
        Assert.True(Scene.Drag(new[] { Regex.Matches(Line("Game"), "<" + picture + @"> @(\d+,\d+)\]")[n].Groups[1].Value }));
    }

    static void TapLight(int x)
    {
        // x counts lights of either state from the left, in the order the line prints them.
        TapPiece(@"light_\w+", x);
    }

    static void TapTile(int number)
    {
        TapPiece("piece" + number);
        // The 0.6 s wait lets the slide finish before the next tap or assert.
        Scene.Wait(0.6f);
    }

    [Fact]
    public void LightBoardLightsNeighboursOpensTheDoorAndStaysSolved()
    {
        Launch();
        Scene.Chapter("Chapter01", room => Scene.LightBoard(room, "Board", 3, 1));
        Play();
        Tap("Board");
        Assert.Contains("[Light(Clone) <light_off> @200,480] [Light(Clone) <light_off> @320,480] [Light(Clone) <light_off> @440,480] <door_close>", Line("Game"));
        // On the 3 by 1 board, a tap toggles the light and its neighbours. Light 0 gives on on
        // off, a second tap on 0 brings back off off off, and light 1 then lights 1, 0 and 2
        // together, which solves the board.
        TapLight(0);
        Assert.Contains("<light_on> <light_on> <light_off>", Board());
        TapLight(0);
        TapLight(1);
        Assert.Contains("se_switch3", AudioSource.Played);
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter01BoardLightIsCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("CgkIjZrMlNcTEAIQFQ"));
        Scene.Wait(1f);
        // A second after solving, the door opens and a paper appears; a solved board shows no
        // Unlock button.
        Assert.Contains("<light_on> <light_on> <light_on> <door_open> [Paper]", Board());
        Assert.DoesNotContain("[Unlock]", Line("Game"));
        Tap("Paper");
        Assert.Contains("<paper_note>", Line("Detail"));
        Assert.Contains("se_darkatmosphere", AudioSource.Played);
        Tap("Detail/Close");
        Scene.Wait(1f);
        Tap("Game/Close");
        Scene.Wait(2f);
        Assert.Contains("se_voice_gyaaaa", AudioSource.Played);
        Scene.Wait(3f);
        Tap("Board");
        Scene.Wait(0.5f);
        TapLight(2);
        // After the panel is opened again, tapping light 2 changes nothing, because the solved
        // board no longer responds.
        Assert.Contains("<light_on> <light_on> <light_on> <door_open> [Paper]", Board());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void SlidingPuzzleLoadsSlidesSavesOnHideAndSolves()
    {
        Launch();
        Scene.Chapter("Chapter01", room => Scene.Slider(room, "Picture"));
        Play();
        Tap("Picture");
        // Tile 15 is the gap. On a 4×4 grid, a tap on any tile in the gap's row or column slides
        // every tile between them, while other taps move nothing.
        Assert.Equal(new[] { 1, 14, 5, 3, 0, 2, 9, 6, 8, 11, 12, 7, 13, 4, 10, 15 }, Game<PuzzleController>().UserData);
        TapTile(14);
        Assert.Contains("se_partslide", AudioSource.Played);
        // Tile 14 is at index 1, in neither the gap's row nor its column (index 15), so the order
        // is unchanged, though the slide sound still plays.
        Assert.Equal(15, Game<PuzzleController>().UserData[15]);
        Assert.Contains("[Tile(Clone) <piece7> @455,435]", Line("Game"));
        TapTile(7);
        Assert.Contains("[Tile(Clone) <piece7> @455,345]", Line("Game"));
        // Tile 7 has moved to index 15 and the gap to 11, and tile 8 at index 8 shares its row, so
        // 8, 11 and 12 all shift right and the gap lands at 8, as the saved string shows.
        TapTile(8);
        Assert.Contains("Slide the pieces", Line("Game"));
        Tap("Game/Close");
        // Closing the panel saves the order as comma-separated values under the chapter and object
        // name.
        Assert.Equal("1,14,5,3,0,2,9,6,15,8,11,12,13,4,10,7", PlayerPrefs.GetString("Chapter01PicturePuzzle"));
        Assert.Equal(0, PlayerPrefs.GetInt("Chapter01PictureIsCompleted"));
        Scene.Wait(1f);
        // The gap is placed at index 12, so tapping tile 14 at index 15 slides 12, 13 and 14 left
        // and gives 0 to 15 in order, which solves the puzzle.
        PlayerPrefs.SetString("Chapter01PicturePuzzle", "0,1,2,3,4,5,6,7,8,9,10,11,15,12,13,14");
        Tap("Picture");
        TapTile(14);
        Assert.Equal(Enumerable.Range(0, 16), Game<PuzzleController>().UserData);
        Assert.DoesNotContain("[Unlock]", Line("Game"));
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter01PictureIsCompleted"));
        Tap("Game/Close");
        Scene.Wait(1f);
        Tap("Picture");
        Assert.DoesNotContain("[Unlock]", Line("Game"));
    }

    [Fact]
    public void FourPiecePuzzleOpensOnlyWithThePieceEquipped()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            Scene.ShoesBox(room, "ShoesBox");
            Scene.Content<EscapeItem>(Scene.Item<TouchEventItem>(room, "Piece", 150, 200), "item_piece");
        });
        // The saved order is set before Play, so the puzzle opens in that order.
        PlayerPrefs.SetString("Chapter01ShoesBoxNeed4", "0,1,3,2,4,5,6,7,8,9,10,11,12,13,14,15");
        Play();
        Tap("OpenRight");
        Tap("Close");
        Tap("Puzzle");
        Scene.Wait(0.1f);
        Assert.Contains("Slide the pieces", Line("Game"));
        Tap("piece2");
        Scene.Wait(0.6f);
        // Without the piece the door stays closed after the move, and the line reports the missing
        // piece.
        Assert.Contains("<door_close> \"One piece is missing.\"", Line("Game"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_S2_NEED4"));
        Tap("Game/Close");
        Scene.Wait(1f);
        Tap("Piece");
        Tap("ItemDetail/Close");
        Tap("Bag");
        Tap("ItemIcon(Clone)");
        Tap("Equip");
        Scene.Wait(1f);
        Tap("Puzzle");
        Scene.Wait(3f);
        Assert.Contains("<piece3> <door_open> [Paper]", Line("Game"));
        // Using the equipped piece removes it from the items.
        Assert.Empty(ItemController.Instance.Items);
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter01ShoesBoxNeed4IsCompleted"));
        Tap("Paper");
        Assert.Contains("<paper_note>", Line("Detail"));
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter5Controller"));
    }

    [Fact]
    public void UnlockSpendsCoinsOnYesAndOffersTheShopWhenShort()
    {
        Launch();
        Scene.Chapter("Chapter01", room =>
        {
            // A CoinToUnlock of 3 adds an Unlock button with the price to the game panel.
            Scene.LightBoard(room, "Board", 3, 1).CoinToUnlock = 3;
            CoinTouchEventItem coin = Scene.Item<CoinTouchEventItem>(room, "Coin_3", 0, 200);
            coin.IsOneShot = true;
            // The coin can be collected once and hides itself afterwards, so Coin_3 gives exactly
            // three coins.
            coin.OnCompleteHidden = new[] { coin.gameObject };
        });
        Play();
        Tap("Board");
        Assert.Contains("[Unlock] \"Solve for 3 coins\"", Line("Game"));
        Tap("Unlock");
        Assert.Contains("Not enough coins", Line("MessageDialog"));
        Tap("Yes");
        Assert.NotNull(Line("Shop2"));
        Tap("Shop2/Close");
        Scene.Wait(1f);
        Tap("Game/Close");
        Scene.Wait(1f);
        Tap("Coin_3");
        Tap("Board");
        Tap("Unlock");
        Assert.Contains("Use 3 coins", Line("MessageDialog"));
        Tap("No");
        // No spends nothing, so all three coins remain.
        Assert.Equal(3, ItemController.Instance.Coin.Value);
        Tap("Unlock");
        Tap("Yes");
        Assert.Contains("se_getmoney", AudioSource.Played);
        // Yes spends the three coins, leaving x0, and 2.5 s later the board shows solved.
        Assert.Contains("\"x0\"", Line("HUD"));
        Scene.Wait(2.5f);
        Assert.Contains("<light_on> <light_on> <light_on> <door_open> [Paper] [Close]", Board());
        Restart();
        Play();
        // After Restart the balance is still 0, so the spend was saved.
        Assert.Contains("\"x0\"", Line("HUD"));
    }

    [Fact]
    public void SafeDigitsWrapAndPersistAndTheRightCodeOpensThePasswordBox()
    {
        Launch();
        // The code is 012 and the digits start at 9, 0 and 0.
        Scene.Chapter("Chapter01", room => Scene.Safe(room, "012", 9, 0, 0));
        Play();
        Tap("Safe");
        Scene.Wait(0.1f);
        Assert.Contains("[Number1] \"9\" [Number2] \"0\" [Number3] \"0\"", Line("Detail"));
        Tap("Number1");
        Tap("Number2");
        // Each tap adds one and wraps from 9 to 0, so 9, 0, 0 becomes 0, 1, 1; the reopened panel
        // shows the digits were kept.
        Tap("Number3");
        Tap("Detail/Close");
        Scene.Wait(1f);
        Tap("Safe");
        Scene.Wait(0.1f);
        Assert.Contains("[Number1] \"0\" [Number2] \"1\" [Number3] \"1\"", Line("Detail"));
        Assert.DoesNotContain("[Open]", Line("Chapter"));
        // The third digit goes from 1 to 2, matching 012, which opens the safe and adds an Open
        // button to the chapter.
        Tap("Number3");
        Assert.Contains("[Number1] \"0\" [Number2] \"1\" [Number3] \"2\"", Line("Detail"));
        Assert.Contains("se_keyopen", AudioSource.Played);
        Assert.Contains("[Open]", Line("Chapter"));
        Tap("Detail/Close");
        Scene.Wait(1f);
        Tap("Open");
        // Open can be used once, after which it is gone.
        Assert.DoesNotContain("[Open]", Line("Chapter"));
    }

    [Fact]
    public void HudStartsTheLockPasswordAndMatchPrototypes()
    {
        Launch();
        Scene.Chapter("Chapter01", room => { });
        Play();
        EscapeGameController escape = EscapeGameController.Instance;
        Tap("ShowLockController");
        GameObject key = Scene.Find("Key").Single();
        Vector3 start = key.transform.position;
        Scene.Drag(key, Scene.Find("Obstacle").Single());
        key = Scene.Find("Key").Single();
        // A key dropped on the obstacle while it still moves goes back to where it started.
        Assert.Equal(start, key.transform.position);
        Scene.Drag(key, Scene.Find("Door").Single());
        Assert.True(escape.LockGame.GetComponentsInChildren<LockObstacle>().Single().IsStop);
        Scene.Drag(key, Scene.Find("Obstacle").Single());
        // Once the door has stopped the obstacle, a drop on the obstacle no longer moves the key
        // back.
        Assert.Same(key, Scene.Find("Key").Single());
        Assert.False(escape.LockGame.IsClear);
        Scene.Drag(key, Scene.Find("Target").Single());
        Assert.True(escape.LockGame.IsClear);
        Tap("ShowPasswordController");
        Tap("ShowPasswordController");
        // A second tap on the button does not add another password item.
        Assert.Single(escape.PasswordGame.GetComponentsInChildren<PasswordItem>());
        Tap("ShowMatchController");
        Tap("Wrong");
        // A wrong answer does not raise AnswerCount.
        Assert.Equal(0, escape.MatchGame.AnswerCount);
        Tap("Answer1");
        Tap("Answer1");
        // Answer1 tapped twice is not enough to log Clear; Answer2 after it is.
        Assert.DoesNotContain("Clear", Host.Log);
        Tap("Answer2");
        Assert.Contains("Clear", Host.Log);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }
}
