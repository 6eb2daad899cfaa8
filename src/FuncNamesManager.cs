/*
 * Stores an assigned button name; reading functionName returns only the text before its first
 * underscore.
 */
using UnityEngine;

public class FuncNamesManager : MonoBehaviour
{
    private string btnName = "";
    public string functionName
    {
        get
        {
            return btnName.Split('_')[0];
        }
        
        set
        {
            btnName = value;
        }
    }
}
