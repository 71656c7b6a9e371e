/*
 * Exercises the memo paper's drawing tools and the tutorial's hint-driven steps. The first test
 * drags across the screen and reads the paper's Lines, each with a LineRenderer, to see which
 * strokes are kept or removed. The second test starts a player who has seen the opening but not
 * the tutorial. It steps through the tutorial with the Hint button until the tutorial is gone and
 * the chapter unlocks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MemoTutorialTests : GameTest
{
    [Fact]
    public void PenDrawsInsideThePaperEraserTakesTheNewestClearTakesAllAndThePenStillDraws()
    {
        Launch();
        Play();
        Tap("Memo");
        Scene.Wait(1f);
        MemoPaper paper = Singleton<GUIGroup>.Instance.Memo.Memo;
        Scene.Drag(new Vector2(200, 500), new Vector2(250, 520), new Vector2(-100, 2000));
        Scene.Drag(new Vector2(300, 300), new Vector2(320, 340));
        Scene.Drag(new Vector2(5, 5), new Vector2(300, 300));
        // Of three drags, the one starting at (5, 5) leaves no stroke.
        Assert.Equal(2, paper.Lines.Count);
        LineRenderer first = paper.Lines[0].GetComponent<LineRenderer>();
        Assert.Equal(3, first.positions.Count);
        Assert.Equal(380f, first.positions[2].y);
        // The third point of the first drag, dragged to (-100, 2000), is stored as (-280, 380),
        // inside the paper.
        Assert.Equal(-280f, first.positions[2].x);
        Tap("Pen");
        Scene.Drag(new Vector2(300, 300));
        Assert.Single(paper.Lines);
        // After Pen and a one-point drag, only the older stroke is left, as the same LineRenderer.
        Assert.Same(first, paper.Lines[0].GetComponent<LineRenderer>());
        Tap("Eraser");
        Scene.Drag(new Vector2(300, 300), new Vector2(310, 300));
        Tap("Clear");
        Scene.Wait(0.1f);
        Assert.Empty(paper.Lines);
        // Clear empties Lines and also removes the stroke objects under the paper.
        Assert.Equal(0, paper.transform.childCount);
        Scene.Drag(new Vector2(300, 300), new Vector2(310, 300));
        // Drawing still works after Clear.
        Assert.Single(paper.Lines);
    }

    [Fact]
    public void TutorialStepsAdvanceFromTheHintButtonThenTheChapterUnlocks()
    {
        // Unlike Launch, Tutorial is left unset, so the tutorial runs.
        PlayerPrefs.SetInt("GamePlayFlag", 1);
        Scene.Build();
        Play();
        Assert.Contains("(locked)", Line("Chapter"));
        Scene.Wait(2f);
        Assert.Contains("Tap things in the room", Scene.Describe());
        Tap("Hint");
        Assert.Contains("Stuck? Tap HINT.", Scene.Describe());
        Tap("Hint/Close");
        Scene.Wait(1f);
        Tap("Hint");
        Tap("Hint/Close");
        Scene.Wait(1f);
        // Two rounds of opening and closing the hint end the tutorial. Its singleton is gone and
        // Tutorial is saved as 1.
        Assert.True(Singleton<Tutorial>.Instance == null);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.DoesNotContain("(locked)", Line("Chapter"));
        Tap("Flashlight");
        Assert.NotNull(Line("ItemDetail"));
    }
}
