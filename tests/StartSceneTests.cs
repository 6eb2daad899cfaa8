/*
 * Drives the start scene with timed waits and clicks and checks its story, tutorial, scrolling
 * backgrounds and the way into the first level. The story advances on its own over time, so each
 * test asserts what is visible just before and just after a given wait, while the tutorial is
 * stepped with TutNext and TutPrev. "show Canvas" prints each object with its colour and position,
 * and the first test searches that printout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start scene's story and tutorial, and the way from there into a level.</summary>
public class StartSceneTests : Player
{
    public StartSceneTests() : base(Scenes.StartScene)
    {
    }

    [Fact]
    public void NewPlayerGoesThroughStoryAndTutorialIntoTheFirstLevel()
    {
        string said = Run("wait 4", "click StoryNext", "wait 4", "click StoryClose", "click TutorilaBtn", "click TutNext", "click TutClose",
            "click PlayBtn", "click World_1", "click btn_1", "show Canvas");

        Assert.Contains("Player RGBA(1, 1, 1, 1) at (-60, 40)", said);
        Assert.Contains("TargetFlag(Clone) RGBA(1, 1, 1, 1) at (120, 40)", said);
        // Three star clones share the colour RGBA(1, 0.9, 0.2, 1), counted by splitting the
        // printout on that prefix.
        Assert.Equal(3, said.Split("Star(Clone) RGBA(1, 0.9, 0.2, 1) at (").Length - 1);
        Assert.Contains("Star(Clone) RGBA(1, 0.9, 0.2, 1) at (90, 40)", said);
    }

    [Fact]
    public void BirdRevealsTheLastTextsAndTheSecondStoryAppearsPartByPart()
    {
        Assert.NotNull(Shown("Story_0"));
        // StoryText_4 is still hidden at 2.5 seconds and shown by 3, by which time the bird has
        // moved past the checked x.
        Run("wait 2.5");
        Assert.Null(Shown("StoryText_4"));
        Run("wait 0.5");
        Assert.True(Found("Bird").position.x > 6.67f / 4);
        Assert.NotNull(Shown("StoryText_4"));
        Assert.NotNull(Shown("StoryText_5"));

        Run("click StoryNext");
        Assert.Null(Shown("Story_0"));
        Assert.NotNull(Shown("Part_0"));
        Assert.Null(Shown("Part_1"));
        // Each further second of waiting reveals one more part of the second story.
        Run("wait 1");
        Assert.NotNull(Shown("Part_1"));
        Assert.Null(Shown("Part_2"));
        Run("wait 2");
        Assert.NotNull(Shown("Part_3"));

        Run("click StoryClose");
        Assert.Null(Shown("StoryPanel"));
    }

    [Fact]
    public void BackgroundsScrollLeftAndWrapToTheRight()
    {
        // After 40 seconds at 20 units per second Background_1 is at -800, and 0.1 s later it has
        // wrapped to about 800; Background_2 is expected at 800.97 - 802 = -1.03.
        Run("wait 40");
        Assert.Equal(-800f, Found("Background_1").localPosition.x, 0.1f);
        Run("wait 0.1");
        Assert.InRange(Found("Background_1").localPosition.x, 800f, 800.97f);
        Assert.Equal(800.97f - 40.1f * 20, Found("Background_2").localPosition.x, 0.1f);
    }

    [Fact]
    public void TutorialPagesStepAndCloseAndPlayLoadsTheGame()
    {
        Run("click TutorilaBtn");
        Assert.NotNull(Shown("TutorialPage_0"));
        Assert.Null(Shown("TutorilaBtn"));
        Assert.Null(Shown("PlayBtn"));
        // TutPrev on the first page stays there, and three TutNext clicks from page 0 end on page
        // 2 with page 1 hidden.
        Run("click TutPrev");
        Assert.NotNull(Shown("TutorialPage_0"));
        Run("click TutNext", "click TutNext", "click TutNext");
        Assert.NotNull(Shown("TutorialPage_2"));
        Assert.Null(Shown("TutorialPage_1"));
        Run("click TutPrev");
        Assert.NotNull(Shown("TutorialPage_1"));

        Run("click TutClose");
        // Closing deactivates every tutorial page and brings TutorilaBtn back.
        Assert.DoesNotContain(Found("TutorilaPanels").Cast<Transform>(), page => page.gameObject.activeSelf);
        Assert.NotNull(Shown("TutorilaBtn"));
        Run("click PlayBtn");
        Assert.NotNull(Shown("WorldsContianer"));
    }
}
