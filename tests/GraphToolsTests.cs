/*
 * Drives the game scene through Run commands such as "click X" and "type X v", then checks the
 * help panel, the hint points and the coordinate grid against the objects they leave in the scene.
 * xUnit makes a new instance for each test, so each test starts from a base constructor given the
 * game scene. State is read back through Shown, Found, Placed and TextOf, or through components
 * that Object.FindObjectOfType finds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game scene's help panel, hint points and grid.</summary>
public class GraphToolsTests : Player
{
    public GraphToolsTests() : base(Scenes.GameScene)
    {
    }

    [Fact]
    public void HelpTabsOpenTheirOwnSectionsInPlaceOfTheFunctionPanel()
    {
        Run("click HelpBtn");
        Assert.Null(Shown("FunctionPanel"));
        Assert.NotNull(Shown("LinearSection"));

        Run("click quadriaticHelp");
        Assert.NotNull(Shown("QuadraticSection"));
        Assert.Null(Shown("LinearSection"));
        Run("click TrigonometricHelp");
        Assert.NotNull(Shown("TrigonometricSection"));
        Run("click ExternalHelp");
        Assert.NotNull(Shown("ExternalSection"));
        Assert.Null(Shown("TrigonometricSection"));
        Run("click CircleHelp");
        // The circle tab is checked through the shared HelpText and HelpImage rather than through
        // a section of its own.
        Assert.Equal("circleHelpText", TextOf("HelpText"));
        Assert.False(Found("HelpImage").GetComponent<Image>().enabled);

        Run("click CloseHelp");
        Assert.Null(Shown("HelpPanel"));
        Assert.NotNull(Shown("FunctionPanel"));
    }

    [Fact]
    public void HintPointsToggleAndComeBackWithoutLosingTheTargets()
    {
        Run("click World_1", "click btn_1", "click HintBtn");
        // Range(-39, 79) yields i from -39 to 39, so the expected hint points run from (-390, 40)
        // to (390, 40) in steps of 10, 79 in all.
        Assert.Equal(Enumerable.Range(-39, 79).Select(i => $"({i * 10}, 40)"), Placed("TargetPointsHolder"));
        Assert.NotNull(Shown("TargetPointsHolder"));

        Run("click HintBtn");
        Assert.Null(Shown("TargetPointsHolder"));
        // Turning hints off empties the holder as well as hiding it, so the count of 79 after the
        // next click shows that the points are placed again.
        Assert.Empty(Placed("TargetPointsHolder"));

        Run("click HintBtn");
        Assert.Equal(79, Placed("TargetPointsHolder").Length);
        // The target objects and the final target keep their places through both toggles.
        Assert.Equal(new[] { "(40, 40)", "(60, 40)", "(90, 40)" }, Placed("TargetObjects"));
        Assert.Equal(new[] { "(120, 40)" }, Placed("Target"));
    }

    [Fact]
    public void CircleTargetSitsOnItsCircleAndItsHintPointsAreOneCircle()
    {
        Run("click World_1", "click btn_1");
        PlotTargets plot = Object.FindObjectOfType<PlotTargets>();
        // Resolution is set before the expression is generated, so that dividing the target's
        // local position by 40 gives graph units.
        Object.FindObjectOfType<PropertiesHandler>().Resolution = 40;
        Object.FindObjectOfType<TargetPathGenerator>().GenerateExpression("CircleFunction", 1, "");

        Vector3 target = Found("Target").Cast<Transform>().Last().localPosition / 40;
        // Precision 3 compares the two sides to three decimal places, which leaves room for float
        // rounding in the stored position.
        Assert.Equal(plot.rad * plot.rad, target.x * target.x + target.y * target.y, 3);
        Assert.True(target.y < 0);
        // Three clicks go on, off, on, so the hints end up shown and built again.
        Run("click HintBtn", "click HintBtn", "click HintBtn");
        // For a rad of 3, for example, that is 6 * 3 + 2 = 20 hint points.
        Assert.Equal(6 * (int)plot.rad + 2, Placed("TargetPointsHolder").Length);
    }

    [Fact]
    public void GridIsBuiltHiddenTogglesAndHidesWhenTheBirdFlies()
    {
        Transform[] grid = Found("GraphStructure").Cast<Transform>().ToArray();
        // There are 41 vertical lines (-20 to 20) and 31 horizontal lines (-15 to 15), each made
        // of a dash and a label, so 2 * 72 = 144 children.
        Assert.Equal(2 * (41 + 31), grid.Length);
        // Within the first 82 children the labels sit at the odd indexes. The label at x = 0 is
        // empty, while the y labels below include "0".
        Assert.Equal(Enumerable.Range(-20, 41).Select(i => i == 0 ? "" : i.ToString()), grid.Take(82).Where((t, i) => i % 2 == 1).Select(t => t.GetComponent<Text>().text));
        Assert.Equal(Enumerable.Range(-15, 31).Select(i => i.ToString()), grid.Skip(82).Where((t, i) => i % 2 == 1).Select(t => t.GetComponent<Text>().text));
        Assert.DoesNotContain(grid, Visible);

        Run("click GridBtn");
        Assert.All(grid, t => Assert.True(Visible(t)));
        Run("click GridBtn");
        Assert.False(grid[0].GetComponent<Image>().enabled);

        // The grid is switched on before the flight, so the final check shows that pressing Go
        // hides a grid that was visible.
        Run("click GridBtn", "click World_1", "click btn_1", "click LinearFunction", "type Input_1 0", "type Input_2 2", "click Draw", "click Go");
        Assert.DoesNotContain(grid, Visible);
    }

    /// <summary>A grid dash shows its image, a grid label its text.</summary>
    static bool Visible(Transform gridPart) => ((Behaviour)gridPart.GetComponent<Image>() ?? gridPart.GetComponent<Text>()).enabled;
}
