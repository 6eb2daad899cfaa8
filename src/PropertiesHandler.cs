/*
 * Holds level-wide settings that other components read and write through plain properties. These
 * are the graph scale, the visible thresholds, the current world and level, the target path
 * expression and the player's external equation. No value is checked when it is set.
 */
using UnityEngine;

public class PropertiesHandler : MonoBehaviour
{
    /// <summary>
    /// Local units per graph unit. PathValueGenerator and PlotTargets divide x by it and multiply y
    /// by it, so with 20 the graph point (1, 2) sits at local (20, 40).
    /// </summary>
    [SerializeField]
    int res = 20;
    float xThreshold, yThreshold;
    string currentEquation;
    string currentTargetPathExpression;
    string targetFuncName;
    int worldNum;
    int levelNum;
    string currentSelFunction;

    public int Resolution
    {
        get { return res; }
        set { res = value; }
    }

    public float XThreshold
    {
        get { return xThreshold; }
        set { xThreshold = value; }
    }

    public float YThreshold
    {
        get { return yThreshold; }
        set { yThreshold = value; }
    }

    public string CurrentEquation
    {
        get { return currentEquation; }
        set { currentEquation = value; }
    }

    public string CurrentTargetPathExpression
    {
        get { return currentTargetPathExpression; }
        set
        {
            currentTargetPathExpression = value;
        }
    }

    public string TargetFunctionName
    {
        get { return targetFuncName; }
        set { targetFuncName = value; }
    }

    public int WorldNum
    {
        get { return worldNum; }
        set { worldNum = value; }
    }

    public int LevelNum
    {
        get { return levelNum; }
        set { levelNum = value; }
    }

    public string CurrentSelFunction
    {
        get { return currentSelFunction; }
        set { currentSelFunction = value; }
    }

}
