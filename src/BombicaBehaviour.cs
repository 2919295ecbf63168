/*
 * Moves a bomb along its local left each physics step and sets off its child ClaymoreBlast when it
 * touches any listed tag. It kills a balloon head through its parent and the player on Balloon
 * contact. Once no children remain, it starts a coroutine that destroys the explosion object and
 * then itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombicaBehaviour : MonoBehaviour {
    Rigidbody2D rb;

    public float moveSpeed;

    bool once;

    public GameObject explosion;

    void Start () {
        rb = GetComponent<Rigidbody2D> ();
    }

    void FixedUpdate () {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the speed is per second.
        transform.position += -transform.right * Time.deltaTime * moveSpeed;

        // Having no children is treated as the blast being gone. The once flag keeps the coroutine
        // from starting on every step.
        if (transform.childCount == 0 && !once) {
            CoroutineManager.Core.startCoroutine (DestroyMe ());
            once = true;
        }
    }

    IEnumerator DestroyMe () {
        yield return 1.5f;
        Destroy (explosion);
        Destroy (gameObject);
    }

    void OnTriggerEnter2D (Collider2D col) {
        if (col.tag == "Player" || col.tag == "FallingRock" || col.tag == "Box" || col.tag == "StickArrow" || col.tag == "DestroyArrow" || col.tag == "DestroyBombica") {
            // The child count check keeps GetComponentInChildren from returning null here.
            if (transform.childCount != 0) {
                GetComponentInChildren<ClaymoreBlast> ().Explode ();
            }
        }

        if (col.tag == "BalloonHead") {
            col.gameObject.GetComponentInParent<AirBalloonControls> ().Die ();
            GetComponentInChildren<ClaymoreBlast>().Explode ();
        }

        if (col.tag == "Balloon") {
            // The player is looked up by the object name "Player" and not by the collider.
            GameObject.Find ("Player").GetComponent<PlayerBehaviour> ().Die ();
            GetComponentInChildren<ClaymoreBlast> ().Explode ();
        }
    }
}
