/*
 * Picks the target path for the current level and hands it to PlotTargets. The world number
 * selects a function name, ExpressionGenerator builds the expression string, PropertiesHandler
 * stores both, and Plot draws the level. GenerateExpression can also take a ready-made expression
 * and reuse it instead of generating one.
 */
using UnityEngine;

public class TargetPathGenerator : MonoBehaviour
{
    float funcSelectionVal;
    string[] functionNames;
    string functionName;
    int level;
    PropertiesHandler props;
    PlotTargets targetPlot;
    ExpressionGenerator expressionGenerator;
    LevelManager levelManager;
    void Awake()
    {
        props = FindObjectOfType<PropertiesHandler>();
        targetPlot = FindObjectOfType<PlotTargets>();
        expressionGenerator = FindObjectOfType<ExpressionGenerator>();
        levelManager = FindObjectOfType<LevelManager>();
        Random.InitState((int)Time.time);
        functionNames = new[] {"LinearFunction", "quadriaticFunction", "sinFunction", "CircleFunction"};

        level = 1;
    }

    public void GenerateFunctionName()
    {
        // The level number is the text after the first underscore in the level name, so a name
        // like "L_3" gives 3. A name with no underscore makes the indexing throw.
        level = int.Parse(levelManager.curLevelName.Split(new[] { '_' })[1]);
        Random.InitState((int)Time.time);
        // Worlds other than 1 to 3 keep the function name from the previous call.
        if(props.WorldNum == 1)
        {
            functionName = "LinearFunction";
        }
        else if (props.WorldNum == 2)
        {
            functionName = "quadriaticFunction";
        }
        else if(props.WorldNum == 3)
        {
            functionName = "externalFunction";
        }

        GenerateExpression(functionName, level,"");
    }
    public void GenerateExpression(string functionName, int level,string expression)
    {
        string newExpression= expression;
        // An empty string means no expression was given, so a new one is generated.
        if(expression == "")
        {
            newExpression = GetNewExpression(functionName);
        }
        props.TargetFunctionName = functionName;
        props.CurrentTargetPathExpression = newExpression;
        Debug.Log(newExpression);
        targetPlot.Plot();
    }
    string GetNewExpression(string functionName)
    { 
        string expression = "";
        switch (functionName)
        {
            case "LinearFunction":
                expression = expressionGenerator.GenerateLinearExpression(level);
                break;
            case "quadriaticFunction":
                expression = expressionGenerator.GenerateQuadriaticExpression(level);
                break;
            case "CircleFunction":
                expression = expressionGenerator.GenerateCircularExpression(level);
                break;
            case "externalFunction":
                expression = expressionGenerator.GenerateExternalExpression(level);
                break;
            case "sinFunction":
                expression = expressionGenerator.GenerateTrigonoMetricExpression(level);
                break;
            // Unknown names leave the expression empty.
            default:
                break;
        }

        return expression;
    }

    /// <summary>
    /// Redraws a known circle through PlotOldCircle. No expression is generated and the stored
    /// properties are left as they are.
    /// </summary>
    public void GenerateOldCircle(float radius,float centerX,float centerY)
    {
        targetPlot.PlotOldCircle(radius,centerX,centerY);
    }
}
