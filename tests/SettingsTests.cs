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
