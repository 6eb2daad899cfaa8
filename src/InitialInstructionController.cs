/*
 * Steps through the children of initialHelp one at a time. Start counts the children and hides the
 * container. showNextHelp shows the next child, hides the previous one and closes everything after
 * the last child.
 */
using UnityEngine;


public class InitialInstructionController : MonoBehaviour {
    [SerializeField] private GameObject initialHelp;
    private int curHelpCount,totalHelpCount;
	// Use this for initialization
	void Start () {
        totalHelpCount = initialHelp.transform.childCount;
        initialHelp.SetActive(false);
        

    }
    public void ShowHelp(int curHelpNum){

        initialHelp.SetActive(true);
        initialHelp.transform.GetChild(curHelpNum).gameObject.SetActive(true);
    }
    public void hideHelp(int prevHelpNum)
    {
        initialHelp.transform.GetChild(prevHelpNum).gameObject.SetActive(false);
    }
    public void showNextHelp()
    {
        // The count starts at zero, so with three children the first two calls show children 1 and
        // 2, and the third call hides the container.
        curHelpCount ++;
        if(curHelpCount < totalHelpCount){
            ShowHelp(curHelpCount);
            hideHelp(curHelpCount-1);
        }else{
            initialHelp.SetActive(false);
        }
    }
}
