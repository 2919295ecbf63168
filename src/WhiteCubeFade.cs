/*
 * Fades ObjectToFade's sprite in or out, one way only, once the player leaves this trigger.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/WhiteCubeFade")]
public class WhiteCubeFade : MonoBehaviour
{
    [Header("Ako fadeIn, onda se pojavi, u suprotnom nestane")]
    public bool fadeIn;
    bool fade;
    public GameObject ObjectToFade;
    SpriteRenderer spr;
    public float speed;

    void Start()
    {
        spr = ObjectToFade.GetComponent<SpriteRenderer>();
        // Start forces the opposite of the end state: fully transparent when fading in, fully
        // opaque when fading out.
        if (fadeIn)
        {
            spr.color = new Color32(255, 255, 255, 0);
        }
        else
        {
            spr.color = new Color32(255, 255, 255, 255);
        }
    }

    void Update()
    {
        if (fade)
        {
            if (fadeIn)
            {
                // Lerping by speed × deltaTime each frame approaches the target alpha without
                // quite reaching it.
                spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * speed);
            }
            else
            {
                spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 0), Time.deltaTime * speed);
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            // fade is never cleared, so re-entering the trigger changes nothing.
            fade = true;
        }
    }
}
