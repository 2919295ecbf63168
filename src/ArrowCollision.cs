/*
 * Makes an arrow trigger that kills the player or a balloon while armed. Touching a StickArrow
 * surface plays the parent's sound, freezes the parent body and disarms the arrow for good.
 * Balloon heads are killed whether the arrow is armed or not.
 */
using UnityEngine;

public class ArrowCollision : MonoBehaviour {
    bool active = true;

    void OnTriggerEnter2D (Collider2D col) {
        if (col.tag == "Player" || col.tag == "Balloon") {
            if (active) {
                // Clears the other death flags so only dead is set for this hit.
                PlayerBehaviour.chaoticDeath = false;
                PlayerBehaviour.drownDeath = false;
                PlayerBehaviour.dead = true;

                if (col.tag == "Player") {
                    col.gameObject.GetComponent<PlayerBehaviour> ().Die ();
                }
            }
        }

        if (col.tag == "StickArrow") {
            GetComponentInParent<AudioSource>().Play ();
            transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            active = false;
        }

        // This branch does not check active.
        if (col.tag == "BalloonHead") {
            col.gameObject.GetComponentInParent<AirBalloonControls> ().Die ();
        }
    }
}
