/*
 * Fades a sprite in from fully transparent white to opaque white.
 */
using UnityEngine;
using UnityEngine.UI;

public class LerpColorOnAwake : MonoBehaviour {

    SpriteRenderer spr;

    void Start() {

        spr = GetComponent<SpriteRenderer>();

        spr.color = new Color32(255, 255, 255, 0);

    }

    void Update() {
        // Each frame closes deltaTime * 1.8 of the remaining gap, so alpha nears 255 ever more
        // slowly.
        spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 1.8f); 
    }
}
