/*
 * Makes a star collectible. Any 2D collider entering its trigger counts a star in StarsManager,
 * plays a sound and starts a burst animation at seven times the scale, and the star is destroyed
 * half a second later.
 */
using UnityEngine;

public class StarPickUp : MonoBehaviour
{
    StarsManager stars;
    Animator anim;
    AudioControls audios;

    void Start()
    {
        anim = GetComponent<Animator>();
        audios = FindObjectOfType<AudioControls>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        stars = FindObjectOfType<StarsManager>();
        stars.IncreaseStar();
        
        audios.playAudios("takeStar");
        anim.SetBool("ShouldBurst", true);
        transform.localScale = Vector3.one*7;
        Invoke("DestroyObj", 0.5f);

    }

    void DestroyObj()
    {
        
        Destroy(gameObject);
    }
}
