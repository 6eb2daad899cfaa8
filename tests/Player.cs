using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player would, through its own commands, with the game's saved
/// progress cleared first.
/// </summary>
public abstract class Player
{
    protected Player(string sceneName)
    {
        var saved = (Dictionary<int, List<Level>>)typeof(LevelManager).GetField("levelObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        foreach (List<Level> levels in saved.Values)
        {
            levels.Clear();
        }
        Program.Start(sceneName);
    }

    /// <summary>Runs the commands and returns what they printed; nothing may throw.</summary>
    protected static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    protected static GameObject Shown(string name) =>
        Engine.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    protected static Transform Found(string name) => GameObject.Find(name).transform;

    protected static string TextOf(string name) => Found(name).GetComponentInChildren<Text>().text;

    /// <summary>Local positions of an object's children, as "(x, y)".</summary>
    protected static string[] Placed(string container) =>
        Found(container).Cast<Transform>().Select(t => $"({t.localPosition.x}, {t.localPosition.y})").ToArray();

    protected static string PlayerAt => $"({Found("Player").localPosition.x}, {Found("Player").localPosition.y})";

    protected static bool Clickable(string name) => Shown(name)?.GetComponent<Button>().interactable == true;

    /// <summary>Plays levels first to last of the picked world, each with its own target curve typed
    /// in, until the levels page is back.</summary>
    protected static void CompleteLevels(int first, int last)
    {
        for (int level = first; level <= last; level++)
        {
            Run("click btn_" + level);
            string target = UnityEngine.Object.FindObjectOfType<PropertiesHandler>().CurrentTargetPathExpression;
            string[] coefficients = Regex.Matches(target, @"\((-?[\d.]+)\)").Select(m => m.Groups[1].Value).ToArray();
            if (level >= 5)
            {
                Run("click ExternalFunction");
                if (Shown("HelpPanel") != null)
                {
                    Run("click CloseHelp");
                }
                Run("type Input_1 " + target);
            }
            else
            {
                Run(coefficients.Length == 2 ? "click LinearFunction" : "click quadriaticFunction");
                Run(coefficients.Select((c, i) => $"type Input_{i + 1} {c}").ToArray());
            }
            Run("click Draw", "click Go");
            for (int i = 0; i < 30 && Shown("LevelsPage") == null; i++)
            {
                Run("wait 0.5");
            }
        }
    }
}
