/*
 * When the player enters the trigger and bf.special is false, waits 0.4 seconds and then
 * deactivates both this portal and otherPortal.
 */
using UnityEngine;
using System.Collections;

public class BossPortalBehavior : MonoBehaviour
{
    public GameObject otherPortal;
    public BossFightSequence2 bf;

    void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.tag == "Player" && !bf.special)
            CoroutineManager.Core.startCoroutine(Delay());
    }

    IEnumerator Delay() 
    {
        yield return 0.4f;
        gameObject.SetActive(false);
        otherPortal.SetActive(false);
    }
}
