using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Builds a grid of dashes and numbered labels sized to this RectTransform, spaced props.Resolution
/// pixels apart, with the origin at the centre.
/// </summary>
public class GraphStructureGenerator : MonoBehaviour {
	
    private RectTransform rt;
    private Vector3 lc_0,lc_1,lc_2,lc_3, origin;
	
    [SerializeField] private Transform graphPointPrefab;
    private List <Transform> dashObjects = new List <Transform>();
    private List <Transform> dashNumbers = new List <Transform>();

    private GameObject emptyGameObject, graphStructure, pointsContainer;

    private RectTransform dashTemplateX,dashTemplateY,labelTemplateX, labelTemplateY;
    private PropertiesHandler props;

    private Dictionary <int, RectTransform> lX_dict = new Dictionary<int, RectTransform>();
    private Dictionary <int, RectTransform> lY_dict = new Dictionary<int, RectTransform>();
    private Dictionary <int, RectTransform> linesX_dict = new Dictionary<int, RectTransform>();
    private Dictionary <int, RectTransform> linesY_dict = new Dictionary<int, RectTransform>();

    public int res;
    private int NumOfHorizontalLines,NumOfVerticalLines;
    public Camera ortCam;


	// Use this for initialization
	void Start () {
        rt = GetComponent<RectTransform>();

        // get the graph Structure gameobject where all grap representation elements are located
        graphStructure = GameObject.Find("GraphStructure");

        // get the template elements for setting up the grid
        dashTemplateX = transform.Find("GraphStructureElements/dashTempletX").GetComponent<RectTransform>();
        dashTemplateY = transform.Find("GraphStructureElements/dashTempletY").GetComponent<RectTransform>();

        labelTemplateX = transform.Find("GraphStructureElements/LabelTemplateX").GetComponent<RectTransform>();
        labelTemplateY = transform.Find("GraphStructureElements/LabelTemplateY").GetComponent<RectTransform>();

        // Getting the propertyhandler Object (dynamic data holder)
        props= FindObjectOfType<PropertiesHandler>();

        // Resolution decide how far apart each grid lines will be kept (in pixels)
        res= props.Resolution;
        

        GetLocalCorners();


	}
	private void ClearGraph(){
        // Destroys all grid elements 
        for( int i = 0; i <graphStructure.transform.childCount; i++){
            Destroy(graphStructure.transform.GetChild(i).gameObject);
        }
    }
    public void ShowHideGrid() {
        // Grid togle
        for (int i = 0; i < dashObjects.Count; i++) { 
            dashObjects[i].GetComponent<Image>().enabled = !dashObjects[i].GetComponent<Image>().enabled;
            dashNumbers[i].GetComponent<Text>().enabled = !dashNumbers[i].GetComponent<Text>().enabled;
        }
    }
    public void HideGrid() {
        // Grid hide function
        if (dashObjects[0].GetComponent<Image>().enabled) {
            for (int i = 0; i < dashObjects.Count; i++) {
                dashObjects[i].GetComponent<Image>().enabled = false;
                dashNumbers[i].GetComponent<Text>().enabled = false;
            }
        }
    }
	public void GetLocalCorners(){

        Vector3[] lc = new Vector3[4]  ; // graph points contailment area
        rt.GetLocalCorners(lc);

        lc_0 = lc[0];
        lc_2 = lc[2];
        lc_1 = lc[1];
        lc_3 = lc[3];

        // getting th number of horizontal and vertical lines needed to have on the grid
        NumOfHorizontalLines = Mathf.Abs((int)(lc_0.x * 2) / res) / 2;
        // Same rule on the height: height 600 and res 50 gives 6 lines above and 6 below the
        // centre.
        NumOfVerticalLines = Mathf.Abs((int)(lc_1.y * 2) / res) / 2;

        // Here the Orign is calculated
        origin = new Vector3((lc_0.x + lc_3.x) / 2, (lc_0.y + lc_2.y) / 2, 0);
        

        // The following part defines the graph structure according to the screen size. 
        props.XThreshold = Mathf.Abs((int) lc_0.x); // Setting the screen width as half size that has a origin in the center
        props.YThreshold = Mathf.Abs((int) lc_1.y); // Setting the screen height as half size that has a origin in the center

        // Must run after the line counts are set, since SetGraph loops over them.
        SetGraph();

    }
	private void SetGraph(){
        // this function set the graph structure according to the resolution passed.

        // Destroy is deferred to the end of the frame, so old children still count until then.
        if (graphStructure.transform.childCount > 0)
        {
            //cleanup if already has a graph there
            ClearGraph();
        }

        // The range is inclusive of both ends, giving 2 * NumOfHorizontalLines + 1 entries
        // including index 0.
        for(int i = -NumOfHorizontalLines;i < NumOfHorizontalLines+1; i++){
            // creating horizontal lines
            linesX_dict.Add(i, Instantiate(dashTemplateY));
            linesX_dict[i].SetParent(graphStructure.transform);
            linesX_dict[i].gameObject.SetActive(true);

            // Add to the dash collection
            dashObjects.Add(linesX_dict[i].transform);

            // creating numbers on the x axis
            lX_dict.Add(i, Instantiate(labelTemplateX));
            lX_dict[i].SetParent(graphStructure.transform);
            lX_dict[i].gameObject.SetActive(true);

            // Adding to a list, so they are easily hidden, shown later
            dashNumbers.Add(lX_dict[i].transform);

        }
        for(int i = -NumOfVerticalLines; i <NumOfVerticalLines+1; i ++){

            // creating herizontal lines
            linesY_dict.Add(i , Instantiate(dashTemplateX));
            linesY_dict[i].SetParent(graphStructure.transform);
            linesY_dict[i].gameObject.SetActive(true);

            // Add to the dash collection
            dashObjects.Add(linesY_dict[i].transform);

            // creating numbers on the y axis
            lY_dict.Add(i,Instantiate(labelTemplateY));
            lY_dict[i].SetParent(graphStructure.transform);
            lY_dict[i].gameObject.SetActive(true);

            // Adding to a list, so they are easily hidden, shown later
            dashNumbers.Add(lY_dict[i].transform);

        }
        // Positioning needs every dictionary entry from both loops above.
        PositionObjects();
        // Flips the new grid from the templates' visible state, so it starts hidden if the
        // templates were visible.
        ShowHideGrid();

    }
    public void PositionObjects()
    {
        // Re-reads the resolution so a changed Resolution can be applied by calling this again.
        res = props.Resolution; // getting the resoluation from the properties object.

        for(int i = -NumOfHorizontalLines;i < NumOfHorizontalLines+1; i++){
            // Position the horizontal lines
            lX_dict[i].anchoredPosition = new Vector2(i * res, -4);
            lX_dict[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);

            // ofsetting the origin,0,0 to be in the screen dead center
            if (i != 0)
            {
                // adding value labels for each dashes, texts are added
                lX_dict[i].GetComponent<Text>().text = i.ToString();
            }

            // Places the x dashes half a step below the lowest y line, e.g. 6 lines and res 50
            // gives -(300 + 25) = -325.
            linesX_dict[i].anchoredPosition = new Vector2(i * res, -(NumOfVerticalLines * res + res/2));
            
            // Every third index, including 0, is drawn larger as a major tick; C# % keeps the
            // sign, so -3 and 3 both match.
            if ((i % 3) == 0)
            {
                linesX_dict[i].localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                linesX_dict[i].localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }

			
        }
        for(int i = -NumOfVerticalLines; i < NumOfVerticalLines+1; i++){
	        // Position Vetical lines
            lY_dict[i].anchoredPosition = new Vector2(-4, i*res);
            lY_dict[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
                // ofsetting the origin, 0,0 to be in the screen dead center
            lY_dict[i].GetComponent<Text>().text = i.ToString();

            // The y dashes sit one full step left of the leftmost x line, e.g. 8 lines and res 50
            // gives -450.
            linesY_dict[i].anchoredPosition = new Vector2(-(NumOfHorizontalLines * res + res), i * res);


            if ((i % 3) == 0)
            {
                linesY_dict[i].localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                linesY_dict[i].localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }


        }
    }
}
