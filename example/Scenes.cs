// The example's two scenes, built as the game's Unity scenes hold them: every object that the
// scripts find by name, child index or serialized field. Art and sounds are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

public static class Scenes
{
    /// <summary>
    /// Program.Start and the "scene" command use these keys. Loading any other name prints the
    /// build-settings message.
    /// </summary>
    public const string StartScene = "StartScene", GameScene = "GraphInCanvas";

    public static void Register()
    {
        // AddScene assigns by key, so registering again replaces the builders instead of failing
        // on duplicates.
        Engine.AddScene(StartScene, BuildStart);
        Engine.AddScene(GameScene, BuildGame);
    }

    static void BuildStart()
    {
        // Each scene builds its own camera. Camera.main finds it by type and maps screen points
        // through it.
        Make("Main Camera", null).AddComponent<Camera>();
        GameObject canvas = Canvas();
        GameObject backgrounds = Make("Backgrounds", canvas);
        Make("Background_1", backgrounds).AddComponent<Image>();
        // Background_2 starts 800.97 units to the right of Background_1, which sits at 0.
        Make("Background_2", backgrounds, 800.97f).AddComponent<Image>();
        // Scripts added while a builder runs are not woken at once. The engine wakes them all
        // after the whole scene exists, by object creation order and then component order, so a
        // script may be added before or after the objects it looks up.
        backgrounds.AddComponent<MoveBackgrounds>();

        GameObject storyPanel = Make("StoryPanel", canvas);
        // Both story pages start inactive. On Story_0, StoryText_0 to StoryText_3 are active and
        // StoryText_4 and StoryText_5 start hidden, since i < 4 fails for them.
        GameObject story0 = Make("Story_0", storyPanel, active: false);
        for (int i = 0; i < 6; i++)
        {
            Label("StoryText_" + i, story0, "Story text " + i, i < 4);
        }
        GameObject story1 = Make("Story_1", storyPanel, active: false);
        GameObject storyParts = Make("Story2Parts", story1);
        for (int i = 0; i < 4; i++)
        {
            // All four parts start inactive; story2 gets their parent as its storySec field.
            Label("Part_" + i, storyParts, "Story part " + i, false);
        }
        GameObject storyObject = Make("Story", null);
        StoryController story = storyObject.AddComponent<StoryController>();
        Story2Controls story2 = storyObject.AddComponent<Story2Controls>();
        // Set writes private instance fields by reflection and looks only at the runtime type's
        // own fields. A misspelt name makes GetField return null, and SetValue then throws, which
        // stops the scene build.
        Set(story, "storyPanel", storyPanel);
        Set(story, "story2", story2);
        Set(story2, "storySec", storyParts);
        // The handlers ignore the Button that MakeButton passes and call the captured script
        // directly.
        MakeButton("StoryNext", story0, _ => story.ShowNextStory());
        MakeButton("StoryClose", story1, _ => story.HideStory());
        // The bird is a root object, not a canvas child, so its x of -4 is in world units and not
        // in canvas units.
        Make("Bird", null, -4).AddComponent<BirdsMovement>();

        TutorialNavControls tutorial = Make("Tutorial", null).AddComponent<TutorialNavControls>();
        // The name TutorilaPanels stands as written. Every page has buttons named TutPrev, TutNext
        // and TutClose, but the pages start inactive, so Shown finds the buttons of whichever page
        // is active.
        GameObject pages = Make("TutorilaPanels", canvas);
        for (int i = 0; i < 3; i++)
        {
            GameObject page = Make("TutorialPage_" + i, pages, active: false);
            Label("Text", page, "Tutorial page " + i);
            MakeButton("TutPrev", page, _ => tutorial.ShowPrev());
            MakeButton("TutNext", page, _ => tutorial.ShowNext());
            MakeButton("TutClose", page, _ => tutorial.HideTutorial());
        }
        MakeButton("TutorilaBtn", canvas, _ => tutorial.showTutorial());
        MakeButton("PlayBtn", canvas, _ => tutorial.StartGame());
    }

