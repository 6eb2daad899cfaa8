/*
 * Moves a UI character along the path points that MakePath stored, once the character has been
 * checked to sit on the curve being drawn. StartCharacterMove tests the position, copies the
 * stored points that lie to the right of the character into pathPointsList and raises
 * moveCharacter. Update then steps toward each point in turn. When the list runs out, it stops and
 * shows the not-reached panel unless targetReached has been set. StopCharacterMove resets the
 * index and the list, so each start builds a fresh list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
public class MovePlayerInCanvas : MonoBehaviour
{
    //to store all the points on the path
    List<Vector2> pathPointsList = new List<Vector2>();
    int pathIndex = 0;
    [SerializeField]
    bool moveCharacter = false;
    RectTransform rt;
   /// <summary>
   /// LevelManager clears this on each level click; MoveCharacter shows the failure panel only
   /// while it is false.
   /// </summary>
   public bool targetReached=false;
    
    private GameObject targetReachPanel;
    private Animator anim;
    AudioControls audios;
    PlotTargets target;
    private Vector3 curTargetPos;
    private Vector3 playerPos;
    FuncNamesManager funcNamesManager;
    PathValueGenerator pathValue;
    MakePath makePath;
    PropertiesHandler props;
    ExpressionCalculator calculator;
    GraphStructureGenerator graphGen;

    // Start is called before the first frame update
    void Start()
    {
        target = FindObjectOfType<PlotTargets>();
        rt = GetComponent<RectTransform>();
        // The panel is found while active and hidden straight away, so it must be active in the
        // scene at start, because GameObject.Find skips inactive objects.
        targetReachPanel = GameObject.Find("TargetNotReached");
        targetReachPanel.SetActive(false);
        funcNamesManager = FindObjectOfType<FuncNamesManager>();
        pathValue = FindObjectOfType<PathValueGenerator>();
        makePath = FindObjectOfType<MakePath>();
        anim = GetComponent<Animator>();
        audios = FindObjectOfType<AudioControls>();
        props = FindObjectOfType<PropertiesHandler>();
        calculator = FindObjectOfType<ExpressionCalculator>();
        graphGen = FindObjectOfType<GraphStructureGenerator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (moveCharacter)
        {
            MoveCharacter();
        }


    }

    Vector3 GetPlayerIntermsOfWorldPoint(Vector3 playerPos)
    {
        Debug.Log("X position: "+ playerPos.x);
        Vector3 curPos = Camera.main.ScreenToWorldPoint(new Vector3(playerPos.x, playerPos.y, 0f));
        return curPos;
    }
    void MoveCharacter()
    {
        if (pathIndex < pathPointsList.Count)

        {
            audios.playAudios("bird");
          
            anim.SetBool("fly", true);
            // Moves at 50 units per second in anchored space toward the current point.
            rt.anchoredPosition = Vector3.MoveTowards(rt.anchoredPosition, pathPointsList[pathIndex], 50 * Time.deltaTime);

            //model rotation: turn about z toward the next point
            Vector2 look = pathPointsList[pathIndex] - rt.anchoredPosition;
            // Atan2 gives the heading in radians. For example, look (1,1) gives 45 degrees about
            // the z axis.
            Quaternion rot = Quaternion.AngleAxis(Mathf.Atan2(look.y, look.x) * Mathf.Rad2Deg, Vector3.forward);
            rt.rotation = rot;

            //check if the postion reached
            if (rt.anchoredPosition == pathPointsList[pathIndex])
            {
                // MoveTowards lands exactly on the point once it is within one step, so the
                // equality above becomes true and the index advances.
                pathIndex++;
                playerPos = rt.anchoredPosition;
              
            }

        }
        else
        {
            Debug.Log("StopCharacter");
            StopCharacterMove();
            anim.SetBool("fly", false);
                if (!targetReached)
                {
                    targetReachPanel.transform.GetChild(0).GetComponent<LocalizedText>().Key = "TargetNotReached";
                    ShowTargetNotCompleted();
                }
           
        }
    }
    private void ShowTargetNotCompleted()
    {
        targetReachPanel.SetActive(true);
    }
    public void HideTargetNotCompleted()
    {
        targetReachPanel.SetActive(false);
    }
    // Start the character movement on button press/use this and the chain of other method in this class
    public void StartCharacterMove()
    {
        curTargetPos = target.GetCurTargetPos();
            if (!IsPlayerInUserDefinedCurve())
            {
                targetReachPanel.transform.GetChild(0).GetComponent<LocalizedText>().Key = "playerNotInCurve";
            ShowTargetNotCompleted();
                return;
            }
           moveCharacter = true;
        graphGen.HideGrid();
        Dictionary<int, Vector3> dict = makePath.coOrdinates;

            // Keeps only points with x strictly greater than the character's, in the dictionary's
            // enumeration order.
            foreach (KeyValuePair<int, Vector3> item in dict)
            {
                if (item.Value.x > rt.anchoredPosition.x)
                {
                    pathPointsList.Add(item.Value);
                }
            }
          
           
        }

    /// <summary>
    /// Tests whether the character's y lies within a band around the curve at its current x. The
    /// band is ±10 for a named function, and ±4 around either the upper or the lower half for a
    /// circle. For example, with the curve at y=50, y=58 passes and y=61 fails.
    /// </summary>
    bool IsPlayerInUserDefinedCurve()
    {
        float curPlayerXPos = rt.anchoredPosition.x;
        float curPlayerYPos = rt.anchoredPosition.y;
        string prevCurveFunctionName = funcNamesManager.functionName;
        string currentTargetexpression = props.CurrentTargetPathExpression;
        float yValByName = pathValue.YByFunctionNameDepOnX(prevCurveFunctionName, curPlayerXPos);
        bool isInCurve = false;
        if (prevCurveFunctionName.Contains("Circle"))
        {
            float radius = makePath.rad;
            float hVal= makePath.h;
            float kVal = makePath.k;
            float ycirH = pathValue.YForCircle(true, curPlayerXPos, radius,hVal,kVal);

            float ycirK= pathValue.YForCircle(false, curPlayerXPos, radius, hVal, kVal);
            if ((curPlayerYPos < ycirH + 4 &&curPlayerYPos > ycirH - 4)|| (curPlayerYPos > ycirK - 4 && curPlayerYPos < ycirK + 4))
            {
                isInCurve = true;
            }
        }
        else if (curPlayerYPos < yValByName + 10 && curPlayerYPos > yValByName - 10)
        {
            isInCurve = true;
        }
        else
        {
            isInCurve = false;
        }
        return isInCurve;
    }
      /// <summary>
      /// Atan2(0,0) is 0, so the rotation eases toward none. Slerp clamps t to 1, so with
      /// 50*deltaTime at or above 1 (50 fps or slower) it snaps fully in this one step.
      /// </summary>
      public void StopCharacterMove()
    {
        moveCharacter = false;
        pathIndex = 0;
        pathPointsList.Clear();
        Quaternion rot = Quaternion.AngleAxis((Mathf.Atan2(0, 0)) * Mathf.Rad2Deg, Vector3.forward);
        rt.rotation = Quaternion.Slerp(rt.rotation, rot, 50 * Time.deltaTime);
    }

   
}
