using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void TogglesPersistAndGoTitleAsksFirst()
    {
        Launch();
        Play();
        Tap("Setting");
        Assert.Contains("[Sound] [Music] [Vibrate]", Line("Setting"));
        Tap("Sound");
        Tap("Music");
        Tap("Vibrate");
        Tap("Vibrate");
        Assert.Contains("[Sound] <off> [Music] <off> [Vibrate] [Close]", Line("Setting"));
        Restart();
        Play();
        Tap("Setting");
        Assert.Contains("[Sound] <off> [Music] <off> [Vibrate] [Close]", Line("Setting"));
        Tap("GoTitle");
        Tap("No");
        Assert.NotNull(Line("Setting"));
        Tap("GoTitle");
        Tap("Yes");
        Scene.Wait(3f);
        Assert.Null(Line("Setting"));
        Assert.Null(Line("HUD"));
        Assert.Null(Line("Chapter"));
        Assert.Contains("[GameStart]", Line("Startup"));
    }

    [Fact]
    public void PauseResultAndBackKey()
    {
        Launch();
        Play();
        Tap("GamePause");
        Assert.NotNull(Line("Pause"));
        Assert.Contains("(locked)", Line("Chapter"));
        Tap("Resume");
        Assert.Null(Line("Pause"));
        Assert.DoesNotContain("(locked)", Line("Chapter"));
        Tap("GamePause");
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
        Tap("GoStartup");
        Assert.NotNull(Line("Startup"));
        Assert.Null(Line("HUD"));
        Assert.Null(Line("Chapter"));
    }

    [Fact]
    public void SoundsPlayByNameAndStaySilentWhenOff()
    {
        Launch();
        Assert.Equal("bgm_title", AudioSource.Played.Last());
        Tap("Setting");
        Assert.Equal("se_btn", AudioSource.Played.Last());
        Tap("Sound");
        Tap("Music");
        AudioSource.Played.Clear();
        Tap("Vibrate");
        Tap("Close");
        Assert.Empty(AudioSource.Played);
        Restart();
        Assert.Empty(AudioSource.Played);
        Tap("Setting");
        Tap("Music");
        Assert.Equal(new[] { "bgm_title" }, AudioSource.Played);
    }
}
