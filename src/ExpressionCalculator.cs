using System.Globalization;
using org.mariuszgromada.math.mxparser;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Evaluates a player-entered expression in x with mXparser.
/// </summary>
public class ExpressionCalculator : MonoBehaviour
{
    public float XVal;
    private PropertiesHandler props;
    private Help help;

    void Start()
    { 
        props = FindObjectOfType<PropertiesHandler>(); 
        help = FindObjectOfType<Help>();
    }
    
    public double EvaluateInputExpression(string ipEqn, float xPosition)
    {
        XVal = xPosition;
        Function f = new Function("f", ipEqn, "x");
        // The x value is turned into text with the invariant culture, so a fractional x always
        // reaches the parser as something like "f(1.5)".
        Expression e = new Expression("f(" + XVal.ToString(CultureInfo.InvariantCulture) + ")", f);
        double result = e.calculate();
        
        // mXparser reports invalid syntax as NaN, so a NaN result opens the external-function
        // help. The NaN is still returned to the caller.
        if (double.IsNaN(result))
        {
            Debug.Log("Enter a valid mathematical syntax");
            help.ShowExternalHelp();
        }
        return result;
    }
}
