/*
 * Shows the level title once fadeIn is set from outside. The title fades to opaque, drifts to the
 * camera's x and 2.5 above its start, and shrinks toward half size. 6.5 s later it fades out, and
 * 4.5 s after that the object is destroyed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/NaslovBehavior")]
public class NaslovBehavior : MonoBehaviour
{
    public bool fadeIn;
    bool fadeOut;
    SpriteRenderer spr;
    float startY;

    bool callOnce;

    void Start()
    {
         spr = GetComponent<SpriteRenderer>();
         startY = transform.position.y;
    }

    void Update()
    {
        if (fadeIn)
        {
            // Each frame closes 0.6 × deltaTime of the remaining gap, so the fade, drift and
            // shrink slow down as they near their targets.
            spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.6f);
            transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x,
                startY + 2.5f, transform.position.z), Time.deltaTime * 0.6f);

            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.5f, 0.5f, 0.5f), Time.deltaTime * 0.6f);
            // callOnce makes sure the timed fade-out sequence starts only once.
            if(callOnce == false)
            {
                StartCoroutine(EndNaslov());
                callOnce = true;
            }
        }

        if(fadeOut)
        {
            spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 0), Time.deltaTime * 1.1f);
        }
    }

    IEnumerator EndNaslov()
    {
        yield return new WaitForSeconds(6.5f);
        fadeOut = true;
        // Clearing fadeIn stops the drift and the shrink where they are.
        fadeIn = false;
        StartCoroutine(DestroyNaslov());
    }
    IEnumerator DestroyNaslov()
    {
        yield return new WaitForSeconds(4.5f);
        if(gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}
