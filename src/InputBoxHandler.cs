using UnityEngine;
using UnityEngine.UI;
public class InputBoxHandler : MonoBehaviour {
    public InputField mainInputField_1,mainInputField_2,mainInputField_3;
    private string inputString1,inputString2,inputString3;
    private InputValues inputValue;
    private PathValueGenerator pathFunc;

	// Use this for initialization
	void Start () {
        // Finding the gameobject , setting it as an input field.
        mainInputField_1 = transform.Find("Input_1")?.GetComponent<InputField>();
        mainInputField_2 = transform.Find("Input_2")?.GetComponent<InputField>();
        mainInputField_3 = transform.Find("Input_3")?.GetComponent<InputField>();
        // if the object is not null adding a listner to detrct value changes
        if (mainInputField_1 != null)
            mainInputField_1.onValueChanged.AddListener((a) => { ValueChangeCheck_1(); });

        if (mainInputField_2 != null)
            mainInputField_2.onValueChanged.AddListener((a) => { ValueChangeCheck_2(); });

        if (mainInputField_3 != null)
            mainInputField_3.onValueChanged.AddListener((a) => { ValueChangeCheck_3(); });
        

        
        inputValue = FindObjectOfType<InputValues>();
        pathFunc = FindObjectOfType<PathValueGenerator>();
        
    }
    public void ValueChangeCheck_1(){
        // Manage Data assigning and refreshing the points, refreshm presentric path

        inputString1 = mainInputField_1.text;
        inputValue.Input_1 = inputString1;

        // Any edit re-runs the path generator with all three stored inputs, not just the one
        // changed.
        pathFunc.SetNewInputValues();
    }
    public void ValueChangeCheck_2()
    {
        // Manage Data assigning and refreshing the points, refreshm presentric path

        inputString2 = mainInputField_2.text;
        inputValue.Input_2 = inputString2;

        pathFunc.SetNewInputValues();
    }

    public void ValueChangeCheck_3()
    {
        // Manage Data assigning and refreshing the points, refreshm presentric path

        inputString3 = mainInputField_3.text;
        inputValue.Input_3 = inputString3;

        pathFunc.SetNewInputValues();
    }

    /// <summary>
    /// Setting text fires onValueChanged, so each reset also updates InputValues and regenerates
    /// the path once per field.
    /// </summary>
    public void ResetValues (string resetValTo){
        if (mainInputField_1 != null)
        {
            mainInputField_1.text = resetValTo;
        }

        if (mainInputField_2 != null)
        {
            mainInputField_2.text = resetValTo;
        }

        if (mainInputField_3 != null)
        {
            mainInputField_3.text = resetValTo;
        }
    }

    public void ResetValues(int resetValTo)
    {
        if (mainInputField_1 != null)
        {
            mainInputField_1.text = resetValTo.ToString();
        }

        if (mainInputField_2 != null)
        {
            mainInputField_2.text = resetValTo.ToString();
            Debug.Log("reset_2 called");
        }

        if (mainInputField_3 != null)
        {
            mainInputField_3.text = resetValTo.ToString();
        }
    }
}
