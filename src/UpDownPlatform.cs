/*
 * Moves a platform between its start height and lowY below it, once start is set. After a first
 * immediate descent, two coroutines alternate forever: up after waitForUp, then down after
 * waitForDown. FixedUpdate steps the body by speed × deltaTime in the current direction and clears
 * that direction at either bound.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/UpDownPlatform")]
public class UpDownPlatform : MonoBehaviour
{

    public float lowY, highY, speed;
    public float waitForDown, waitForUp;
    public bool start;
    bool startOnce;
    bool goUp, goDown;
    Rigidbody2D rb;
    Vector3 targetPos;
    Vector3 originalPos;
    Vector3 smoothDampVelocity = Vector3.zero;

    void Start()
    {
        startOnce = true;   //pokrece samo jednu korutinu u FixedUpdate... izbegava se da se koroutina poziva i do 64 puta
        rb = GetComponent<Rigidbody2D>();
        targetPos = transform.position;
        originalPos = transform.position;
    }

    void FixedUpdate()
    {
        // startOnce keeps this from starting a second coroutine chain on later steps.
        if (start && startOnce)
        {
            StartCoroutine(MoveUp());
            goUp = false;
            goDown = true;
            startOnce = false;
        }

        if (goUp && !goDown)
        {
            // With speed 2 and a 0.02 s step, each step moves 0.04 units.
            targetPos = transform.position + new Vector3(0, 1, 0) * Time.deltaTime * speed;
        }
        if (!goUp && goDown)
        {
            targetPos = transform.position - new Vector3(0, 1, 0) * Time.deltaTime * speed;
        }
        // The bound is checked after targetPos is computed, so the platform can end up one step
        // past it. With both flags false, targetPos stays put.
        if (transform.position.y <= originalPos.y - lowY)
        {
            goDown = false;
        }
        if (transform.position.y >= originalPos.y)
        {
            goUp = false;
        }
        rb.MovePosition(targetPos);
    }

    IEnumerator MoveUp()
    {
        // The timers run whether or not the platform reached a bound, so a short wait reverses it
        // mid-travel.
        yield return new WaitForSeconds(waitForUp);
        goUp = true; goDown = false;
        StartCoroutine(MoveDown());
    }
    IEnumerator MoveDown()
    {
        yield return new WaitForSeconds(waitForDown);
        goUp = false; goDown = true;
        StartCoroutine(MoveUp());
    }
}
