/*
 * Pages through the children of a panel found by name, one page visible at a time. The tutorial
 * and play buttons are hidden while it is open. StartGame loads a scene by its name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialNavControls : MonoBehaviour {

    GameObject tutorialContainer,tutrialBtn,playBtn;

    int curTuPage;
	// Use this for initialization
	void Start () {
        tutorialContainer = GameObject.Find("TutorilaPanels");
        tutrialBtn = GameObject.Find("TutorilaBtn");
        playBtn = GameObject.Find("PlayBtn");
        Debug.Log(tutorialContainer.transform.childCount);
    }
    public void showTutorial(){
        tutorialContainer.transform.GetChild(curTuPage).gameObject.SetActive(true);
        tutrialBtn.SetActive(false);
        playBtn.SetActive(false);
    }
    public void ShowNext(){
        tutorialContainer.transform.GetChild(curTuPage).gameObject.SetActive(false);
        // The last page stays shown when there is no next one.
        curTuPage = Mathf.Min(curTuPage + 1, tutorialContainer.transform.childCount - 1);
        tutorialContainer.transform.GetChild(curTuPage).gameObject.SetActive(true);
    }
    public void ShowPrev(){
        tutorialContainer.transform.GetChild(curTuPage).gameObject.SetActive(false);
        // At page 0, Max(-1, 0) gives 0, so the first page is shown again.
        curTuPage = Mathf.Max(curTuPage - 1, 0);
        tutorialContainer.transform.GetChild(curTuPage).gameObject.SetActive(true);
    }

    public void HideTutorial(){
        tutrialBtn.SetActive(true) ;
        playBtn.SetActive(true);
        // Every page is hidden but curTuPage is kept, so showTutorial reopens on the page viewed
        // last.
        for(int i = 0; i < tutorialContainer.transform.childCount ; i++){
            tutorialContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void StartGame()
    {
        SceneManager.LoadScene("GraphInCanvas");
    }
   
}
