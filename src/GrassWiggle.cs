/*
 * Reacts to the player passing through a trigger. Plain grass narrows its x scale by 0.1 while the
 * player is inside and eases back on exit. With tentacle set, it instead grows each axis by a
 * small random amount through iTween, then scales back to its start size in BringBack.
 */
using UnityEngine;

public class GrassWiggle : MonoBehaviour
{
    public bool tentacle;
    Vector3 tentacleScaleTo;
    int wiggle;
    Vector3 startTransform;

    void Start()
    {
        startTransform = transform.localScale;
    }

    void Update()
    {
        if (wiggle == 1)
        {
            // Lerp with Time.deltaTime * 3 closes a fraction of the gap each frame, so the scale
            // nears its target without landing exactly on it.
            transform.localScale = Vector3.Lerp(transform.localScale, startTransform - new Vector3(0.1f, 0, 0), Time.deltaTime * 3f);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, startTransform, Time.deltaTime * 3f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (!tentacle)
            {
                wiggle = 1;
            }
            else
            {
                tentacleScaleTo = startTransform + new Vector3(Random.Range(0.005f, 0.01f), Random.Range(0.005f, 0.01f), Random.Range(0.005f, 0.01f));
                // The int Random.Range(1, 3) gives a duration of 1 or 2 seconds.
                iTween.ScaleTo(gameObject, iTween.Hash("scale", tentacleScaleTo, "time", Random.Range(1, 3), "oncomplete", "BringBack", "oncompletetarget", gameObject));
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            wiggle = 0;
        }
    }

    void BringBack()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", startTransform, "time", Random.Range(1, 3)));

    }
}
