/*
 * Routes function-picker button clicks to the graph UI. A button's name is stored in
 * FuncNamesManager, then PathdrawCallControl swaps the function button container for the matching
 * input panel and asks MakePath to redraw. The input panels are the first four children of
 * InputPanelContainer, found by index. Start must run first, because it finds the shared scene
 * objects and hides all four panels. Hiding panels also clears the input canvas and resets the
 * input boxes through InputBoxHandler.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Polyglot;

public class ButtonsControls : MonoBehaviour
{
    private FuncNamesManager funcNamesManager;
    private MakePath makePath;
    private GameObject inputPanelContainer;
    private GameObject funcContainer;
    private Help help;
    /// <summary>
    /// Cleared after the external help is shown once, so that help appears only on the first
    /// external selection in this component's lifetime.
    /// </summary>
    private bool isFirstExternal = true;
    
    private GameObject trigonometricFuncPanel;
    private GameObject trigonometricFuncInputPanel;
    private InputBoxHandler inputBoxHandler;
    
    void Start()
    {
        funcNamesManager = FindObjectOfType<FuncNamesManager>();
        makePath = FindObjectOfType<MakePath>();
        help = FindObjectOfType<Help>();
        inputBoxHandler = FindObjectOfType<InputBoxHandler>();

        inputPanelContainer = GameObject.Find("InputPanelContainer");
        funcContainer = GameObject.Find("FunctionsContainer");

        inputPanelContainer.transform.GetChild(0).gameObject.SetActive(false);
        inputPanelContainer.transform.GetChild(1).gameObject.SetActive(false);
        inputPanelContainer.transform.GetChild(2).gameObject.SetActive(false);
        inputPanelContainer.transform.GetChild(3).gameObject.SetActive(false);
        
        // Both panels come from child 2 of the container, which is the trigonometric panel; only
        // the input panel is toggled by ShowTrigInputPanel and HideTrigInputPanel.
        trigonometricFuncPanel = inputPanelContainer.transform.GetChild(2).GetChild(0).gameObject;
        trigonometricFuncInputPanel = inputPanelContainer.transform.GetChild(2).GetChild(2).gameObject;

    }
    

    public void setFunctionName(Button button)
    {
        funcNamesManager.functionName = button.name;
        // The trig input panel is closed and reset to "x" before dispatching, so it does not stay
        // open when another function type is chosen.
        HideTrigInputPanel();
        PathdrawCallControl();

    }

    public void SetTrigonometricFunction(Button button)
    {
        funcNamesManager.functionName = button.name;
        ShowTrigInputPanel();
        DrawPath();
    }

    public void PathdrawCallControl()
    {
        funcContainer.gameObject.SetActive(false);
        // Names match exactly and case-sensitively on the text before the first '_'. A button
        // named "LinearFunction_2" takes the linear case, and any name that matches no case only
        // redraws.
        switch (funcNamesManager.functionName)
        {
            case "LinearFunction":
                inputPanelContainer.transform.GetChild(0).gameObject.SetActive(true);
                DrawPath();
                break;
            
            case "quadriaticFunction":
                inputPanelContainer.transform.GetChild(1).gameObject.SetActive(true);
                DrawPath();
                break;
               
            
            case "TrigonometricFunction":
                inputPanelContainer.transform.GetChild(2).gameObject.SetActive(true);
                // Opening this panel does not draw anything; drawing waits until a specific
                // function is picked through SetTrigonometricFunction.
                break;
                
            case "ExternalFunction":
                
                inputPanelContainer.transform.GetChild(3).gameObject.SetActive(true);
                if (isFirstExternal)
                {
                    help.ShowExternalHelp();
                    isFirstExternal = false;
                }
                break;
            
            default:
                DrawPath();
                break;

        }
    }

    public void DrawPath()
    {
        makePath.DrawPathGraph();
    }
    
    public void HideInputPanel()
    {
        int nChildren = inputPanelContainer.transform.childCount;
        if (nChildren > 0)
        {
            for (int i = 0; i <= nChildren-1; i++)
            {
                inputPanelContainer.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        funcContainer.gameObject.SetActive(true);
        makePath.ClearInputCanvas();
        inputBoxHandler.ResetValues(0);
    }
    
    public void ShowTrigInputPanel()
    {
        trigonometricFuncInputPanel.SetActive(true);
    }

    public void HideTrigInputPanel()
    {
        trigonometricFuncInputPanel.SetActive(false);
        makePath.ClearInputCanvas();
        inputBoxHandler.ResetValues("x");
    }
    
    public void ReloadScene()
    {
        SceneManager.LoadScene("GraphInCanvas");
    }
}
