/*
 * Lays out a level on the graph: the player's start, the star pickups and the goal. These are
 * placed on the target path by evaluating PropertiesHandler.CurrentTargetPathExpression, or on
 * sampled points when the circle marker is set. Plot is the entry point once the expression is
 * set, and PlotOldCircle redraws a given circle. The shared points dictionary and pathPoints list
 * hold sampled path points, which SetTarget and the help overlay read. PlotHelpPoints toggles that
 * overlay, and ClearTargets removes everything spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlotTargets : MonoBehaviour
{
    PropertiesHandler props;
    PathValueGenerator pathValGen;
    ExpressionCalculator calculator;
    string expressionName;
    [SerializeField]
    Transform pointPrefab;
    [SerializeField]
    Transform TargetPrefab;
    [SerializeField]
    Transform helpPrefab;
    public Vector3 curTargetPos;
    GameObject TargetContainer;
    GameObject target;
    GameObject player;
    int pointCount;
    int xPointsNum, yPointsNum;
    /// <summary>
    /// Maps a key to the point's local position. The key is graph x for general equations and a
    /// running counter for circles. pathPoints keeps the same keys in sampling order so a point can
    /// be picked by index.
    /// </summary>
    Dictionary<float, Vector3> points = new Dictionary<float, Vector3>();
    List<float> pathPoints = new List<float>();
    List<Vector3> vectorPathPoints = new List<Vector3>();
    [SerializeField]
    Transform starPrefab;
    GameObject targetPointsHolder;
    float pointGenDif;
    public float rad, h, k;
    LevelManager levelManager;
    EquationValuesHolder eqnValues;
    FuncNamesManager funcNamesManager;
    private void Awake()
    {
        TargetContainer = GameObject.Find("TargetObjects");
        targetPointsHolder = GameObject.Find("TargetPointsHolder");
        target = GameObject.Find("Target");
        props = FindObjectOfType<PropertiesHandler>();
        pathValGen = FindObjectOfType<PathValueGenerator>();
        calculator = FindObjectOfType<ExpressionCalculator>();
        levelManager = FindObjectOfType<LevelManager>();
        eqnValues = FindObjectOfType<EquationValuesHolder>();
        player = GameObject.Find("Player");
        targetPointsHolder.SetActive(false);
        // Sampling step, in graph units, between neighbouring path points.
        pointGenDif = 0.5f;
    }


    private void Start()
    {
        // The cast applies to the threshold before the integer division, so XThreshold 200 and
        // resolution 20 give 10 graph units on each side of the origin.
        xPointsNum = (int)props.XThreshold / props.Resolution;
        yPointsNum = (int)props.YThreshold / props.Resolution;

    }

    public void Plot()
    {
        expressionName = props.CurrentTargetPathExpression;
        if(expressionName == "circleExpression")
        {
            // The circle is sampled before the target is set, because SetTarget takes its position
            // from pathPoints.
            GeneratePointsForCircle();
            SetPlayerPosition(pathPoints, xPointsNum, yPointsNum);
            GenerateStarsInRandomPos();
            SetTarget(true);
        }
        else
        {
            SetPlayerPosition(pathPoints, xPointsNum, yPointsNum);
            GenerateStarsInRandomPos();
            SetTarget(false);
        }
        
    }

    private void GeneratePointsForGeneralEqns()
    {
        float x = 0,y=0,y_newRes = 0;
        // Clearing the hint points' own lists first prevents duplicate-key errors when points are
        // regenerated; the level's stars and target stay.
        if(points.Count > 0)
        {
            points.Clear();
            pathPoints.Clear();
        }

        // With xPointsNum 10 this samples graph x -10, -9.5, ... 9.5, which is forty values.
        for (float i = -xPointsNum; i < xPointsNum; i += (pointGenDif))
        {
            
                x = i;
                y = (float)calculator.EvaluateInputExpression(expressionName, x);
                float x_Res = x * props.Resolution;
                y_newRes = y * props.Resolution;
                // Only points strictly inside the thresholds on both axes are kept, so steep parts
                // that leave the visible area show as gaps.
                if (x_Res > -props.XThreshold && x_Res < props.XThreshold && y_newRes > -props.YThreshold && y_newRes < props.YThreshold)
                {
                    points.Add(i, new Vector3(x_Res, y_newRes, 0));
                    pathPoints.Add(i);
                }
        }
    }

    private void GeneratePointsForCircle()
    {
        // The int overload of Random.Range excludes its upper bound, so the radius is 1, 2 or 3
        // and the circle is centred at the origin.
        rad = Mathf.Round(Random.Range(1, 4));
        h = 0;
        k = 0;
        // The previous circle's points go first, so only this circle's points are kept.
        points.Clear();
        pathPoints.Clear();
        PrintCirclePoints(rad, h, k);
                
    }
    public void PlotOldCircle(float radius,float h,float k)
    {
        Debug.Log("Print old Circle");
        PrintCirclePoints(radius, h, k);
        SetPlayerPosition(pathPoints, xPointsNum, yPointsNum);
        GenerateStarsInRandomPos();
        SetTarget(true);
    }
    private void PrintCirclePoints(float rad, float h, float k)
    {
        Vector3 pointScale = Vector3.one / 40;
        Vector3 pos = new Vector3(0, 0, 0);
        DrawCenter(pointScale, h, k);
        Debug.Log($"Radius: {rad} (h,k): ({h}, {k})");
        // The upper half runs left to right in steps of 0.5 and the lower half runs right to left
        // in steps of 1, so the points go round the circle in order. Radius 2 gives 9 upper points
        // and 5 lower points.
        for (float i = h - rad; i <= (h + rad); i += pointGenDif)
        {
            pos.x = i * props.Resolution;
            pos.y = pathValGen.YForCircle(true, pos.x, rad, h, k);
            
            // pointCount keeps growing across calls, so keys stay unique while the lists are
            // refilled.
            points.Add(pointCount, pos);
            pathPoints.Add(pointCount);
            pointCount += 1;
        }
        for (float i = (h + rad); i >= h - rad; i -= 1)
        {
            pos.x = i * props.Resolution;
            pos.y = pathValGen.YForCircle(false, pos.x, rad, h, k);

            points.Add(pointCount, pos);
            pathPoints.Add(pointCount);
            pointCount += 1;
        }
    }

    void SetPlayerPosition(List<float> pathPoints,int xTheshold,int yThreshold)
    {
        float playerX = eqnValues.GetplayerPosx(props.WorldNum, props.LevelNum);
        float playerY = (float)calculator.EvaluateInputExpression(expressionName, playerX) * props.Resolution;
        Vector3 playerPos = new Vector3(playerX * props.Resolution, playerY, 0f);
        player.transform.localPosition = playerPos;
    }

    void GenerateStarsInRandomPos()
    {
        List<float> storedStarXCoords = eqnValues.GetStarsPosx(props.WorldNum, props.LevelNum);
        // The loop stops before the last stored x, which SetTarget uses for the goal, so that
        // position gets no star.
        for (int i = 0; i < storedStarXCoords.Count - 1; i++)
        {
            float x = storedStarXCoords[i], y;
            // Star x values are in graph units. y comes from the target expression, and both are
            // scaled by Resolution into local units.
            y = (float)calculator.EvaluateInputExpression(expressionName, x) * props.Resolution;
            Vector3 starPos = new Vector3(x * props.Resolution, y, 0);
            PrintStars(starPos);
        }
    }

    void PrintStars(Vector3 starsPos)
    {
            Transform newTransform = Instantiate(pointPrefab);
            newTransform.localScale = Vector3.one*2;
            newTransform.localPosition = starsPos;
            // Passing false keeps the local values just set, so the star sits at starsPos relative
            // to TargetContainer.
            newTransform.SetParent(TargetContainer.transform, false);

            // A trigger collider plus StarPickUp lets the player collect the star by touching it.
            newTransform.gameObject.AddComponent<PolygonCollider2D>();
            newTransform.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
            newTransform.gameObject.AddComponent<StarPickUp>();

    }

    void SetTarget(bool isCircle)
    {
        Transform newTransform = Instantiate(TargetPrefab);
        newTransform.localScale = Vector3.one;
        List<float> storedStarXCoords = eqnValues.GetStarsPosx(props.WorldNum, props.LevelNum);
        if (isCircle)
        {
            // Picks the point three quarters along pathPoints, which is on the lower half. For
            // radius 2 this is index 10, graph x 1. pathPoints must already hold the circle, as
            // Plot and PlotOldCircle ensure.
            int targetIndex = pathPoints.Count / 2 + (pathPoints.Count / 4) ;
            
            newTransform.localPosition = points[pathPoints[targetIndex]];
        }
        else
        {
            float x = storedStarXCoords[storedStarXCoords.Count - 1],y;
            y = (float)calculator.EvaluateInputExpression(expressionName, x) * props.Resolution;
            Vector3 starPos = new Vector3(x * props.Resolution, y, 0);
            newTransform.localPosition = starPos;
        }
        curTargetPos = newTransform.localPosition;
        newTransform.SetParent(target.transform, false);

        // A 4 by 8 trigger box with TargetReached makes entering the goal finish the level.
        newTransform.gameObject.AddComponent<BoxCollider2D>();
        newTransform.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        newTransform.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(4, 8);
        newTransform.gameObject.AddComponent<TargetReached>();


    }

    public Vector3 GetCurTargetPos()
    {
        return curTargetPos;
    }

    void DrawCenter(Vector3 scale, float h, float k)
    {
        Transform newTransform = Instantiate(pointPrefab);
        Vector3 pos = new Vector3(h*props.Resolution, k * props.Resolution, 0);
        newTransform.position = pos;
        newTransform.localScale = scale * 2;
        newTransform.SetParent(TargetContainer.transform, false);
    }

    public void PlotHelpPoints()
    {
        expressionName = props.CurrentTargetPathExpression;
        bool isActive = targetPointsHolder.activeSelf;
        // Works as a toggle. A visible overlay is cleared and hidden, and a hidden one is rebuilt
        // from freshly sampled points and then shown.
        if (isActive)
        {
            ClearHelpPoints();
        }
        if (!isActive)
        {
            if (expressionName == "circleExpression")
            {
                // For the circle marker the points are resampled through GeneratePointsForCircle,
                // which draws a fresh radius.
                GeneratePointsForCircle();
            }
            else
            {
                GeneratePointsForGeneralEqns();

            }
            PrintHelpPoints();
        }

        targetPointsHolder.SetActive(!isActive);



    }

    public void PrintHelpPoints()
    {
        
        
        foreach (KeyValuePair<float, Vector3> point in points)
        {
            Transform newTransform = Instantiate(helpPrefab);
            newTransform.localPosition = point.Value;
            // Each hint marker is a third of the prefab's size and is parented under
            // targetPointsHolder, so hiding the holder hides all of them.
            newTransform.localScale = Vector3.one / 3;
            newTransform.SetParent(targetPointsHolder.transform, false);

        }
    }

    public void ClearHelpPoints()
    {
        // Destroy takes effect only after the current update, so childCount stays the same during
        // the loop and every child is reached by index.
        for (int j = 0; j < targetPointsHolder.transform.childCount; j++)
        {
            Destroy(targetPointsHolder.transform.GetChild(j).gameObject);

        }
        targetPointsHolder.SetActive(false);
    }

    public void ClearTargets()
    {
        for (int j = 0; j < TargetContainer.transform.childCount; j++)
        {
            Destroy(TargetContainer.transform.GetChild(j).gameObject);

        }
        for (int j = 0; j < target.transform.childCount; j++)
        {
            Destroy(target.transform.GetChild(j).gameObject);

        }
        points.Clear();
        pathPoints.Clear();
        vectorPathPoints.Clear();

    }
}
