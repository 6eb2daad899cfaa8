/*
 * Supplies fixed per-level data, looked up by world number and then by level number: function
 * coefficients, an expression string, a player start x, four star x positions and a function type
 * name. Each method rebuilds its nested dictionary on every call and indexes it directly, so a
 * world or level missing from that table throws KeyNotFoundException instead of returning a
 * default. The tables cover different worlds. Linear coefficients and names exist only for world
 * 1, quadratic coefficients only for world 2, and expressions only for world 3 levels 1 to 5.
 * Start positions and stars cover worlds 1 to 3, levels 1 to 10.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

public class EquationValuesHolder : MonoBehaviour
{
    /// <summary>
    /// Returns the first and second list entries as (a, b). For world 1 level 6, the list {-2.2, 1}
    /// gives (-2.2, 1). Only world 1 exists here, so any other worldNum throws.
    /// </summary>
    public (float, float) GetLinearCoefVals(int worldNum, int level)
    {
        // These zeros are always overwritten by the lookups below; a missing key throws before the
        // method can return.
        float a = 0, b = 0;
        Dictionary<int, Dictionary<int, List<float>>> equationLinear = 
            new Dictionary<int, Dictionary<int, List<float>>>
            {
                {1, 
                    new Dictionary<int, List<float>>
                    {
                        {1, new List<float>{0, 2}},
                        {2, new List<float>{0, -1.5f}},
                        {3, new List<float>{1, 0}},
                        {4, new List<float>{-0.5f, 0}},
                        {5, new List<float>{1, -1}},
                        {6, new List<float>{-2.2f, 1}},
                        {7, new List<float>{1.5f, 2}},
                        {8, new List<float>{-3, -1}},
                        {9, new List<float>{1, -2}},
                        {10, new List<float>{-0.25f, 3.75f}}
                    }
                }
            };
        a = equationLinear[worldNum][level][0];
        b = equationLinear[worldNum][level][1];
        
        return (a, b);
    }
    
    /// <summary>
    /// Returns the three list entries as (a, b, c), so world 2 level 3 gives (1, -2, -3). Only
    /// world 2 has entries, so calls for world 1 or 3 throw KeyNotFoundException.
    /// </summary>
    public (float, float, float) GetQuadCoefVals(int worldNum, int level)
    {
        float a = 0, b = 0, c = 0;
        // Logs the key before the lookup, for example "2level 3", so the requested world and level
        // still appear in the log when the lookup throws.
        Debug.Log(worldNum +"level " + level);
        Dictionary<int, Dictionary<int, List<float>>> equationQuad = 
            new Dictionary<int, Dictionary<int, List<float>>>
            {
                {2, 
                    new Dictionary<int, List<float>>
                    {
                        { 1, new List<float>{1, 0, 0}},
                        { 2, new List<float>{0, 0, 0}},
                        { 3, new List<float>{1, -2, -3}},
                        { 4, new List<float>{.25f, -1, -1}},
                        { 5, new List<float>{.5f, 0, 0}},
                        { 6, new List<float>{.5f, 1, 0}},
                        { 7, new List<float>{1, 1, -2}},
                        { 8, new List<float>{.1f, .4f, .8f}},
                        { 9, new List<float>{.25f, 1, 1}},
                        { 10, new List<float>{-.25f, 0, 1}}
                    }
                }
            };
        a = equationQuad[worldNum][level][0];
        b = equationQuad[worldNum][level][1];
        c = equationQuad[worldNum][level][2];
        
        return (a, b, c);
    }
    
    /// <summary>
    /// Returns the stored expression text unparsed; for example, world 3 level 3 gives "cos(4 *
    /// x)". Only levels 1 to 5 of world 3 are listed, so levels 6 to 10 throw.
    /// </summary>
    public string GetExternalExpression(int worldNum, int level)
    {
        
        Debug.Log(worldNum +"level " + level);
        Dictionary<int, Dictionary<int, string>> equationExternal = 
            new Dictionary<int,Dictionary<int, string>>
            {
                {3, 
                    new Dictionary<int, string>
                    {
                        {1, "sin(x + 1)"},
                        {2, "e^x"},
                        {3, "cos(4 * x)"},
                        {4, "sin(.5 * x)"},
                        {5, "cos(x + 3)"}
                    }
                }
            };
        
        return equationExternal[worldNum][level];
    }

    /// <summary>
    /// Returns the player's start x for the level; for example, world 3 level 10 gives -3.5. All
    /// three worlds list levels 1 to 10.
    /// </summary>
    public float GetplayerPosx(int worldNum, int level)
    {
        Dictionary<int, Dictionary<int, float>> levelPlayerStartPosX =
            new Dictionary<int, Dictionary<int, float>>
            {
                {1,
                    new Dictionary<int, float>
                    {
                        {1, -3},
                        {2, 0},
                        {3, -2},
                        {4, 0},
                        {5, 1},
                        {6, -2},
                        {7, -2},
                        {8, -2},
                        {9, 0},
                        {10, -1}
                    }
                },
                {2, 
                    new Dictionary<int, float>
                    {
                        { 1, 0},
                        { 2, -5},
                        { 3, -2},
                        { 4, -2},
                        { 5, -3},
                        { 6, -1},
                        { 7, -3},
                        { 8, -6},
                        { 9, -5},
                        { 10, -6},
                    }
                },
                
                {3, 
                    new Dictionary<int, float>
                    {
                        { 1, 0},
                        { 2, -3},
                        { 3, -2},
                        { 4, -2},
                        { 5, -2},
                        { 6, -4},
                        { 7, 0},
                        { 8, -3},
                        { 9, 2},
                        { 10, -3.5f},
                    }
                }
                
            };

        return levelPlayerStartPosX[worldNum][level];
    }

    /// <summary>
    /// Returns the level's four x positions in their stored order. That order is not always
    /// ascending (world 2 level 9 gives {1, 0, -2, 2}), and values may repeat (world 3 level 8 has
    /// 0 twice). A new list is built on each call, so a caller's changes do not carry into later
    /// calls.
    /// </summary>
    public List<float> GetStarsPosx(int worldNum, int level)
    {
        Dictionary<int, Dictionary<int, List<float>>> levelStarsPosX =
            new Dictionary<int, Dictionary<int, List<float>>>
            {
                {1,
                    new Dictionary<int, List<float>>
                    {
                        {1, new List<float> {2f, 3f, 4.5f, 6f}},
                        {2, new List<float> {1.5f, 3f, 4.5f, 6f}},
                        {3, new List<float> {0f, 0.5f, 3f, 5f}},
                        {4, new List<float> {1f, 3f, 4f, 6f}},
                        {5, new List<float> {3f, 4f, 5f, 7f}},
                        {6, new List<float> {-1f, 0f, 1f, 3f}},
                        {7, new List<float> {1f, 2f, 3f, 4f}},
                        {8, new List<float> {-1f, 0f, 1f, 2f}},
                        {9, new List<float> {2f, 3f, 4f, 6f}},
                        {10, new List<float> {3f, 5f, 6f, 7f}}
                    }
                },
                {2, 
                    new Dictionary<int, List<float>>
                    {
                        { 1, new List<float> {1f, 1.5f, 2f , 2.5f}},
                        { 2, new List<float> {-3f, 0f, 4f , 5f}},
                        { 3, new List<float> {0f, 1f, 3f , 3.5f}},
                        { 4, new List<float> {0f, 2f, 4f , 5f}},
                        { 5, new List<float> {-1f, 0f, 1f, 2f}},
                        { 6, new List<float> {0f, 2f, 2.67f, 3f}},
                        { 7, new List<float> {-2f, 0f, 1 , 2f}},
                        { 8, new List<float> {-4f, -2f, 0 , 3f}},
                        { 9, new List<float> {1f, 0, -2 , 2f}},
                        { 10, new List<float> {-3.1f, 0, 3.1f , 6f}}
                    }
                },
                
                {3, 
                    new Dictionary<int, List<float>>
                    {
                        { 1, new List<float> {1.5f, 3f, 4.5f, 6.5f}},
                        { 2, new List<float> {-1f, 0f, 1f, 2f}},
                        { 3, new List<float> {0f, 2f, 4f, 5f}},
                        { 4, new List<float> {0f, 3f, 5f, 7f}},
                        { 5, new List<float> {-4f, 0, 4, 6}},
                        { 6, new List<float> {-0.244f, 0.244f, 0, 4f}},
                        { 7, new List<float> {1f, 3, 4, 5}},
                        { 8, new List<float> {0f, 2f, 3f, 0f}},
                        { 9, new List<float> {8f, 2, -4, -2}},
                        { 10, new List<float> {-1f, 0f, 0f, 3.5f}},
                    }
                }
                
            };

        return levelStarsPosX[worldNum][level];
    }

    /// <summary>
    /// Returns the function type name for the level. Only world 1 is listed, and every level in it
    /// maps to "LinearFunction", so worlds 2 and 3 throw KeyNotFoundException.
    /// </summary>
    public string GetEqnName(int worldNum, int level)
    {
        Dictionary<int, Dictionary<int, string>> eqnNames = 
            new Dictionary<int, Dictionary<int, string>>
            {
                {1, 
                    new Dictionary<int, string>
                    {
                        {1, "LinearFunction"},
                        {2, "LinearFunction"},
                        {3, "LinearFunction"},
                        {4, "LinearFunction"},
                        {5, "LinearFunction"},
                        {6, "LinearFunction"},
                        {7, "LinearFunction"},
                        {8, "LinearFunction"},
                        {9, "LinearFunction"},
                        {10, "LinearFunction"},
                    }
                },
            };
        return eqnNames[worldNum][level];
    }
}
