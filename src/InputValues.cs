/*
 * Holds three text inputs as strings, each starting as "1".
 */
using UnityEngine;

public class InputValues : MonoBehaviour {
    
    private string inputValue_1 = "1";
    private string inputValue_2 = "1";
    private string inputValue_3 = "1";

    public string Input_1 {
        get
        {
            // A null value is replaced by "0" and stored, so the next read after a null assignment
            // returns "0". An empty string is returned unchanged.
            if(inputValue_1 == null)
            {
                inputValue_1 = "0";
            }
            return inputValue_1;
        }

        set
        {
            inputValue_1 = value;
        }
    }
    public string Input_2
    {
        get
        {
            if (inputValue_2 == null)
            {
                inputValue_2 = "0";
            }
            return inputValue_2;
        }

        set
        {
            inputValue_2 = value;
        }
    }
    public string Input_3
    {
        get
        {
            if (inputValue_3 == null)
            {
                inputValue_3 = "0";
            }
            return inputValue_3;
        }

        set
        {
            inputValue_3 = value;
        }
    }
}
