/*
 * Shows stories as children of storyPanel, beginning with child 0 at Start. ShowNextStory
 * activates the next child before hiding the previous one, then starts Story2Controls.
 * ShowStoryText activates one child inside a given story, as BirdsMovement does for texts 4 and 5
 * of story 0.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
    [SerializeField]
    GameObject storyPanel;
    int storyNum;
    [SerializeField]
    Story2Controls story2;

    private void Start()
    {
        ShowStory(storyNum);
    }

    public void ShowNextStory()
    {
        storyNum += 1;
        ShowStory(storyNum);
        HideStory(storyNum-1);
        story2.ShowStory2();
    }
    public void ShowStory(int storyNum)
    {
        storyPanel.SetActive(true);
        storyPanel.transform.GetChild(storyNum).gameObject.SetActive(true);
    }

    public void HideStory()
    {
        storyPanel.SetActive(false);
    }

    void HideStory(int storyNum)
    {

        storyPanel.transform.GetChild(storyNum).gameObject.SetActive(false);
    }

    public void ShowStoryText(int storyNum,int storyTextPlaceNum)
    {
        storyPanel.transform.GetChild(storyNum).GetChild(storyTextPlaceNum).gameObject.SetActive(true);
    }
}
