/*
 * Shows help sections chosen by the name of the pressed button, and switches between the help
 * overlay and the function panel. Start caches the audio player, the text and image inside the
 * help object's second child, and two sprites, then hides the help. The parameterless show methods
 * send a fixed serialized button through the same name matching.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

public class Help : MonoBehaviour {
    [SerializeField] private GameObject helpObject,funcnPanel;
    [SerializeField] private Button linearBtn, externalBtn;
    private LocalizedText localizedHelpText_1;
    private Image localizedHelpImage_1;
    private Sprite linearImage_1,quadImage_1; 
    private AudioControls audios;

    [SerializeField] private GameObject linearHelp,quadHelp,trigHelp,externalFuncHelp;
    // Use this for initialization
    void Start () {
        audios = FindObjectOfType<AudioControls>();
            localizedHelpText_1 = helpObject.transform.GetChild(1).GetChild(0)?.GetComponent<LocalizedText>();
        localizedHelpImage_1 = helpObject.transform.GetChild(1).GetChild(1).GetComponent<Image>();

        linearImage_1 = Resources.Load("Images/helpImages/LinearHelp", typeof(Sprite)) as Sprite;
        quadImage_1 = Resources.Load("Images/helpImages/quad_1", typeof(Sprite)) as Sprite;
        // Starting hidden leaves the function panel active.
        HideHelpPanel();

    }
    public void ShowHelp(Button button)
    {
        funcnPanel.SetActive(false);
        string btnName = button.transform.name;
        Debug.Log(btnName);
        audios.playAudios("click");
        // Name tests are case-sensitive substring checks, and they are not exclusive. If a name
        // holds two section keywords, each branch clears all sections, so the later branch's
        // section is the one left showing.
        if (btnName.Contains("Linear"))
        {
            DisableActiveHelps();
            linearHelp.SetActive(true);
        }
        if (btnName.Contains("quadriatic"))
        {
            DisableActiveHelps();
            quadHelp.SetActive(true);
        }

        // This branch swaps the text key and hides the image, but does not touch the four help
        // sections.
        if (btnName.Contains("Circle"))
        {
            localizedHelpText_1.Key = "circleHelpText";
            localizedHelpImage_1.enabled = false;
        }
        if (btnName.Contains("Trigonometric"))
        {
            DisableActiveHelps();
            trigHelp.SetActive(true);
        }
        if (btnName.Contains("External"))
        {
            DisableActiveHelps();
            externalFuncHelp.SetActive(true);

        }
        // The overlay opens even when no keyword matched.
        helpObject.SetActive(true);

    }
    public void ShowHelp()
    {
        funcnPanel.SetActive(false);
        helpObject.SetActive(true);
        ShowHelp(linearBtn);
    }
    public void ShowExternalHelp()
    {
        funcnPanel.SetActive(false);
        helpObject.SetActive(true);
        ShowHelp(externalBtn);
    }
    public void HideHelpPanel()
    {
        funcnPanel.SetActive(true);
        helpObject.SetActive(false);
    }
    private void DisableActiveHelps(){
        linearHelp.SetActive(false);
        quadHelp.SetActive(false);
        trigHelp.SetActive(false);
        externalFuncHelp.SetActive(false);
    }

  
}
