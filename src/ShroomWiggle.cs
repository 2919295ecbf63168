/*
 * Stretches the object 0.05 taller while the player is inside its trigger and eases it back to its
 * start scale after the player leaves.
 */
using UnityEngine;

public class ShroomWiggle : MonoBehaviour
{
    int wiggle;
    Vector3 startTransform;

    void Start()
    {
        startTransform = transform.localScale;
    }

    void Update()
    {
        if(wiggle==1)
        {
            // Lerping by 3 × deltaTime each frame gives a soft ease rather than a fixed-time
            // animation.
            transform.localScale = Vector3.Lerp(transform.localScale, startTransform + new Vector3(0, 0.05f, 0), Time.deltaTime * 3);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, startTransform, Time.deltaTime * 3);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag =="Player")
        {
            wiggle = 1;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            wiggle = 0;
        }
    }
}
