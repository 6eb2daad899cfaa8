/*
 * Shows the second story section by activating its first four children, one per second. Each
 * coroutine run starts the next one until index 3 has been shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Story2Controls : MonoBehaviour
{
    [SerializeField]
    GameObject storySec;
    int objNum;

    private void Start()
    {
        storySec.SetActive(false);
    }

    public void ShowStory2()
    {
        storySec.SetActive(true);

        StartCoroutine(showObject(0));
    }

    private IEnumerator showObject(int objNum)
    {
        storySec.transform.GetChild(objNum).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        objNum += 1;
        if (objNum < 4)
        {
            StartCoroutine(showObject(objNum));
        }
        
    }
}
