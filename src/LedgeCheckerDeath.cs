/*
 * Sets the player's static death flags when this trigger touches a DeathTouch hazard. Chaotic and
 * plain hazards kill at once; water starts a drowning sequence.
 */
using UnityEngine;
using System.Collections;

public class LedgeCheckerDeath : MonoBehaviour {

    public GameObject ply;

    void Start () {

	}

	void Update () {

	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the first matching flag counts, checked in the order chaotic, water, blank.
        if(col.gameObject != null && col.GetComponent<DeathTouch>() != null)
        {
            if(col.GetComponent<DeathTouch>().chaotic)
            {
                PlayerBehaviour.dead = true;
                PlayerBehaviour.chaoticDeath = true;
            } else if (col.GetComponent<DeathTouch>().water)
            {
                // Two chained coroutines follow: after 0.1 s gravity drops to a quarter so the
                // player sinks slowly, and 1.5 s later drowning is flagged, 1.6 s after contact.
                CoroutineManager.Core.startCoroutine(SetWaterGravity());
                ply.GetComponent<Animator>().CrossFade("To Drowning", 0.15f);
            } else if (col.GetComponent<DeathTouch>().blankDeath)
            {
                PlayerBehaviour.dead = true;
            }
        }
    }

    IEnumerator SetWaterGravity()
    {
        yield return new WaitForSeconds(0.1f);
        ply.GetComponent<Rigidbody2D>().gravityScale = 0.25f;

        CoroutineManager.Core.startCoroutine(WaterKillPlayer());
    }

    IEnumerator WaterKillPlayer()
    {
        yield return new WaitForSeconds(1.5f);
        PlayerBehaviour.dead = true;
        PlayerBehaviour.drownDeath = true;
    }
}
