/*
 * Skips a section. On player contact the canvas image fades in. After a 1.5f yield the player is
 * moved to targetPosition and the image fades back out, and after another 1.5f yield this object
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SkipArea : MonoBehaviour {
    
    public GameObject canvasBlackFade;
    public Vector3 targetPosition;
    bool fadeCanvas;
    Image canvasImage;

    void Start()
    {
        canvasImage = canvasBlackFade.GetComponent<Image>();
    }

    void Update()
    {
        if (fadeCanvas)
        {
            // Fades in at rate 3.5 and out at 1.5, so the cover appears faster than it clears.
            canvasImage.color = Color.Lerp(canvasImage.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3.5f);
        }
        else
        {
            // Runs every frame while not fading, which also keeps the image transparent before the
            // trigger fires.
            canvasImage.color = Color.Lerp(canvasImage.color, new Color32(255, 255, 255, 0), Time.deltaTime * 1.5f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            fadeCanvas = true;
            CoroutineManager.Core.startCoroutine(MovePlayer(col.gameObject));
        }
    }

    IEnumerator MovePlayer(GameObject ply)
    {
        yield return 1.5f;
        ply.transform.position = targetPosition;
        fadeCanvas = false;
        CoroutineManager.Core.startCoroutine(DestroySelf());
    }

    IEnumerator DestroySelf()
    {
        yield return 1.5f;
        Destroy(gameObject);
    }
}
