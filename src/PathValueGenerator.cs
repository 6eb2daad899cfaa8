/*
 * Turns a function name and a horizontal position in local units into the y of the path, using
 * parameters the player typed in. SetNewInputValues copies parsed text from InputValues into the
 * fields that match FuncNamesManager's current function, and YByFunctionNameDepOnX and YForCircle
 * then read those fields. Positions are divided by PropertiesHandler.Resolution into graph units
 * before evaluation and results are multiplied back, so graph and local units stay in step.
 * Expression-based functions go through ExpressionCalculator.
 */
using UnityEngine;

public class PathValueGenerator : MonoBehaviour
{
    /// <summary>
    /// These defaults give y = x for the linear case and y = x² for the quadratic case until inputs
    /// replace them.
    /// </summary>
    [SerializeField] private float slope = 1, yIntercept,b,c,k, a = 1, rad = 2, h = 2;
    private MakePath makePath;
    public float yDepOnX;
    private GraphStructureGenerator graphStruct;
    private int res;
    private string trig_xVal = "x";
    float rx_sqrd_sub;
    private InputValues inputValues;
    private FuncNamesManager funcNamesManager;
    private PropertiesHandler props;
    private ExpressionCalculator evalExp;

    void Start()
    {
        inputValues = FindObjectOfType<InputValues>();
        funcNamesManager = FindObjectOfType<FuncNamesManager>();
        graphStruct = FindObjectOfType<GraphStructureGenerator>();
        props = FindObjectOfType<PropertiesHandler>();
        evalExp = FindObjectOfType<ExpressionCalculator>();
        res = props.Resolution;
    }

    public void SetNewInputValues()
    {
        string funcName = funcNamesManager.functionName;

        // Each field changes only when its text parses as a float, so empty or malformed inputs
        // keep the previous value. Names are matched exactly, so a name in a different case
        // changes nothing.
        if (funcName == "LinearFunction")
            {
            if (float.TryParse(inputValues.Input_1,out float slopeRes))
            {
                slope = float.Parse(inputValues.Input_1);
            }
            if (float.TryParse(inputValues.Input_2, out float yInterceptRes))
            {
                yIntercept = float.Parse(inputValues.Input_2);
            }
        }
        if (funcName == "quadriaticFunction")
        {
            if (float.TryParse(inputValues.Input_1,out float aRes))
            {
                a = float.Parse(inputValues.Input_1);
            }
            if (float.TryParse(inputValues.Input_2, out float bRes))
            {
                b = float.Parse(inputValues.Input_2);
            }
            if (float.TryParse(inputValues.Input_3,out float cRes))
            {
                c = float.Parse(inputValues.Input_3);
            }
        }
        if (funcName == "CircleFunction")
        {
            if (float.TryParse(inputValues.Input_1, out float rRes))
            {
                rad = float.Parse(inputValues.Input_1);
            }
            if (float.TryParse(inputValues.Input_2, out float hRes))
            {
                h = float.Parse(inputValues.Input_2);
            }
            if (float.TryParse(inputValues.Input_3, out float kRes))
            {
                k = float.Parse(inputValues.Input_3);
            }
        }
        if (funcName == "ExternalFunction")
        {
            // The external equation is stored as text in PropertiesHandler, where the
            // ExternalFunction case of YByFunctionNameDepOnX reads it.
            props.CurrentEquation = inputValues.Input_1;
        }
        if (funcName == "SinFunction" || funcName == "CosFunction")
        {
            // set value of x for trig function
            trig_xVal = inputValues.Input_1;
        }
        
    }

    public float YByFunctionNameDepOnX(string functionName, float xPosition)
    {
        // Resolution is read again on every call, so a change in PropertiesHandler applies at
        // once.
        res = props.Resolution;
        switch (functionName)
        {
            case "SinFunction":
                
                // trig_xVal is spliced in as text, so an input of "2*x" makes the calculator
                // evaluate "sin(2*x)" at x = xPosition / res.
                string sinExpresson = "sin(" + trig_xVal + ")";
                Debug.Log("Expression: "+sinExpresson);
                yDepOnX = (float)evalExp.EvaluateInputExpression(sinExpresson, xPosition / res) * res;
                break;
            case "CosFunction":
                
                string cosExpresson = "cos(" + trig_xVal + ")";
                Debug.Log("Expression: " + cosExpresson);
                yDepOnX = (float)evalExp.EvaluateInputExpression(cosExpresson, xPosition / res) * res;
                break;
            case "TanFunction":
                
                yDepOnX = Mathf.Tan(xPosition / res) * res;
                break;
            case "quadriaticFunction":
                
                yDepOnX = (a * Mathf.Pow(xPosition / res, 2) + b*(xPosition / res) + c) * res;
                break;
            case "LinearFunction":
                
                // Example with the default values and resolution 20: xPosition 40 gives graph x 2
                // and graph y 2, which is returned as 40.
                yDepOnX = (slope * (xPosition / res) + yIntercept) * res;
                break;
            case "ExternalFunction":
                
                string expression = props.CurrentEquation;
                yDepOnX = (float)evalExp.EvaluateInputExpression(expression, xPosition / res) * res;
                break;
            case "expFunction":
                
                yDepOnX = Mathf.Exp(xPosition / res) * res;
                break;
}
        // A name with no matching case leaves yDepOnX as it was, so the previous result is
        // returned.
        return yDepOnX;
    }

    /// <summary>
    /// Scales by the current Resolution, like the callers' x. Abs keeps Sqrt from producing NaN
    /// when x lands slightly outside the circle.
    /// </summary>
    public float YForCircle(bool upperHalf, float xPosition, float rad, float h, float k)
    {
        res = props.Resolution;
        if (upperHalf)
        {
            // Example: rad 2, h 0, k 0, resolution 20, xPosition 20 gives graph x 1, and the root
            // of 4 - 1 is about 1.732, so y is about 34.64.
            yDepOnX = (Mathf.Sqrt(Mathf.Abs(Mathf.Pow(rad, 2) - Mathf.Pow(xPosition/ res - h, 2))) + k)*res; //upper half
        }
        else
        {
            // The lower half mirrors the upper one around k. tempVal minus twice its distance
            // above k * res equals (k - root) * res, so the same example gives about -34.64.
            rx_sqrd_sub = Mathf.Pow(rad, 2) - Mathf.Pow(xPosition/res - h, 2);
            float tempVal = (Mathf.Sqrt(Mathf.Abs(rx_sqrd_sub)) + k) * res;
            float k_res = res*k;
            float diff_res_k = tempVal - k_res;
            yDepOnX = (tempVal - (diff_res_k * 2));
        }
        
        return yDepOnX;
    }

}
