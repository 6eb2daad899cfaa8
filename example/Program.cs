// The example host: does the Unity editor's and event system's part for the engine stand-in. It
// starts the start scene, then reads one command a line from standard input:
//   click NAME       clicks the first shown object of that name
//   type NAME TEXT   sets that shown input field's text
//   wait SECONDS     runs frames for that long
//   show [NAME]      prints the shown objects under NAME, or all of them
//   scene NAME       loads a scene
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Start registers the scene builders before loading, because LoadScene on a name with no
        // builder only prints the build-settings message and loads nothing.
        Start(Scenes.StartScene);
        string line;
        // ReadLine returns null at the end of input, which ends the program. Blank lines still
        // reach Execute.
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start(string sceneName)
    {
        Scenes.Register();
        SceneManager.LoadScene(sceneName);
    }

    public static void Execute(string line)
    {
        // The split limit of 3 keeps everything after the second space in words[2]. So "type Field
        // hello world" types "hello world". A blank or all-space line leaves words[0] empty and
        // returns without an echo.
        string[] words = line.Trim().Split(' ', 3);
        if (words[0] == "")
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        string name = words.Length > 1 ? words[1] : null;
        // The when guards send a command that lacks its name to default, which prints the usage
        // line.
        switch (words[0])
        {
            case "click" when name != null:
                Click(name);
                break;
            case "type" when name != null:
                TypeText(name, words.Length > 2 ? words[2] : "");
                break;
            // TryParse returns false for a missing argument, so a bare "wait" goes to default. The
            // invariant culture reads "0.5" the same under any locale. Engine.Run rounds seconds /
            // 0.02 to whole frames, so "wait 1" runs 50 frames.
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                break;
            // There is no guard here: without a name, every active root and its active subtree is
            // printed.
            case "show":
                Show(name);
                break;
            case "scene" when name != null:
                SceneManager.LoadScene(name);
                break;
            default:
                Console.WriteLine("commands: click NAME, type NAME TEXT, wait SECONDS, show [NAME], scene NAME");
                break;
        }
    }

    static GameObject Shown(string name)
    {
        // This takes the first match in creation order. activeInHierarchy skips objects under an
        // inactive parent, and templates passed to Engine.Prefab are no longer in SceneObjects, so
        // they are never found.
        GameObject found = Engine.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (found == null)
        {
            Console.WriteLine(name + " is not shown");
        }
        return found;
    }

    /// <summary>Pointer enter and click go to the EventTriggers of the object or its nearest ancestor
    /// that has one, then the click to its Button.</summary>
    static void Click(string name)
    {
        GameObject target = Shown(name);
        Button button = target?.GetComponent<Button>();
        // A button that is not interactable blocks both its EventTriggers and its onClick. When
        // target is null, button is also null, so the next check returns quietly after Shown's
        // message.
        if (button != null && !button.interactable)
        {
            Console.WriteLine(name + " is not interactable");
            return;
        }
        if (target == null)
        {
            return;
        }
        Transform handler = target.transform;
        // The search starts at the target itself and climbs parents until one has an EventTrigger.
        // With none on the chain, handler ends null and triggers is empty.
        while (handler != null && handler.GetComponent<EventTrigger>() == null)
        {
            handler = handler.parent;
        }
        EventTrigger[] triggers = handler?.gameObject.GetComponents<EventTrigger>() ?? new EventTrigger[0];
        // The click is the frame's input, so it runs after FixedUpdate and triggers and before
        // Update. Every PointerEnter entry fires before any PointerClick entry, and the Button's
        // onClick fires last.
        Engine.RunFrame(() =>
        {
            foreach (EventTriggerType type in new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerClick })
            {
                foreach (EventTrigger.Entry entry in triggers.SelectMany(t => t.triggers).Where(e => e.eventID == type))
                {
                    entry.callback.Invoke(new BaseEventData());
                }
            }
            button?.onClick.Invoke();
        });
    }

    static void TypeText(string name, string text)
    {
        InputField field = Shown(name)?.GetComponent<InputField>();
        if (field != null)
        {
            // The text is set as frame input, so the scripts' next Update already sees it.
            Engine.RunFrame(() => field.text = text);
        }
    }

    static void Show(string name)
    {
        if (name != null)
        {
            GameObject root = Shown(name);
            if (root != null)
            {
                Show(root.transform, 0);
            }
            return;
        }
        // Roots count only by activeSelf. Below them, the activeSelf check in the recursive Show
        // leaves out inactive subtrees, so hidden panels are not printed.
        foreach (GameObject root in Engine.SceneObjects.Where(o => o.transform.parent == null && o.activeSelf))
        {
            Show(root.transform, 0);
        }
    }

    /// <summary>
    /// Children of objects with these names print their local position, as the Player does.
    /// </summary>
    static readonly string[] Placed = { "pathCordinatesContainer", "TargetObjects", "Target", "TargetPointsHolder" };

    static void Show(Transform shown, int depth)
    {
        string line = new string(' ', depth * 2) + shown.name;
        Text text = shown.GetComponent<Text>();
        InputField input = shown.GetComponent<InputField>();
        Image image = shown.GetComponent<Image>();
        Button button = shown.GetComponent<Button>();
        if (text != null)
        {
            // A disabled Text prints "(text off)" instead of its string, so hidden labels can
            // still be told apart.
            line += text.enabled ? " \"" + text.text + "\"" : " (text off)";
        }
        if (input != null)
        {
            line += " [" + input.text + "]";
        }
        if (image != null)
        {
            line += image.enabled ? " " + image.color : " (image off)";
        }
        if (button != null && !button.interactable)
        {
            line += " (not interactable)";
        }
        // Placed.Contains(null) is false for a root object, so only "Player" itself can print a
        // position at root level.
        if (shown.name == "Player" || Placed.Contains(shown.parent?.name))
        {
            line += string.Format(CultureInfo.InvariantCulture, " at ({0}, {1})", shown.localPosition.x, shown.localPosition.y);
        }
        Console.WriteLine(line);
        foreach (Transform child in shown)
        {
            if (child.gameObject.activeSelf)
            {
                Show(child, depth + 1);
            }
        }
    }
}