    static void BuildGame()
    {
        Make("Main Camera", null).AddComponent<Camera>();
        GameObject game = Make("Game", null);
        // All the game scripts share the Game object. Because they are woken in the order they are
        // added, their Awake calls run in this order.
        PropertiesHandler props = game.AddComponent<PropertiesHandler>();
        game.AddComponent<EquationValuesHolder>();
        game.AddComponent<ExpressionGenerator>();
        game.AddComponent<TargetPathGenerator>();
        game.AddComponent<FuncNamesManager>();
        game.AddComponent<InputValues>();
        game.AddComponent<StarsManager>();
        game.AddComponent<ExpressionCalculator>();
        game.AddComponent<PathValueGenerator>();
        game.AddComponent<FuncBtnViewControls>();
        LevelManager levels = game.AddComponent<LevelManager>();
        ButtonsControls buttons = game.AddComponent<ButtonsControls>();
        Help help = game.AddComponent<Help>();
        InitialInstructionController instructions = game.AddComponent<InitialInstructionController>();
        AudioControls audios = game.AddComponent<AudioControls>();
        Set(audios, "clips", new[] { Clip("click", 0.3f), Clip("hover", 0.2f), Clip("bird", 1), Clip("takeStar", 0.2f), Clip("reached", 1) });

        GameObject canvas = Canvas();
        GameObject graphPanel = Make("GraphPanel", canvas);
        ((RectTransform)graphPanel.transform).sizeDelta = new Vector2(800, 600);
        // The dash and label templates sit under an inactive parent, so they are in the scene but
        // never shown or updated.
        GameObject elements = Make("GraphStructureElements", graphPanel, active: false);
        Make("dashTempletX", elements).AddComponent<Image>();
        Make("dashTempletY", elements).AddComponent<Image>();
        Label("LabelTemplateX", elements, "");
        Label("LabelTemplateY", elements, "");
        Make("GraphStructure", graphPanel);
        GraphStructureGenerator grid = graphPanel.AddComponent<GraphStructureGenerator>();

        GameObject graph = Make("Graph", canvas);
        MakePath makePath = graph.AddComponent<MakePath>();
        graph.AddComponent<LineRenderer>();
        PlotTargets plot = graph.AddComponent<PlotTargets>();
        // These four containers start empty. The show command prints the local position of each of
        // their children.
        Make("pathCordinatesContainer", canvas);
        Make("TargetObjects", canvas);
        Make("TargetPointsHolder", canvas);
        Make("Target", canvas);
        GameObject player = Make("Player", canvas);
        player.tag = "Player";
        player.AddComponent<Image>();
        player.AddComponent<Animator>();
        // Colliders are scaled by the scales above them, so under the 1/60 canvas this 20 by 20
        // box becomes about 0.33 world units a side. It is not a trigger, so it is the collider
        // that triggers detect.
        player.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
        MovePlayerInCanvas movePlayer = player.AddComponent<MovePlayerInCanvas>();

        // Prefab templates are built as ordinary objects and then taken out of the scene by
        // Engine.Prefab. That call must come after the last child is added, since it walks the
        // children present at the time.
        GameObject prefabs = Make("Prefabs", null);
        // pointPrefab is set directly here, while the other template fields go through Set.
        makePath.pointPrefab = Make("Dot", prefabs).AddComponent<Image>().transform;
        GameObject star = Make("Star", prefabs);
        star.AddComponent<Image>().color = new Color(1, 0.9f, 0.2f);
        star.AddComponent<Animator>();
        // The stars are plotted from PlotTargets' pointPrefab.
        Set(plot, "pointPrefab", star.transform);
        // Both of PlotTargets' star fields get the same Star template.
        Set(plot, "starPrefab", star.transform);
        Set(plot, "TargetPrefab", Make("TargetFlag", prefabs).AddComponent<Image>().transform);
        Set(plot, "helpPrefab", Make("HintDot", prefabs).AddComponent<Image>().transform);
        GameObject levelPanel = Make("LevelPanel", prefabs);
        GameObject levelButton = Make("Button", levelPanel);
        levelButton.AddComponent<Image>();
        levelButton.AddComponent<Button>();
        Label("Text", levelButton, "Level");
        // Each level button carries Star_1 to Star_3 besides its Text label.
        for (int i = 1; i <= 3; i++)
        {
            Make("Star_" + i, levelButton).AddComponent<Image>();
        }
        Set(levels, "levPanelPrefab", levelPanel.transform);
        Engine.Prefab(prefabs);

        GameObject funcPanel = Make("FunctionPanel", canvas);
        GameObject functions = Make("FunctionsContainer", funcPanel);
        // The four function buttons share one handler. It receives the clicked Button, so only
        // that argument tells them apart.
        foreach (string function in new[] { "LinearFunction", "quadriaticFunction", "TrigonometricFunction", "ExternalFunction" })
        {
            MakeButton(function, functions, buttons.setFunctionName);
        }
        GameObject inputPanels = Make("InputPanelContainer", funcPanel);
        // The panels get 2, 3 and later 1 input. The trigonometric panel's single input is
        // pre-filled with "x", the others start empty.
        InputPanel("LinearPanel", inputPanels, 2, buttons);
        InputPanel("QuadraticPanel", inputPanels, 3, buttons);
        // The trigonometric panel is built by hand. Its Back sits next to TrigInputPanel, which
        // InputPanel leaves without a Back of its own.
        GameObject trigPanel = Make("TrigonometricPanel", inputPanels);
        GameObject trigFunctions = Make("TrigFunctions", trigPanel);
        foreach (string function in new[] { "SinFunction", "CosFunction", "TanFunction" })
        {
            MakeButton(function, trigFunctions, buttons.SetTrigonometricFunction);
        }
        MakeButton("Back", trigPanel, _ => buttons.HideInputPanel());
        InputPanel("TrigInputPanel", trigPanel, 1, buttons, "x");
        InputPanel("ExternalPanel", inputPanels, 1, buttons);
        MakeButton("HelpBtn", funcPanel, _ => help.ShowHelp());

        GameObject helpPanel = Make("HelpPanel", canvas);
        GameObject tabs = Make("HelpTabs", helpPanel);
        GameObject content = Make("HelpContent", helpPanel);
        // Label returns the Text, so the LocalizedText goes on the same object as the HelpText
        // label.
        Label("HelpText", content, "").gameObject.AddComponent<LocalizedText>();
        Make("HelpImage", content).AddComponent<Image>();
        Set(help, "helpObject", helpPanel);
        Set(help, "funcnPanel", funcPanel);
        // Each tuple pairs a Help field name with a section label. All four sections start
        // inactive, and each field gets the section's GameObject rather than its Text.
        foreach ((string field, string section) in new[] { ("linearHelp", "Linear"), ("quadHelp", "Quadratic"), ("trigHelp", "Trigonometric"), ("externalFuncHelp", "External") })
        {
            Set(help, field, Label(section + "Section", content, section + " help", false).gameObject);
        }
        // Only the linear and external tab buttons are stored in fields, but all five tabs call
        // ShowHelp with themselves.
        Set(help, "linearBtn", MakeButton("LinearHelp", tabs, help.ShowHelp));
        MakeButton("quadriaticHelp", tabs, help.ShowHelp);
        MakeButton("TrigonometricHelp", tabs, help.ShowHelp);
        Set(help, "externalBtn", MakeButton("ExternalHelp", tabs, help.ShowHelp));
        MakeButton("CircleHelp", tabs, help.ShowHelp);
        MakeButton("CloseHelp", tabs, _ => help.HideHelpPanel());

        GameObject tips = Make("InitialHelp", canvas);
        for (int i = 0; i < 3; i++)
        {
            // The three first-level tips start inactive, each with its own NextTip button of the
            // same name.
            GameObject tip = Make("Tip_" + i, tips, active: false);
            Label("Text", tip, "First level tip " + i);
            MakeButton("NextTip", tip, _ => instructions.showNextHelp());
        }
        Set(instructions, "initialHelp", tips);

        MakeButton("Go", canvas, _ => movePlayer.StartCharacterMove());
        MakeButton("HintBtn", canvas, _ => plot.PlotHelpPoints());
        MakeButton("GridBtn", canvas, _ => grid.ShowHideGrid());
        MakeButton("Restart", canvas, _ => buttons.ReloadScene());
        GameObject notReached = Make("TargetNotReached", canvas);
        Label("Message", notReached, "").gameObject.AddComponent<LocalizedText>();
        MakeButton("Retry", notReached, _ => levels.ReloadLevel());
        MakeButton("ClosePanel", notReached, _ => movePlayer.HideTargetNotCompleted());

        Make("LevelsPage", canvas);
        MakeButton("BackToWorldBtn", canvas, _ => levels.ShowHideWorlds(true));
        GameObject worlds = Make("WorldsContianer", canvas);
        for (int i = 1; i <= 3; i++)
        {
            // World_1 to World_3 all call setWorld with the clicked button.
            MakeButton("World_" + i, worlds, levels.setWorld);
        }
        GameObject coins = Make("Coins", canvas);
        Label("CoinsText", coins, "COINS : 0");
        Set(levels, "coinObj", coins);
        // The coin instruction label starts inactive and is handed to the LevelManager as
        // coinInstrn_1.
        Set(levels, "coinInstrn_1", Label("CoinInstruction", canvas, "Collect more than 24 coins to open the next world", false).gameObject);
    }

