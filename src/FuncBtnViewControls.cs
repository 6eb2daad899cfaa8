/*
 * Shows or hides the function selection buttons for the current level. It uses a table of flags,
 * keyed by world and then level, that the constructor fills, and reads the current world and level
 * from PropertiesHandler. Start must run before FunctionsControls, because Start finds
 * FunctionsContainer and PropertiesHandler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuncBtnViewControls : MonoBehaviour
{
    private GameObject functionContainer;
    private PropertiesHandler props;

        
    /// <summary>
    /// Keyed by worlds 1 to 3 and then levels 1 to 10; in every world, levels 1 to 4 are true and
    /// levels 5 to 10 are false.
    /// </summary>
    private Dictionary<int, Dictionary<int, bool>> showFunc;
    // Start is called before the first frame update
    void Start()
    {
        functionContainer = GameObject.Find("FunctionsContainer");
        props = FindObjectOfType<PropertiesHandler>();
    }


    /// <summary>
    /// Sets children 0 to 3 to the flag, then overrides child 3 with the opposite value, so child 3
    /// always ends up the reverse of the others. For world 1 level 5 the flag is false: children 0
    /// to 2 are hidden and child 3 is shown. The container needs at least four children, and a
    /// world or level outside the table throws KeyNotFoundException.
    /// </summary>
    public void FunctionsControls()
    {
        bool showFunc1 = showFunc[props.WorldNum][props.LevelNum];
        for (int i = 0; i <= 3; i++) 
        {
            functionContainer.transform.GetChild(i).gameObject.SetActive(showFunc1);
        }
        functionContainer.transform.GetChild(3).gameObject.SetActive(!showFunc1);

    }

    public FuncBtnViewControls()
    {
        showFunc = 
            new Dictionary<int, Dictionary<int, bool>>
            {
                {1, 
                    new Dictionary<int, bool>
                    {
                        {1, true},
                        {2, true},
                        {3, true},
                        {4, true},
                        {5, false},
                        {6, false},
                        {7, false},
                        {8, false},
                        {9, false},
                        {10, false},
                        
                    }
                },
                {2, 
                    new Dictionary<int, bool>
                    {
                        {1, true},
                        {2, true},
                        {3, true},
                        {4, true},
                        {5, false},
                        {6, false},
                        {7, false},
                        {8, false},
                        {9, false},
                        {10, false},
                        
                    }
                },
                {3, 
                    new Dictionary<int, bool>
                    {
                        {1, true},
                        {2, true},
                        {3, true},
                        {4, true},
                        {5, false},
                        {6, false},
                        {7, false},
                        {8, false},
                        {9, false},
                        {10, false},
                        
                    }
                }
            };
    }
}
