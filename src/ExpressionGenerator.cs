/*
 * Builds target-path expression strings for the current world and a level. Linear and quadratic
 * strings are made from coefficients in EquationValuesHolder, external ones are returned as
 * stored, and trigonometric and circular paths get fixed strings. The world number is read from
 * LevelManager on each call, so the string follows the world that is current at that moment.
 */
using System.Globalization;
using UnityEngine;

public class ExpressionGenerator : MonoBehaviour
{
    int worldNum;
    LevelManager levelManager;
    EquationValuesHolder equationValues;

    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
        equationValues = FindObjectOfType<EquationValuesHolder>();
    }

    public string GenerateLinearExpression(int level)
    {
        worldNum = levelManager.worldNum;
        (float slope, float yIntercept) = equationValues.GetLinearCoefVals(worldNum, level);
        // Coefficients are parenthesised so negatives stay correct. Example: slope -2, intercept 3
        // gives "(-2) * x + (3)". Numbers are written with a decimal point whatever the culture.
        return string.Format(CultureInfo.InvariantCulture, "({0}) * x + ({1})", slope, yIntercept);
            
    }
    public string GenerateQuadriaticExpression(int level)
    {
        worldNum = levelManager.worldNum;
        (float a, float b, float c) = equationValues.GetQuadCoefVals(worldNum, level);
        // Example: a 1, b -2, c 0 gives "(1) * (x^2) + (-2) * x + (0)".
        return string.Format(CultureInfo.InvariantCulture, "({0}) * (x^2) + ({1}) * x + ({2})", a, b, c);
    }
    public string GenerateTrigonoMetricExpression(int level)
    {
        RandomNumber(0, 1);
        return "sin(x)";
    }

    public string GenerateCircularExpression(int level)
    {
        
        // PlotTargets compares against this marker string to take its circle branch instead of
        // evaluating an expression.
        return "circleExpression";
    }

    public string GenerateExternalExpression(int level)
    {
        worldNum = levelManager.worldNum;
        string externalTarExpression = equationValues.GetExternalExpression(worldNum, level);
        Debug.Log("Expression: "+externalTarExpression);
        return externalTarExpression;
    }
private float RandomNumber(float lowerBound, float upperBound)
    { 
        return Mathf.Round(Random.Range(lowerBound, upperBound));
    }
}
