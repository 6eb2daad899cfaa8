using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls two background panels left and wraps each back to the right once it passes its own
/// width, giving an endless loop.
/// </summary>
public class MoveBackgrounds : MonoBehaviour
{
    RectTransform rt1;
    RectTransform rt2;
    float bgWidth;

    // Start is called before the first frame update
    void Start()
    {
        rt1 = transform.GetChild(0).gameObject.GetComponent<RectTransform>();
        rt2 = transform.GetChild(1).gameObject.GetComponent<RectTransform>();
        bgWidth =  800.97f;
    }

    void FixedUpdate()
    {
        // 20 units per second; deltaTime in FixedUpdate is the fixed step.
        float canvasChange = 20f * Time.deltaTime;

        float positionOnXForRt1 = rt1.anchoredPosition.x - canvasChange;
        float positionOnXForRt2 = rt2.anchoredPosition.x - canvasChange;
        rt1.anchoredPosition = new Vector3(positionOnXForRt1, rt1.anchoredPosition.y, 0);
        rt2.anchoredPosition = new Vector3(positionOnXForRt2, rt2.anchoredPosition.y, 0);
        // About one background width (~801); resetting to bgWidth places the panel just right of
        // its partner.
        if (rt1.anchoredPosition.x < -801f)
        {
            rt1.anchoredPosition = new Vector3(bgWidth, rt1.anchoredPosition.y, 0);
        }
        if (rt2.anchoredPosition.x < -801f)
        {
            rt2.anchoredPosition = new Vector3(bgWidth, rt2.anchoredPosition.y, 0);
        }
    }
}
