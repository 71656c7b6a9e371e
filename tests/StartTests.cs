/*
 * Tests drive the game through taps, Escape presses and simulated waits, then check each screen by
 * the text that Line returns for it, where null means the screen is closed. Saved state is checked
 * through PlayerPrefs keys and the live controller instances. The tests cover the first run,
 * continuing a save, resetting with a new game, progress kept across a restart, and moving between
 * the pause, settings and result screens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunShowsAlertThenOpeningThenStartsTheGame()
    {
        // The scene is built with no PlayerPrefs set beforehand, so the startup screen shows the
        // first-run Alert instead of a GameStart button.
        Scene.Build();
        Assert.Contains("[Alert]", Line("Startup"));
        Tap("Alert");
        Scene.Wait(1.5f);
        Assert.Contains("One night", Line("Startup"));
        Assert.Contains("bgm_telop", AudioSource.Played);
        // Only after the opening's full wait is GamePlayFlag set to 1 and the startup screen
        // closed.
        Scene.Wait(23f);
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayFlag"));
        Assert.Null(Line("Startup"));
        Assert.StartsWith("Chapter Chapter01", Line("Chapter"));
    }

    [Fact]
    public void ContinueFadesToTheHudAndTheSavedChapter()
    {
        // The chapter index is zero-based: 2 loads the third chapter, Chapter03(Clone).
        PlayerPrefs.SetInt("EscapeGameControllerCurrentChapterIndex", 2);
        Launch();
        Assert.Contains("[GameStart]", Line("Startup"));
        Tap("GameStart");
        // Straight after the tap the fade is running and Startup is still open; it closes only
        // once the 3-second wait ends.
        Assert.Contains("(fading)", Scene.Describe());
        Assert.NotNull(Line("Startup"));
        Scene.Wait(3f);
        Assert.Null(Line("Startup"));
        Assert.Contains("[Bag <btn_item>]", Line("HUD"));
        Transform chapter = EscapeGameController.Instance.ChapterParent.GetChild(0);
        Assert.Equal(1, EscapeGameController.Instance.ChapterParent.childCount);
        Assert.Equal("Chapter03(Clone)", chapter.name);
    }

    [Fact]
    public void NewGameAsksAndKeepsThePaidUnlockAndAchievements()
    {
        PlayerPrefs.SetInt("IsGameAllUnlock", 1);
        Launch();
        Play();
        Tap("Coin_3");
        // Passing the door moves the saved chapter index to 1, and answering No must leave it at
        // 1.
        Tap("Door");
        Scene.Wait(3f);
        Tap("Setting");
        Tap("GoTitle");
        Tap("Yes");
        Scene.Wait(3f);
        Tap("Share");
        Tap("GameNew");
        Assert.Contains("Start a new game?", Line("MessageDialog"));
        Tap("No");
        Assert.Null(Line("MessageDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("EscapeGameControllerCurrentChapterIndex"));
        Tap("GameNew");
        Tap("Yes");
        Scene.Wait(3f);
        // Yes sets the chapter index and coins back to 0, but IsGameAllUnlock and
        // ACHIEVEMENT_ID_14 must still be 1.
        Assert.Contains("[Alert]", Line("Startup"));
        Assert.Equal(0, PlayerPrefs.GetInt("EscapeGameControllerCurrentChapterIndex"));
        Assert.Equal(0, ItemController.Instance.Coin.Value);
        Assert.Equal(1, PlayerPrefs.GetInt("IsGameAllUnlock"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_14"));
    }

    [Fact]
    public void ProgressIsRestoredAfterARestart()
    {
        Launch();
        Play();
        Tap("Coin_3");
        Tap("Flashlight");
        Tap("ItemDetail/Close");
        Tap("Bag");
        Tap("ItemIcon(Clone)");
        Tap("Equip");
        Restart();
        Play();
        Assert.Contains("\"x3\"", Line("HUD"));
        // The Bag button shows the equipped flashlight's "_u" icon, so the equipped item survives
        // the restart as well.
        Assert.Contains("[Bag <item_flashlight_u>]", Line("HUD"));
        Assert.StartsWith("Chapter Chapter01: [Door] ", Line("Chapter"));
        Assert.Equal(new[] { "item_flashlight" }, ItemController.Instance.Items);
        Tap("Door");
        Scene.Wait(3f);
        Restart();
        Play();
        Assert.StartsWith("Chapter Chapter02: [Door] ", Line("Chapter"));
        // A key that was never written returns the default passed in, 7 here.
        Assert.Equal(7, GameManager.Service.GetSaveData("NeverSaved", 7));
    }

    [Fact]
    public void PauseResultAndBackKey()
    {
        Launch();
        Play();
        Tap("GamePause");
        Assert.NotNull(Line("Pause"));
        // While paused the chapter is shown as locked; Resume removes the lock.
        Assert.Contains("(locked)", Line("Chapter"));
        Tap("Resume");
        Assert.Null(Line("Pause"));
        Assert.DoesNotContain("(locked)", Line("Chapter"));
        Tap("GamePause");
        // Escape closes only the open panel, Pause here and Setting below, and leaves the HUD in
        // place.
        Scene.Key(KeyCode.Escape);
        Assert.Null(Line("Pause"));
        Tap("Setting");
        Scene.Key(KeyCode.Escape);
        Assert.Null(Line("Setting"));
        Assert.NotNull(Line("HUD"));
        Tap("GameResult");
        Tap("Retry");
        Scene.Wait(0.5f);
        Assert.Null(Line("Result"));
        Assert.NotNull(Line("HUD"));
        Assert.StartsWith("Chapter Chapter01:", Line("Chapter"));
        Tap("GameResult");
        // GoStartup closes both the HUD and the chapter.
        Tap("GoStartup");
        Assert.NotNull(Line("Startup"));
        Assert.Null(Line("HUD"));
        Assert.Null(Line("Chapter"));
    }
}
