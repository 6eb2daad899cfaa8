/*
 * Drives the game scene through Player's text commands and checks the resulting hierarchy: which
 * worlds and level buttons are open, where the player, stars and target flag sit, which curve each
 * function panel plots, how the bird's flight ends, and how coins and unlocks build up. Positions
 * are compared as local "(x, y)" strings, and the assertions treat one graph unit as 20 local
 * units, so the flag at (120, 40) is the point (6, 2). Every test gets a fresh instance whose base
 * constructor clears the saved levels and restarts the scene, so no test depends on another's
 * progress.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The "GraphInCanvas" scene's jobs: worlds, levels, drawing, the flight, coins and unlocks.</summary>
public class LevelTests : Player
{
    /// <summary>
    /// Each xUnit test runs on its own instance, so this constructor clears saved progress and
    /// reloads the game scene before every test.
    /// </summary>
    public LevelTests() : base(Scenes.GameScene)
    {
    }

    [Fact]
    public void World1GivesTenLevelsWithOnlyTheFirstOpenAndLaterWorldsRefuse()
    {
        // Clicking a button that is not interactable prints a line naming it, which lands in the
        // captured output checked below.
        string said = Run("click World_2", "click World_3", "click World_1");

        Assert.Contains("World_2 is not interactable", said);
        Assert.Contains("World_3 is not interactable", said);
        // Each child of LevelsPage is a level button whose first Text reads "Level : n", in order
        // from 1 to 10.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "Level : " + i), Found("LevelsPage").Cast<Transform>().Select(p => p.GetComponentInChildren<Text>().text));
        Assert.True(Clickable("btn_1"));
        Assert.False(Clickable("btn_2"));
        Assert.NotNull(Shown("CoinInstruction"));
        Assert.Null(Shown("WorldsContianer"));
    }

    [Fact]
    public void FirstLevelShowsItsTipsAndPlotsItsTargetLine()
    {
        Run("click World_1", "click btn_1");

        // Level 1 starts the player at graph point (-3, 2), puts the stars at x = 2, 3 and 4.5 and
        // the flag at x = 6, all on the line y = 2.
        Assert.Equal("(-60, 40)", PlayerAt);
        Assert.Equal(new[] { "(40, 40)", "(60, 40)", "(90, 40)" }, Placed("TargetObjects"));
        Assert.Equal(new[] { "(120, 40)" }, Placed("Target"));
        // Only entering level 1 has happened here, with no flight, yet btn_2 is already
        // interactable.
        Assert.True(Found("btn_2").GetComponent<Button>().interactable);
        Assert.NotNull(Shown("LinearFunction"));
        Assert.NotNull(Shown("TrigonometricFunction"));
        Assert.Null(Shown("ExternalFunction"));
        // NextTip steps from Tip_0 to Tip_1, and the third click closes the whole InitialHelp
        // panel.
        Assert.NotNull(Shown("Tip_0"));
        Run("click NextTip");
        Assert.NotNull(Shown("Tip_1"));
        Assert.Null(Shown("Tip_0"));
        Run("click NextTip", "click NextTip");
        Assert.Null(Shown("InitialHelp"));
    }

    [Fact]
    public void FromLevelFiveOnlyTheExternalFunctionShowsAndPlayedLevelsRedrawTheirCurve()
    {
        Run("click World_1");
        // Entering a level is enough to open the next one, so visiting levels 1 to 5 with a
        // restart after each unlocks btn_5 without playing any.
        for (int level = 1; level <= 5; level++)
        {
            Run("click btn_" + level, "click Restart", "click World_1");
        }
        Run("click btn_5");

        Assert.Null(Shown("LinearFunction"));
        Assert.NotNull(Shown("ExternalFunction"));
        // Level 5 starts the player at graph point (1, 0).
        Assert.Equal("(20, 0)", PlayerAt);
        // Going back to level 1 after a restart must give the same target expression and flag
        // position it had before.
        Run("click Restart", "click World_1", "click btn_1");
        Assert.Equal("(0) * x + (2)", Object.FindObjectOfType<PropertiesHandler>().CurrentTargetPathExpression);
        Assert.Equal(new[] { "(120, 40)" }, Placed("Target"));
    }

    [Fact]
    public void TypedLineIsDrawnAcrossTheScreen()
    {
        Run("click World_1", "click btn_1", "click LinearFunction", "type Input_1 0", "type Input_2 2", "click Draw");

        // Range(-39, 79) yields -39 to 39, so the line y = 2 is expected as 79 points from local x
        // -390 to 390, one every 10 (half a graph unit), all at local y 40.
        Assert.Equal(Enumerable.Range(-39, 79).Select(i => $"({i * 10}, 40)"), Placed("pathCordinatesContainer"));
    }

    [Fact]
    public void EachFunctionPanelDrawsItsOwnCurve()
    {
        // Coefficients 1, 0 and -1 give x^2 - 1: at x = 2 (local 40) that is 3, which is local y
        // 60.
        Run("click World_1", "click btn_1", "click quadriaticFunction", "type Input_1 1", "type Input_2 0", "type Input_3 -1", "click Draw");
        Assert.Contains("(40, 60)", Placed("pathCordinatesContainer"));
        // A coefficient that does not parse must not throw, and the point (40, 60) is still
        // plotted afterwards.
        Run("type Input_2 abc", "click Draw");
        Assert.Contains("(40, 60)", Placed("pathCordinatesContainer"));

        Run("click Back");
        Assert.Null(Shown("QuadraticPanel"));
        Assert.NotNull(Shown("FunctionsContainer"));

        // Opening the trigonometric chooser alone plots nothing; picking Sin draws sin(x) at once,
        // so local x 30 (x = 1.5) gives 20 * sin(1.5).
        Run("click TrigonometricFunction");
        Assert.Empty(Placed("pathCordinatesContainer"));
        Run("click SinFunction");
        Assert.Contains($"(30, {(float)System.Math.Sin(1.5) * 20})", Placed("pathCordinatesContainer"));
        // Typing 2*x as the argument doubles it, so x = 1.5 now gives sin(3).
        Run("type Input_1 2*x", "click Draw");
        Assert.Contains($"(30, {(float)System.Math.Sin(3) * 20})", Placed("pathCordinatesContainer"));
        // Switching to Cos keeps the typed 2*x and gives cos(3) at the same x, while the Tan check
        // expects tan(0.5) at local x 10, which is tan of plain x.
        Run("click CosFunction");
        Assert.Contains($"(30, {(float)System.Math.Cos(3) * 20})", Placed("pathCordinatesContainer"));
        Run("click TanFunction");
        Assert.Contains($"(10, {Mathf.Tan(0.5f) * 20})", Placed("pathCordinatesContainer"));
    }

    [Fact]
    public void TypedExpressionIsDrawnAndOneThatDoesNotParseOpensTheExternalHelp()
    {
        Run("click World_1");
        for (int level = 1; level <= 4; level++)
        {
            Run("click btn_" + level, "click Restart", "click World_1");
        }
        // Levels 1 to 4 are visited so btn_5 opens, and there the first ExternalFunction click
        // shows the help section instead of the input panel.
        Run("click btn_5", "click ExternalFunction");
        Assert.NotNull(Shown("ExternalSection"));
        Assert.Null(Shown("ExternalPanel"));

        // x^2/4 at x = 2 (local 40) is 1, which is local y 20.
        Run("click CloseHelp", "type Input_1 x^2/4", "click Draw");
        Assert.Contains("(40, 20)", Placed("pathCordinatesContainer"));
        // The trailing operator keeps "2*x+" from parsing: the earlier curve is cleared and the
        // external help is shown again.
        Run("type Input_1 2*x+", "click Draw");
        Assert.Empty(Placed("pathCordinatesContainer"));
        Assert.NotNull(Shown("ExternalSection"));

        // Once help has been closed, reopening ExternalFunction goes straight to ExternalPanel.
        Run("click CloseHelp", "click Back", "click ExternalFunction");
        Assert.Null(Shown("HelpPanel"));
        Assert.NotNull(Shown("ExternalPanel"));
    }

    [Fact]
    public void ACommaDecimalCultureGetsTheSameTargetsAndHelp()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // ru-RU writes decimals with a comma, but the expected strings keep a dot, so target
        // expressions and level data must not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            Run("click World_1", "click btn_1", "click Restart", "click World_1", "click btn_2");
            Assert.Equal("(0) * x + (-1.5)", Object.FindObjectOfType<PropertiesHandler>().CurrentTargetPathExpression);
            // Level 2's line y = -1.5 puts its stars at local y -30.
            Assert.Equal(new[] { "(30, -30)", "(60, -30)", "(90, -30)" }, Placed("TargetObjects"));

            // An argument that does not parse in the Sin panel also opens the external help.
            Run("click TrigonometricFunction", "click SinFunction", "type Input_1 x+", "click Draw");
            Assert.NotNull(Shown("ExternalSection"));
            // With worldNum set to 2, the expression generated for level 4 must still print 0.25
            // with a dot under the comma culture.
            Object.FindObjectOfType<LevelManager>().worldNum = 2;
            Assert.Equal("(0.25) * (x^2) + (-1) * x + (-1)", Object.FindObjectOfType<ExpressionGenerator>().GenerateQuadriaticExpression(4));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void BirdFliesTheDrawnPathPicksUpTheStarsAndReachesTheTarget()
    {
        // The line y = 2 passes through the player's start, all three stars and the flag, so
        // within four seconds the flight collects each star once and reaches the target.
        string said = Run("click World_1", "click btn_1", "click LinearFunction", "type Input_1 0", "type Input_2 2", "click Draw", "click Go", "wait 4");
        // Splitting on the marker gives one more piece than there are matches, hence the minus 1.
        Assert.Equal(3, said.Split("[audio] takeStar").Length - 1);
        Assert.Contains("[audio] reached", said);
        Assert.Null(Shown("LevelsPage"));

        // The levels page comes back only after a further pause, with one coin per collected star
        // and the player moved back to (0, 0).
        Run("wait 2");
        Assert.NotNull(Shown("LevelsPage"));
        Assert.Equal("COINS : 3", TextOf("Coins"));
        AssertLevelOneStarsLit();
        Assert.Equal("(0, 0)", PlayerAt);
    }

    [Fact]
    public void BirdOffTheCurveStaysAndAPathPastTheTargetShowsItWasNotReached()
    {
        // With no curve drawn, Go reports playerNotInCurve and the player stays at its start.
        Run("click World_1", "click btn_1", "click LinearFunction", "click Go", "wait 1");
        Assert.Equal("playerNotInCurve", TextOf("TargetNotReached"));
        Assert.Equal("(-60, 40)", PlayerAt);

        // y = 0.5x + 3.5 still passes the start (-3, 2), but at the flag's x = 6 it gives 6.5
        // instead of 2, so the flight misses the target.
        Run("click ClosePanel", "type Input_1 0.5", "type Input_2 3.5", "click Draw", "click Go", "wait 12");
        Assert.Equal("TargetNotReached", TextOf("TargetNotReached"));
        Assert.NotNull(Shown("TargetNotReached"));

        // Retry hides the message and puts the player and stars back at their level 1 positions.
        Run("click Retry");
        Assert.Null(Shown("TargetNotReached"));
        Assert.Equal("(-60, 40)", PlayerAt);
        Assert.Equal(new[] { "(40, 40)", "(60, 40)", "(90, 40)" }, Placed("TargetObjects"));
    }

    [Fact]
    public void RestartKeepsThePlayedLevelsStars()
    {
        Run("click World_1");
        // Playing level 1 fully and then restarting must keep its stars lit and leave only btn_2
        // unlocked beyond it.
        CompleteLevels(1, 1);
        Run("click Restart", "click World_1");

        AssertLevelOneStarsLit();
        Assert.True(Clickable("btn_2"));
        Assert.False(Clickable("btn_3"));
    }

    [Fact]
    public void NineFullLevelsOpenTheNextWorldWithItsOwnCurves()
    {
        Run("click World_1");
        // Nine levels at 3 stars each give 27 coins, and nine completed levels already unlock
        // World_2 but not World_3.
        CompleteLevels(1, 9);
        Assert.Equal("COINS : 27", TextOf("Coins"));
        Assert.True(Found("World_2").GetComponent<Button>().interactable);
        Assert.False(Found("World_3").GetComponent<Button>().interactable);

        Run("click BackToWorldBtn", "click World_2");
        CompleteLevels(1, 2);
        // World 2 level 3 targets x^2 - 2x - 3: the start (-40, 100) is (-2, 5), and 4 + 4 - 3 =
        // 5; the flag (70, 45) is (3.5, 2.25), and 12.25 - 7 - 3 = 2.25.
        Run("click btn_3");
        Assert.Equal("(1) * (x^2) + (-2) * x + (-3)", Object.FindObjectOfType<PropertiesHandler>().CurrentTargetPathExpression);
        Assert.Equal("(-40, 100)", PlayerAt);
        Assert.Equal(new[] { "(70, 45)" }, Placed("Target"));

        CompleteLevels(3, 9);
        Run("click BackToWorldBtn", "click World_3");
        // World 3 has only four levels; after level 1 is flown on sin(x + 1), level 2's target is
        // e^x.
        Assert.Equal(4, Found("LevelsPage").childCount);
        Run("click btn_1", "click TrigonometricFunction", "click SinFunction", "type Input_1 x + 1", "click Draw", "click Go", "wait 10", "click btn_2");
        Assert.Equal("e^x", Object.FindObjectOfType<PropertiesHandler>().CurrentTargetPathExpression);
    }

    /// <summary>
    /// Every child of btn_1 after the first must be white, which these tests treat as a lit star.
    /// </summary>
    static void AssertLevelOneStarsLit() =>
        Assert.All(Found("btn_1").Cast<Transform>().Skip(1), star => Assert.Equal(new Color(1, 1, 1), star.GetComponent<Image>().color));
}
