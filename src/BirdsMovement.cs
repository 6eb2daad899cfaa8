/*
 * Moves the GameObject it is on to the right at speed until its x passes a quarter of the world x
 * at the screen's right edge. Past that point it shows two story texts every frame and keeps
 * moving: up and right at 2 units per second on each axis, or right at 1.25 when shouldContinue is
 * set.
 */
using UnityEngine;

public class BirdsMovement : MonoBehaviour
{
    [SerializeField]
    float speed = 2;
    private GameObject bird;
    [SerializeField]
    private bool shouldContinue;

    private float screenMidWidth;
    StoryController story;
    // Start is called before the first frame update
    void Start()
    {
        story = FindObjectOfType<StoryController>();
        bird = transform.gameObject;
        // Only the x of the top-right corner's world point is kept, and it is measured once here.
        Vector3 screenBounds = ScreenBounds();
        screenMidWidth = screenBounds.x;
    }

    // Update is called once per frame
    void Update()
    {
        MoveBird();
    }

    void MoveBird()
    {
        if (transform.position.x < screenMidWidth / 4)
        {
            transform.Translate(Vector2.right * Time.deltaTime * speed);
        }
        else
        {
            story.ShowStoryText(0, 4);
            story.ShowStoryText(0, 5);

            if (!shouldContinue)
            {
                transform.Translate(Vector2.one * Time.deltaTime * 2f);
            }
            else
            {
                transform.Translate(Vector2.right * Time.deltaTime * 1.25f);
            }
            
        }
        
    }

    Vector3 ScreenBounds()
    {
        Camera mainCam = Camera.main;

        Vector3 topRightCorner = new Vector3(Screen.width, Screen.height, mainCam.transform.position.z);

        return mainCam.ScreenToWorldPoint(topRightCorner);
    }
}
