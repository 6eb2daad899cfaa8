/*
 * Ends the level when a 2D collider enters the goal's trigger. It flags and stops the player,
 * records the star count at that moment and plays a sound. Two seconds later it shows the level
 * stats and panel, clears the input canvas, checks whether the next world unlocks and returns the
 * player to the local origin.
 */
using UnityEngine;

public class TargetReached : MonoBehaviour
{
    LevelManager levelManager;
    GameObject player;
    public MovePlayerInCanvas movePlayer;
    public MakePath makePath;
    public StarsManager stars;
    public bool targetReached;
    int starCount;
    AudioControls audios;
    void Awake()
    {
        levelManager = FindObjectOfType<LevelManager>();
        player = GameObject.FindGameObjectWithTag("Player");
        movePlayer = FindObjectOfType<MovePlayerInCanvas>();
        makePath = FindObjectOfType<MakePath>();
        stars = FindObjectOfType<StarsManager>();
        targetReached = false;
    }

    private void Start()
    {
        audios = FindObjectOfType<AudioControls>();   
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        movePlayer.targetReached = true;
        // The count is read now, so stars touched during the two-second delay are not counted.
        starCount = stars.starsCollected;
        audios.playAudios("reached");
        movePlayer.StopCharacterMove();
        Invoke("ShowLevelsPanel", 2f);
        
    }

    void ShowLevelsPanel()
    {
       levelManager.ShowLevelStat(starCount);
       levelManager.ShowLevelPanel(true);
        movePlayer.StopCharacterMove();
        makePath.ClearInputCanvas();
        levelManager.ShouldUnlockNextWorld();
        player.transform.localPosition = new Vector3(0, 0, 0);
    }
}
