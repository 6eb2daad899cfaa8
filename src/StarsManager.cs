/*
 * Keeps the number of stars collected, raised by one per pickup and reset to zero.
 */
using UnityEngine;

public class StarsManager : MonoBehaviour
{
    public int starsCollected;

    public void ResetStarsNum()
    {
        starsCollected = 0;
    }

    public void IncreaseStar()
    {
        starsCollected += 1;
    }
}