    /// <summary>A panel with its InputBoxHandler over inputs Input_1 to Input_count, Draw and (but for
    /// the trigonometric input panel) Back.</summary>
    static void InputPanel(string name, GameObject parent, int count, ButtonsControls buttons, string text = "")
    {
        // Each input panel carries its own InputBoxHandler as a sibling of its inputs and buttons.
        GameObject panel = Make(name, parent);
        panel.AddComponent<InputBoxHandler>();
        for (int i = 1; i <= count; i++)
        {
            Make("Input_" + i, panel).AddComponent<InputField>().text = text;
        }
        MakeButton("Draw", panel, _ => buttons.DrawPath());
        // The panel name alone decides the missing Back, so renaming TrigInputPanel would give it
        // one.
        if (name != "TrigInputPanel")
        {
            MakeButton("Back", panel, _ => buttons.HideInputPanel());
        }
    }

    /// <summary>The UI canvas: its 800 by 600 units fill the screen.</summary>
    static GameObject Canvas()
    {
        GameObject canvas = Make("Canvas", null);
        // A scale of 1/60 fits the 800 by 600 units to the camera. 600 / 60 gives 10 world units,
        // which is orthographic size 5 above and below. 800 / 60 gives about 13.3, which matches
        // the 4:3 screen.
        canvas.transform.localScale = Vector3.one / 60;
        return canvas;
    }

    static GameObject Make(string name, GameObject parent, float x = 0, bool active = true)
    {
        GameObject made = new GameObject(name);
        // The position is set before SetParent with worldPositionStays false, so x stays a local
        // offset from the parent.
        made.transform.localPosition = new Vector3(x, 0, 0);
        made.transform.SetParent(parent?.transform, false);
        // SetActive runs last, once the object is in place under its parent.
        made.SetActive(active);
        return made;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        // The label's active flag applies to its whole object, not only to the Text.
        Text label = Make(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button whose click calls onClick with the button itself, as a scene's On Click entry does.</summary>
    static Button MakeButton(string name, GameObject parent, Action<Button> onClick)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<Image>();
        Button button = made.AddComponent<Button>();
        // The closure captures this button, so every handler gets the button that was clicked,
        // like an On Click entry given the button itself.
        button.onClick.AddListener(() => onClick(button));
        return button;
    }

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>Sets a serialized field, as the scene file does in Unity.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
