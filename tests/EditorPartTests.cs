/*
 * Exercises editor parts through raw input helpers (Drag over point lists, Tilt, Wheel, TypeText)
 * and checks each part's one-line state, read back with Line.
 */
using UnityEngine;
using Xunit;

public class EditorPartTests : GameTest
{
    [Fact]
    public void WindowPicturePansWithTheDragWithinItsRange()
    {
        PlayerPrefs.SetInt("EscapeGameControllerCurrentChapterIndex", 1);
        Launch();
        Play();
        Tap("Window");
        Assert.Equal("InnerRoom: Wide at 0,0", Line("InnerRoom"));
        // A 100-pixel drag left moves the picture to -100; the next 320-pixel drag would give
        // -420, but the position stops at -200.
        Assert.True(Scene.Drag(new[] { "320,480", "220,480" }));
        Assert.Equal("InnerRoom: Wide at -100,0", Line("InnerRoom"));
        Assert.True(Scene.Drag(new[] { "320,480", "0,600" }));
        Assert.Equal("InnerRoom: Wide at -200,0", Line("InnerRoom"));
    }

    [Fact]
    public void TiltPullsTheMarbleNoFurtherThanItsRadius()
    {
        Launch();
        Play();
        Assert.Equal("GravityChecker: Marble at 0,0", Line("GravityChecker"));
        // Tilt (1,0) moves the marble 8 at once and 64 after a second, where it stops at its
        // radius.
        Assert.True(Scene.Tilt("1,0"));
        Assert.Equal("GravityChecker: Marble at 8,0", Line("GravityChecker"));
        Scene.Wait(1f);
        Assert.Equal("GravityChecker: Marble at 64,0", Line("GravityChecker"));
    }

    [Fact]
    public void CameraViewMovesItsTargetPansOnTheMiddleButtonAndZoomsOnTheWheel()
    {
        Launch();
        Assert.True(Scene.Drag(new[] { "320,480", "420,580" }));
        Assert.Equal("CameraController: Camera at 12000,0 size 480, Target at 12100,100", Line("CameraController"));
        // A middle-button drag of 100 to the left moves the camera 100 right and leaves the target
        // in place; one wheel step shrinks the size from 480 to 432, a tenth.
        Assert.True(Scene.Drag(new[] { "middle", "320,480", "220,480" }));
        Assert.Equal("CameraController: Camera at 12100,0 size 480, Target at 12100,100", Line("CameraController"));
        Scene.Wheel(1f);
        Assert.Equal("CameraController: Camera at 12100,0 size 432, Target at 12100,100", Line("CameraController"));
    }

    [Fact]
    public void TextBoxShowsTheTrimmedTypedTextOrItsPlaceholder()
    {
        Launch();
        Play();
        Tap("Notebook");
        Assert.Contains("[TextBox] \"Tap to write\"", Line("Detail"));
        Tap("TextBox");
        Assert.True(Scene.TypeText("  hello  "));
        Assert.Contains("[TextBox] \"hello\" [Close]", Line("Detail"));
        Assert.Contains("TextBox: hello", Host.Log);
        Tap("TextBox");
        // Typed text is trimmed, and empty text brings back the placeholder.
        Assert.True(Scene.TypeText(""));
        Assert.Contains("[TextBox] \"Tap to write\" [Close]", Line("Detail"));
    }
}
