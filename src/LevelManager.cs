/*
 * Builds and runs the level-select page for three worlds. Choosing a world with setWorld clears
 * the static button map, queues the old level panels for destruction and raises a flag; LateUpdate
 * then builds one button panel per level once the page is empty, and reapplies any saved stars.
 * Clicking a level either generates a new target path and stores it as a Level in the static
 * levelObjects list for that world, or redraws the stored one, and then unlocks the next level.
 * ShowLevelStat records stars and sums the coin total that ShouldUnlockNextWorld uses to open
 * later worlds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelManager : MonoBehaviour
{

    private int levelNum;
    [SerializeField]
    private RectTransform levPanelPrefab;
    //to Set the World
    public int worldNum=1;
    /// <summary>
    /// Number of level buttons built when the matching world is chosen in setWorld.
    /// </summary>
    private int world1LevelCount=10;
    private int world2LevelCount=10;
    private int world3LevelCount=4;
    private GameObject levelsPage;
    private Transform backToWorldBtn;
    /// <summary>
    /// Maps a 1-based level number to its button in the current world. It is cleared on each world
    /// change and refilled in SetLevelButtonsDepOnWorld, and MakeLevelInteractable expects key
    /// levelNum+1 to be present.
    /// </summary>
    static Dictionary<int,Button> buttons = new Dictionary<int, Button>();

    // dictionary of world and levels
    // Key- world number Value- list of levels
    private static Dictionary<int,List<Level>> levelObjects= new Dictionary<int, List<Level>>{ { 1, new List<Level>() }, { 2, new List<Level>() }, { 3, new List<Level>() } };
    private TargetPathGenerator targetGen;
    private MakePath makePath;
    private PlotTargets plotTarget;
    
    //Variable so that its reused , later points to selected level name
    public string curLevelName;

    private StarsManager stars;
    private ButtonsControls buttonControl;
    private PropertiesHandler props;
    private Button curBtn;
    private Level curLevel;
    [SerializeField] private GameObject coinObj;
    [SerializeField]private GameObject coinInstrn_1;
    private Color starColorVal;
    private MovePlayerInCanvas movePlayer;

    //To check count of stars at each level when destroyed
    private int w1StarCount;
    private int w2StarCount;
    private int w3StarCount;
    private GameObject worldContainer;
    private FuncBtnViewControls fnView;
    private AudioControls audios;
    /// <summary>
    /// Raised by setWorld after DestroyChild to tell LateUpdate that a rebuild is pending.
    /// </summary>
    private bool destroyed;
    private InitialInstructionController initialInstruction;

    //Number of levels in the current world
    int worldLevelCount;
    /// <summary>
    /// Lets the initial help show only on the first click of world 1, level 1 during this
    /// component's life; showInitialHelp clears it.
    /// </summary>
    private bool isFirstCall=true;

    /// <summary>
    /// GameObject.Find returns only active objects, so LevelsPage, BackToWorldBtn and
    /// WorldsContianer must be active when this runs.
    /// </summary>
    public void Start()
    {
        levelsPage = GameObject.Find("LevelsPage");
        backToWorldBtn = GameObject.Find("BackToWorldBtn").transform;
        worldContainer = GameObject.Find("WorldsContianer");
        props = FindObjectOfType<PropertiesHandler>();
        targetGen = FindObjectOfType<TargetPathGenerator>();
        makePath = FindObjectOfType<MakePath>();
        plotTarget = FindObjectOfType<PlotTargets>();
        stars = FindObjectOfType<StarsManager>();
        buttonControl = FindObjectOfType<ButtonsControls>();
        movePlayer = FindObjectOfType<MovePlayerInCanvas>();
        fnView = FindObjectOfType<FuncBtnViewControls>();
        audios = FindObjectOfType<AudioControls>();
        initialInstruction=FindObjectOfType<InitialInstructionController>();

        curLevelName = "Level_1";
        curLevel = new Level("","",0);
        // Runs after worldContainer is set above; locks the second and third world buttons until
        // ShouldUnlockNextWorld enables them.
        DisableHigherWorlds();
    }
    /// <summary>
    /// Destroy is deferred, so the new buttons are built here once the old children are gone,
    /// a frame later if they still count; building them right after DestroyChild would see them.
    /// </summary>
    private void LateUpdate()
    {
       if(!destroyed)
        {
            return;
        }
         else if(levelsPage.transform.childCount <= 0)
        {
            SetLevelButtonsDepOnWorld(worldLevelCount);
            // Clearing the flag here stops a rebuild on every later frame in which the page stays
            // empty.
            destroyed = false;
        }
    }
    // called on world button click
    public void setWorld(Button btn)
    {
        // Takes the part after the first underscore of the button name, so a name such as "x_2"
        // gives 2. A name without an underscore or with a non-numeric part throws. For a number
        // outside 1 to 3 no case runs, yet worldNum keeps that value and the worlds are still
        // hidden.
        worldNum=int.Parse(btn.name.Split('_')[1]);
        switch(worldNum)
        {
            case 1:
                worldLevelCount = world1LevelCount;
                // Cleared before the rebuild so that buttons.Add in SetLevelButtonsDepOnWorld does
                // not throw on duplicate keys.
                buttons.Clear();
                // destroy the current buttons and add 10
                DestroyChild();
                destroyed = true;
                props.WorldNum = 1;
                CoinCountInstrn(true);
            break;
            case 2:
                worldLevelCount = world2LevelCount;

                buttons.Clear();
                DestroyChild();
                destroyed = true;
                props.WorldNum = 2;
                CoinCountInstrn(true);
            break;
            case 3:
            worldLevelCount = world3LevelCount;
                buttons.Clear();
                DestroyChild();
                destroyed = true;
                props.WorldNum =3;
                CoinCountInstrn(false);
            break;
        }
        // Hides the world selection whichever case ran.
        ShowHideWorlds(false);
    }

    /// <summary>
    /// Queues every level panel for removal; childCount stays unchanged until Unity processes the
    /// destroys at the end of the frame.
    /// </summary>
    private void DestroyChild()
    {
        foreach (Transform child in levelsPage.transform)
        {
            Destroy(child.gameObject);
        }
    }

    // show or hide and set buttons depending on world
    private void SetLevelButtonsDepOnWorld(int levelsCount)
    {
        // Creates panels only when the page is empty; otherwise it skips creation and only
        // reapplies stats. The loop reads the field worldLevelCount.
        if (levelsPage.transform.childCount <= 0)
        {
            for (int i = 1; i <= worldLevelCount; ++i)
            {
                // Each panel is named "Level_i" and its first child is the button "btn_i".
                // HandleLevelBtnClicks parses the panel name and the stat methods parse the button
                // name, so both formats must stay.
                RectTransform levelPanel = Instantiate(levPanelPrefab);
                levelPanel.name = "Level_" + i;
                Button curBtn = levelPanel.transform.GetChild(0).GetComponent<Button>();
                 curBtn.name = "btn_"+i;
                curBtn.GetComponentInChildren<Text>().text = "Level : " + i;
                // Darkens children 1 to 3 of the button, so a new button shows no stars earned.
                SetStarColor(true,3, curBtn);
                // This curBtn is declared inside the loop, so each lambda captures its own button,
                // not the field of the same name.
                curBtn.onClick.AddListener(() =>
                {

                    HandleLevelBtnClicks(curBtn);
                });

                // Panels are appended in order of i, and later code takes GetChild(i) as level
                // i+1, so this order must hold.
                levelPanel.SetParent(levelsPage.transform, false);
                buttons.Add(i, curBtn);
                // Only level 1 starts clickable and gets sounds; later levels are unlocked by
                // LevelBtnInteractableControl or MakeLevelInteractable.
                if(i>1)
                { curBtn.interactable = false; }
                else{ ButtonAudiosManager(curBtn);}
            }
        }
        // Worlds visited before get their stored stars and unlocks reapplied.
        if (levelObjects[worldNum].Count > 0)
        {
            showLevelStatOnWorldChange();
        }
        plotTarget.ClearTargets();
    }

    // helper function to show hide tree ad Coin Get text
    private void CoinCountInstrn(bool showInstrn)
    {
        // World 3 never shows the instruction, whatever is passed.
        if (worldNum == 3)
        {
            coinInstrn_1.SetActive(false);
            return;
        }
       
        coinInstrn_1.SetActive(showInstrn);
    }
    //show stat on world change by printing stars and total coins collected
    private void showLevelStatOnWorldChange()
    {
        Debug.Log("World Change called");
       
        Transform pagesTransform = levelsPage.transform;
        // Entry i of the world's list is written to child i. Levels are added in the order they
        // are first opened, so that order must match level order.
        for (int i = 0; i < levelObjects[worldNum].Count; i++)
        {
            Button curButton = pagesTransform.GetChild(i).GetChild(0).GetComponent<Button>();
            Level level = levelObjects[worldNum][i];
            curButton.GetComponentInChildren<Text>().text = "Level : " + curButton.name.Split('_')[1];
            curButton.interactable = true;
            // Lightens as many star icons as the level earned. For example, 2 stars whitens
            // children 1 and 2 and leaves child 3 dark.
            SetStarColor(false, level.starsCollected, curButton);
            ButtonAudiosManager(curButton);
        }
        LevelBtnInteractableControl();
        
    }
    // make next level button interactabe depending on current level count
    private void LevelBtnInteractableControl()
    {
        int levelsCount = levelObjects[worldNum].Count;
        Debug.Log("Levels Count" + levelsCount);
        // With n levels visited, child n is the first unvisited one. For example, 3 visited in a
        // 10-level world enables Level_4. When every level is visited, nothing is enabled.
        if (levelsCount < worldLevelCount)
        {
            Button curButton = levelsPage.transform.GetChild(levelsCount).GetChild(0).GetComponent<Button>();
            curButton.interactable = true;
            ButtonAudiosManager(curButton);
        }
    }
    public void ShowHideWorlds(bool shouldShow)
    {
        worldContainer.SetActive(shouldShow);
    }
    /// <summary>
    /// Starts the chosen level: it hides the level-page UI, then either generates and records a new
    /// path or redraws the stored one, and finally unlocks the next button. ReloadLevel calls it
    /// again with the curBtn stored here.
    /// </summary>
    public void HandleLevelBtnClicks(Button button)
    {
        CoinCountInstrn(false);
        backToWorldBtn.gameObject.SetActive(false);
        coinObj.gameObject.SetActive(false);
        // The number comes from the parent panel's name, so "Level_4" gives 4.
        string levelName = button.transform.parent.name;
        curBtn = button;
        int levelNum = int.Parse(levelName.Split('_')[1]);
        if(worldNum==1&&levelNum==1&&isFirstCall)
        {
            showInitialHelp();
        }
        props.LevelNum = levelNum;
        curLevelName = "Level_" + levelNum;
        //Hide any object from Prev level
        plotTarget.ClearHelpPoints();
        buttonControl.HideInputPanel();
        movePlayer.targetReached = false;
        string expression;
        //if new creation
        if (levelObjects[worldNum].Count == 0)
        {
            //create path /generate function
            targetGen.GenerateFunctionName();
            //reset stars for the new level
            stars.ResetStarsNum();
            //Update in dicitionary the btn name and its corresponding path expression- Save dict
            expression = props.CurrentTargetPathExpression;

            // The Level is added to the list before the circle check. Its circle fields are filled
            // afterwards on the same object, so the stored entry still gets them.
            Level level = new Level(levelName, expression, worldNum);
            levelObjects[worldNum].Add(level);

         
            // Circles are replayed from radius and centre rather than from the expression, so
            // those values are saved from plotTarget while they still describe this path.
            if (expression.Contains("circle"))
            {
                level.isCircle = true;
                level.rad = plotTarget.rad;
                level.centreX = plotTarget.h;
                level.centreY = plotTarget.k;
            }
            //Else if Level Visited before
        }
        else
        {
            //Check if the levelObject already present
           ( bool isPrevSelectedLevel, Level prevLevel)=IsPrevSelectedLevel(levelName);
            // Redraws the stored path, so a revisited level keeps its first target instead of
            // generating a new one.
            if (isPrevSelectedLevel)
            {

                //get the path for that level // generate path
                 expression = prevLevel.levelExpression;
                //reset stars for the new level
                stars.ResetStarsNum();
                //Hide previous path and stars
                makePath.ClearInputCanvas();
                plotTarget.ClearTargets();
                // Draw Graph
                if (expression.Contains("circle"))
                {
                    Debug.Log(prevLevel.rad + " centre: "+prevLevel.centreX+","+prevLevel.centreY);
                    targetGen.GenerateOldCircle(prevLevel.rad, prevLevel.centreX, prevLevel.centreY);
                }
                else
                {
                    targetGen.GenerateExpression("", levelNum, expression);
                
                }
               
                
            }
            else
            {
                // A level opened for the first time in a world that already has visited levels. It
                // works like the first branch, but clears the canvas and targets first.
                stars.ResetStarsNum();
                makePath.ClearInputCanvas();
                plotTarget.ClearTargets();
                //if new level
                targetGen.GenerateFunctionName();
                expression = props.CurrentTargetPathExpression;
                Level level = new Level(levelName, expression, worldNum);
                if (expression.Contains("circle"))
                {
                    level.isCircle = true;
                    level.rad = plotTarget.rad;
                    level.centreX = plotTarget.h;
                    level.centreY = plotTarget.k;
                }
                levelObjects[worldNum].Add(level);
                ShowLevelPanel(false);

            }
        }
        //Enable next btn interactable
        if (levelNum < worldLevelCount)
        { MakeLevelInteractable(levelNum); }
        // Hides the level page, the back button and the coin display while the level is played.
        ShowLevelPanel(false);
        fnView.FunctionsControls();
        movePlayer.StopCharacterMove();
    }
   private void showInitialHelp()
    {
        isFirstCall = false;
        initialInstruction.ShowHelp(0);
    }
    /// <summary>
    /// Scans the current world's list by level name. On a match it marks that level as played and
    /// returns it; otherwise it returns false with a blank Level. Either result is also kept in
    /// curLevel.
    /// </summary>
    private (bool, Level) IsPrevSelectedLevel(string levelName)
    {
        bool isPrevSelectedLevel = false;
        Level prevSelectedLevel = new Level("","",0);
        for (int i = 0; i <= levelObjects[worldNum].Count - 1; i++)
        {
            Level level = levelObjects[worldNum][i];


            if (level.levelName == levelName)
            {
                isPrevSelectedLevel = true;
                level.isPlayed = isPrevSelectedLevel;
                prevSelectedLevel = level;
            }
        }
        curLevel = prevSelectedLevel;

        return (isPrevSelectedLevel, prevSelectedLevel);
    }

    /// <summary>
    /// Stores starCount on the Level named curLevelName, then recomputes the coin total from zero
    /// by summing every visited level's stars, so repeated calls do not double-count. For example,
    /// levels with 3, 2 and 3 stars give "COINS : 8".
    /// </summary>
    public void ShowLevelStat(int starCount)
    {
        ResetStarCount();
        CoinCountInstrn(true);
        //Change color of button to darken the stars together with star count and textupdate

        for (int i = 0; i < levelObjects[worldNum].Count; i++)
        {
            Button curButton = levelsPage.transform.GetChild(i).GetChild(0).GetComponent<Button>();
            Level level = levelObjects[worldNum][i];
            if (level.levelName == curLevelName)
            {
                // The new count replaces the stored one outright, with no comparison to the
                // earlier score.
                level.starsCollected = starCount;
            }
            curButton.GetComponentInChildren<Text>().text = "Level : " + curButton.name.Split('_')[1];
            SetStarColor(false,level.starsCollected, curButton);
            // Adds only to the current world's total; after ResetStarCount the totals of the other
            // worlds stay at zero.
            StarsCounter(worldNum,level.starsCollected);
        }
    }

    //Reset star count
    private void ResetStarCount()
    {
        w1StarCount = 0;
        w2StarCount = 0;
        w3StarCount = 0;
    }
    //Count the total number of stars collected per world
    private void StarsCounter(int worldNum, int starsCollected)
    {
        Debug.Log("CounterCalled");
        // Rewrites the coin label after each addition, so the last call in ShowLevelStat leaves
        // the full sum showing.
        switch (worldNum)
        {
            case 1:
                w1StarCount += starsCollected;
                coinObj.transform.GetChild(0).GetComponent<Text>().text = "COINS : " + w1StarCount;
                break;
            case 2:
                w2StarCount += starsCollected;
                coinObj.transform.GetChild(0).GetComponent<Text>().text = "COINS : " + (w2StarCount);
                break;
            case 3:
                w3StarCount += starsCollected;
                coinObj.transform.GetChild(0).GetComponent<Text>().text = "COINS : " + (w3StarCount);
                break;
        }
        CoinCountInstrn(true);
    }

    // To darken or lighten star icon for all 3 stars
    private void SetStarColor(bool shouldDarken,int starCount, Button curButton)
    {
       
        // The star icons are children 1 to starCount of the button, and index 0 is skipped. A
        // count above the number of children fails in GetChild.
        if (shouldDarken)
        {
            for (int i = 1; i <= starCount; i++)
            {
                curButton.transform.GetChild(i).GetComponent<Image>().color = new Color(0.3f, 0.4f, 0.3f);


            }
        }
        else
        {
            for (int i = 1; i <=starCount; i++)
            {
                curButton.transform.GetChild(i).GetComponent<Image>().color = new Color(1,1,1);


            }
        }
    }

    // To Show and hide level panel on target completion respectively
    public void ShowLevelPanel(bool isVisible)
    {
       
        levelsPage.SetActive(isVisible);
        backToWorldBtn.gameObject.SetActive(isVisible);
        coinObj.gameObject.SetActive(isVisible);
    }

    //helper function to make level button interactable when curlevel is completed
    private void MakeLevelInteractable(int curBtnNum)
    {
        // The key curBtnNum+1 must exist. The only shown caller passes a levelNum below
        // worldLevelCount, so the next button is in the map.
        Button nextButton = buttons[curBtnNum+1];
        nextButton.interactable = true;
       
        ButtonAudiosManager(nextButton);
    }

    //Reload level 
    public void ReloadLevel()
    {
        // Replays the last clicked level through the same path, which finds its stored Level and
        // redraws that path.
        HandleLevelBtnClicks(curBtn);
        movePlayer.HideTargetNotCompleted();
        movePlayer.StopCharacterMove();
    }
    //Check Stars to see if next world can be unlocked
    public void ShouldUnlockNextWorld()
    {
        Debug.Log("w1 Stars: " + w1StarCount);

        Debug.Log("w2 Stars: " + w2StarCount);
        //Unlock world -1
        if (w1StarCount > 24)
        {
            
            // More than 24 stars (for example 25) enables the second world's button and lets its
            // image receive clicks.
            worldContainer.transform.GetChild(1).GetComponent<Button>().interactable = true;
            worldContainer.transform.GetChild(1).GetComponent<Image>().raycastTarget = true;
        }
        // The second world's total is filled only while that world's stats are current, since
        // ShowLevelStat zeroes the others.
        if (w2StarCount > 24)
        {
          
            worldContainer.transform.GetChild(2).GetComponent<Button>().interactable = true;
            worldContainer.transform.GetChild(2).GetComponent<Image>().raycastTarget = true;
        }
       
    }
    /// <summary>
    /// Disables only the buttons; raycastTarget is left unchanged, and the unlock code sets it
    /// true.
    /// </summary>
    private void DisableHigherWorlds()
    {
        worldContainer.transform.GetChild(1).GetComponent<Button>().interactable = false;
        worldContainer.transform.GetChild(2).GetComponent<Button>().interactable = false;

    }
    /// <summary>
    /// Opens the second and third worlds at once, whatever the star totals are.
    /// </summary>
    private void UnlockWorlds()
    {
        worldContainer.transform.GetChild(1).GetComponent<Button>().interactable =true;
        worldContainer.transform.GetChild(1).GetComponent<Image>().raycastTarget = true;
        worldContainer.transform.GetChild(2).GetComponent<Button>().interactable = true;
        worldContainer.transform.GetChild(2).GetComponent<Image>().raycastTarget = true;

    }
   /// <summary>
   /// Adds the hover and click sounds' EventTrigger to a panel once; a panel that has one keeps it.
   /// </summary>
   private void ButtonAudiosManager(Button btn)
    {
        Transform trans = btn.transform.parent;
        GameObject go = trans.gameObject;
        // Without this check each call would add another trigger, and the sounds would play more
        // than once per event.
        if (go.GetComponent<EventTrigger>() != null)
        {
            return;
        }
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((data) => { audios.PlayBtnHovAudio(); });
        trigger.triggers.Add(entry);
        EventTrigger.Entry entryTwo = new EventTrigger.Entry();
        entryTwo.eventID = EventTriggerType.PointerClick;
        entryTwo.callback.AddListener((data) => { audios.PlayBtnClkAudio(); });
        trigger.triggers.Add(entryTwo);
    }
}
