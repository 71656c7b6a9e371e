/*
 * Drives the settings panel by tapping and reading its text line. The tests check that the Sound,
 * Music and Vibrate toggles are saved across Restart, that GoTitle asks for confirmation before
 * returning to the title, how long panel show and hide tweens take, and that sounds play by name
 * only while their switch is on. In the panel's line, buttons appear in brackets and an off switch
 * adds an <off> mark after its button.
 */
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
        // Vibrate is tapped a second time, which turns it back on, so only Sound and Music carry
        // <off> below.
        Tap("Vibrate");
        Tap("Vibrate");
        Assert.Contains("[Sound] <off> [Music] <off> [Vibrate] [Close]", Line("Setting"));
        // Restart rebuilds the game from its saved settings, so the same line afterwards shows the
        // toggles were stored rather than held in memory.
        Restart();
        Play();
        Tap("Setting");
        Assert.Contains("[Sound] <off> [Music] <off> [Vibrate] [Close]", Line("Setting"));
        Tap("GoTitle");
        // No dismisses the question and leaves the settings panel open; only Yes leaves for the
        // title.
        Tap("No");
        Assert.NotNull(Line("Setting"));
        Tap("GoTitle");
        Tap("Yes");
        // Three seconds covers the move to the title, after which the settings, HUD and chapter
        // panels are all gone and only the startup screen shows.
        Scene.Wait(3f);
        Assert.Null(Line("Setting"));
        Assert.Null(Line("HUD"));
        Assert.Null(Line("Chapter"));
        Assert.Contains("[GameStart]", Line("Startup"));
    }

    [Fact]
    public void PanelsShowAndHideUntilTheirLongestTweenThatRuns()
    {
        Launch();
        Play();
        SettingPanel panel = Singleton<GUIGroup>.Instance.Setting;
        // The background alone moves, from MoveFrom to MoveTo.
        PanelAnimation show = panel.ShowAnimation = ScriptableObject.CreateInstance<PanelAnimation>();
        show.Background = new PanelAnimationParameters { EnableMove = true, MoveFrom = new Vector3(0, -100, 5), MoveTo = new Vector3(0, 0, 5), MoveTime = 1f };
        Tap("Setting");
        // The 0.2 s past the one-second move lets the tween end exactly at MoveTo and the panel
        // reach Showed.
        Scene.Wait(1.2f);
        Assert.Equal(new Vector3(0, 0, 5), panel.Background.transform.localPosition);
        Assert.Equal(PanelBase.PanelStatus.Showed, panel.Status);
        // The longest times belong to parts that are off, or to the background's rotation, which never runs.
        panel.HideAnimation = ScriptableObject.CreateInstance<PanelAnimation>();
        // Worked timing: Background rotation (3 s) never runs and its color is not enabled (2 s),
        // and Foreground's move (2 s) is not enabled, so hiding ends after the Foreground color's
        // 0.5 s, well inside the one-second wait.
        panel.HideAnimation.Background = new PanelAnimationParameters { EnableRotation = true, RotationTime = 3f, ColorTime = 2f };
        panel.HideAnimation.Foreground = new PanelAnimationParameters { EnableColor = true, ColorTime = 0.5f, MoveTime = 2f };
        Tap("Close");
        Scene.Wait(1f);
        Assert.Equal(PanelBase.PanelStatus.Hided, panel.Status);
        Assert.False(panel.gameObject.activeSelf);
        // With no background parameters, the show lasts as long as the Foreground scale of 0.5 s;
        // its disabled 2 s color time does not count, so Showed is reached within one second.
        show.Background = null;
        show.Foreground = new PanelAnimationParameters { EnableScale = true, ScaleFrom = new Vector3(0.5f, 0.5f, 1), ScaleTo = Vector3.one, ScaleTime = 0.5f, ColorTime = 2f };
        Tap("Setting");
        Scene.Wait(1f);
        Assert.Equal(PanelBase.PanelStatus.Showed, panel.Status);
    }

    [Fact]
    public void SoundsPlayByNameAndStaySilentWhenOff()
    {
        Launch();
        // AudioSource.Played records clip names in play order, so Last is the most recent sound;
        // the title music starts on launch.
        Assert.Equal("bgm_title", AudioSource.Played.Last());
        Tap("Setting");
        Assert.Equal("se_btn", AudioSource.Played.Last());
        Tap("Sound");
        Tap("Music");
        // The list is cleared only after both switches are off, so anything recorded from here on
        // was played while silenced.
        AudioSource.Played.Clear();
        Tap("Vibrate");
        Tap("Close");
        Assert.Empty(AudioSource.Played);
        Restart();
        // After Restart the title music stays silent, because the Music off state was saved.
        Assert.Empty(AudioSource.Played);
        Tap("Setting");
        Tap("Music");
        // Turning Music back on starts the title track exactly once.
        Assert.Equal(new[] { "bgm_title" }, AudioSource.Played);
        Tap("Sound");
        // A loop with no time runs until it is stopped, however short its clip.
        SoundManager sound = GameManager.Sound;
        // The clip is made 0.5 s long, a quarter of the two-second wait, so a loop that stopped
        // when the clip ended would already be silent.
        sound.SEList.First(c => c.name == "se_btn").length = 0.5f;
        sound.PlayLoopSE(Sounds.se_btn);
        Scene.Wait(2f);
        Assert.True(sound.LoopSEPlayer.isPlaying);
    }
}
