using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plots the player's function as a row of dot objects and records their positions in order for the
/// bird to follow.
/// </summary>
public class MakePath : MonoBehaviour
{
    public Transform pointPrefab;
    MovePlayerInCanvas player;
    int dictContentCount;
    //dic to store all target points
   
    public Dictionary<int, Vector3> coOrdinates = new Dictionary<int, Vector3>();
    public float yBasedOnX;
    FuncNamesManager funcNamesManager;
    GameObject pathCordinatesContainer;
    InputValues inputVals;
    string funcName;
    PathValueGenerator pathValueGenerator;
    PropertiesHandler props;
    int res;

    float pointGenDif;
    public float rad;
    public float h;
    public float k;

    
    ExpressionCalculator expCalc;

   
    Vector3 ScreenBoundsInworldPoint;
    private LineRenderer lineRenderer;

    // Start is called before the first frame update
    void Start()
    {
       
        player = FindObjectOfType<MovePlayerInCanvas>();
        funcNamesManager = FindObjectOfType<FuncNamesManager>();
        pathCordinatesContainer = GameObject.Find("pathCordinatesContainer");
        pathValueGenerator = FindObjectOfType<PathValueGenerator>();
        inputVals = FindObjectOfType<InputValues>();
        props = FindObjectOfType<PropertiesHandler>();
        expCalc = FindObjectOfType<ExpressionCalculator>();

        res =props.Resolution;
       
        //This controls the distance for x access dots to be generated from min to max
        pointGenDif = 0.5f;
       
        ScreenBoundsInworldPoint = GetScreenBounds();
        lineRenderer = transform.gameObject.GetComponent<LineRenderer>();
    }
    

    //to get the widht and height of the screen in terms of world position

    static Vector3 GetScreenBounds()
    {
        Vector3 screenVector = new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z);
        return Camera.main.ScreenToWorldPoint(screenVector);
    }
   
    public void DrawPathGraph()
    {

        funcName = funcNamesManager.functionName;
       
        res = props.Resolution;
        //Delete previous draw
        if (pathCordinatesContainer.transform.childCount > 0)
        {
            ClearInputCanvas();
        }
        
        // Circles are not functions of x, so they are drawn as two halves instead of one y-per-x
        // sweep.
        if(funcName == "CircleFunction")
        {
            DrawCircularPath();
        }
        else
        {
            DrawPath(funcName);
        }
  
    }

   void DrawPath(string funcName)
    {
        //get the values of x within the screen range
        Vector3 position = new Vector3();
        position.z = 0f;
        // Loop spans x from -XThreshold to +XThreshold in screen units; e.g. XThreshold 400, res
        // 40 gives i from -10 to just under 10.
        int graphDrawBound = (int)(props.XThreshold/ res);
        for (float i = -graphDrawBound ; i <graphDrawBound  ; i +=pointGenDif)

        {
            //generate the y value based on x values
            position.x =i*res;
            if (!funcName.Contains("exp"))
            {
                position.y = YValueByFunctionName(position.x, funcName);

            }
            else
            {
                // Exponentials are evaluated here in graph units then scaled back: x/res in, times
                // res out.
                position.y = Mathf.Exp(position.x / res) * res;
            }
           
            Vector3 cordinatesXForScreenBoundsCheck = transform.TransformPoint(position.x, position.y, 0);
            //To generate the dots- All points may not be generated - add condition for point to to be generated only if its within canvas width
            if ((Mathf.Abs(cordinatesXForScreenBoundsCheck.x) < ScreenBoundsInworldPoint.x)&&(Mathf.Abs(cordinatesXForScreenBoundsCheck.y)<ScreenBoundsInworldPoint.y))
            {
                Vector3 curCoordinates=DrawPathPoints(position.x, position.y, 2f);
                coOrdinates.Add(dictContentCount, curCoordinates);
                dictContentCount++;
            }
            
        }


    }

    void DrawCircularPath()
    {
        //get the values of x within the screen range
        Vector3 scaleChange = Vector3.one / 40;
        Vector3 position = new Vector3(0,0,0);
        rad = float.Parse(inputVals.Input_1);
        h = float.Parse(inputVals.Input_2);
        k = float.Parse(inputVals.Input_3);
     
        DrawCenter(scaleChange, h, k);
        //draw upper half of circle
        for (float i = h-rad; i <= h+rad; i += pointGenDif)

        {
            DrawCirclePoints(true,position, scaleChange,i);
        }
        //draw lower half
        for (float i = h+rad; i >= h-rad; i -= pointGenDif)

        {
            DrawCirclePoints(false, position, scaleChange,i);
        }
       
    }
    private void DrawCirclePoints(bool isUpperHalf,Vector3 position,Vector3 scalefactor,float iVal)
    {
        position.x = iVal * res;
        position.y = pathValueGenerator.YForCircle(isUpperHalf, position.x,rad,h,k);

        Vector3 curCoordinates = DrawPathPoints(position.x, position.y, 2f);
        coOrdinates.Add(dictContentCount, curCoordinates);
        dictContentCount++;
    }
    Vector3 DrawPathPoints(float xPos, float yPos, float scaleFactor)
    {
        Vector3 scaleChange = Vector3.one/ 40;
        Vector3 position;
        position.z = 0f;
        var pointTransform = Instantiate(pointPrefab);
        position.x = xPos;
        position.y = yPos;

        pointTransform.localPosition = position;
        pointTransform.localScale = scaleChange * scaleFactor;
        pointTransform.gameObject.name = "(" + position.x + ",  " + position.y + ")";
        pointTransform.SetParent(pathCordinatesContainer.transform, false);
        return position;
        
    }
    void DrawCenter(Vector3 scale,float h,float k)
    {
        var pointTransform = Instantiate(pointPrefab);
        // Centre is given in graph units and multiplied by res to reach canvas units like the path
        // points.
        pointTransform.position = new Vector3(h*res, k*res, 0f);
        pointTransform.localScale = scale*2;
        pointTransform.SetParent(pathCordinatesContainer.transform, false);
    }
   
    // helper function to clear input canvas points and eh drawing
    public void ClearInputCanvas()
    {
        //Clear all the drawintg before and dic
        for (int i = 0; i < pathCordinatesContainer.transform.childCount; i++)
        {
            Destroy(pathCordinatesContainer.transform.GetChild(i).gameObject);
        }
        coOrdinates.Clear();
        dictContentCount = 0;
    }

    // for normal path generation when Functionname is received
    float YValueByFunctionName(float xPosition,string functionName)
    {
       
        yBasedOnX= pathValueGenerator.YByFunctionNameDepOnX(functionName, xPosition);
        return yBasedOnX;
    }
}
