/*
 * Makes a ground block shake and then drop after the player first lands on it, and releases the
 * player if they hang from one of its ledges. Start collects child objects whose names contain
 * Climbable as the block's ledges. The first player collision starts the shake, the dust particles
 * and the Fall coroutine. Fall frees the body after fallDelay seconds and then checks which ledge
 * the player holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundWillFall : MonoBehaviour {

    public float fallDelay;

    bool once;

    Rigidbody2D rb;

    public bool inverted;

    List<GameObject> ledges = new List<GameObject>();

    LedgeChecker lc;

    void Start() {
        // A zero delay set in the inspector becomes 2 seconds.
        if (fallDelay == 0) {
            fallDelay = 2f;
        }

        rb = GetComponent<Rigidbody2D>();
        rb.isKinematic = true;

        foreach (Transform child in transform) {
            if (child.name.Contains("Climbable")) {
                ledges.Add(child.gameObject);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "Player") {
            lc = col.gameObject.GetComponentInChildren<LedgeChecker>();

            if (!once) {
                once = true;

                // A player with a negative gravity scale makes the block and its particles fall
                // upward.
                if (col.gameObject.GetComponent<Rigidbody2D>().gravityScale < 0) {
                    GetComponent<ParticleSystem>().gravityModifier = -1f;
                    rb.gravityScale = -2f;
                }

                iTween.ShakePosition(gameObject, new Vector3(.05f, .05f, 0), fallDelay);

                CoroutineManager.Core.startCoroutine(Fall());

                GetComponent<ParticleSystem>().Play();
                GetComponent<ParticleSystem>().loop = true;

            }
        }
    }

    IEnumerator Fall() {

        yield return new WaitForSeconds(fallDelay);

        rb.isKinematic = false;
        // Turning off the collider lets the block fall through whatever it rests on.
        GetComponent<Collider2D>().enabled = false;

        yield return new WaitForSeconds(0.2f);

        if (LedgeChecker.grabbedLedge) {
            for (int i = 0; i < ledges.Count; i++) {

                // Drops the player toward the side opposite sideFacing, but only when the grabbed
                // ledge belongs to this block.
                if (lc.targetLedge.gameObject == ledges[i]) {

                    if (lc.sideFacing == -1) {
                        lc.Drop(1);
                    } else {
                        lc.Drop(-1);
                    }

                }

            }
        }

    }
}
