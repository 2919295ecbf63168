/*
 * Makes a web sag while the player touches it and spring back when they leave, then tears it down
 * after a falling rock hits it. Start records the rest scale and position plus the sagged targets.
 * Each physics step, FixedUpdate damps this transform and other toward one pose or the other,
 * chosen by playerEntered, which the collision callbacks keep up to date. A falling rock starts a
 * one-time delayed coroutine that spawns particles and destroys the parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CobwebBehaviour : MonoBehaviour {

    public Transform other;

    bool playerEntered;

    /// <summary>
    /// Sag targets come from the rest pose: a scale of (1, 1, z) at y 2 gives a target scale of
    /// (0.91, 1.005) at y 1.9.
    /// </summary>
    float xSizeOffset;
    float ySizeOffset;
    float yPosOffset;

    // Each SmoothDamp keeps its own velocity.
    Vector3 sizeVel = Vector3.zero;
    Vector3 posVel = Vector3.zero;
    Vector3 otherSizeVel = Vector3.zero;
    Vector3 otherPosVel = Vector3.zero;

    Vector3 startSize;
    Vector3 startPos;

    public GameObject webParticles;
    bool instatiateOnce;

    /// <summary>
    /// Feeds SmoothDamp as its smoothing time through Time.deltaTime * speed, so a larger value
    /// means a slower approach. With a 0.02 s step, 30 gives 0.6 s and 10 gives 0.2 s. It stays 0
    /// until a collision sets it.
    /// </summary>
    float speed;

    void Start() {

        xSizeOffset = transform.localScale.x - 0.09f;
        ySizeOffset = transform.localScale.y + 0.005f;
        yPosOffset = transform.position.y - .1f;

        startSize = transform.localScale;
        startPos = transform.position;
    }

    void FixedUpdate() {

        if (playerEntered) {
            transform.localScale = Vector3.SmoothDamp(transform.localScale, new Vector3(xSizeOffset, ySizeOffset, transform.localScale.z), ref sizeVel, Time.deltaTime * speed);
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, yPosOffset, transform.position.z), ref posVel, Time.deltaTime * speed);

            // other starts from the values this transform received just above, not from its own,
            // so it trails this web's new pose using its own velocities.
            other.localScale = Vector3.SmoothDamp(transform.localScale, new Vector3(xSizeOffset, ySizeOffset, transform.localScale.z), ref otherSizeVel, Time.deltaTime * speed);
            other.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, yPosOffset, transform.position.z), ref otherPosVel, Time.deltaTime * speed);
        } else {
            transform.localScale = Vector3.SmoothDamp(transform.localScale, startSize, ref sizeVel, Time.deltaTime * speed);
            transform.position = Vector3.SmoothDamp(transform.position, startPos, ref posVel, Time.deltaTime * speed);

            other.localScale = Vector3.SmoothDamp(transform.localScale, startSize, ref otherSizeVel, Time.deltaTime * speed);
            other.position = Vector3.SmoothDamp(transform.position, startPos, ref otherPosVel, Time.deltaTime * speed);
        }

    }

    void OnCollisionStay2D(Collision2D col) {
        if (col.gameObject.tag == "Player") {
            playerEntered = true;

            speed = 30;
        }

        if (col.gameObject.tag == "FallingRock") {

            speed = 10;

            // Collision stay fires every step while the rock touches, so this flag lets the
            // destroy coroutine start only once.
            if (!instatiateOnce) {
                CoroutineManager.Core.startCoroutine(DestroyWeb());
                instatiateOnce = true; 
            }
        }
    }

    void OnCollisionExit2D(Collision2D col) {
        if (col.gameObject.tag == "Player") {
            playerEntered = false;
        }
    }

    IEnumerator DestroyWeb() {

        yield return new WaitForSeconds(1f);

        Instantiate(webParticles, transform.position, Quaternion.identity);
        // Destroys the parent, so the web must sit under a parent object. The one-second wait runs
        // on CoroutineManager.Core, not on this component.
        Destroy(transform.parent.gameObject);

    }
}
