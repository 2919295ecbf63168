/*
 * Raises a platform by howHigh while the linked SwitchActivator is activated and lowers it back to
 * its start when not. It moves a fixed speed × deltaTime per physics step through its Rigidbody2D.
 * reachedTop and reachedBottom stop the motion at each end. While reset is set from outside,
 * Update forces the switch off, which sends the platform down.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/UpPlatform")]
public class UpPlatform : MonoBehaviour       //ako ce nekakve dace na platformu a i inace; dodati ovaj platformi collider i rb
{

    public SwitchActivator swa;
    public float speed;
    public float howHigh;
    Vector3 originalPos;
    public bool reachedTop;
    bool reachedBottom;
    Vector3 targetUpPos, targetDownPos;
    Rigidbody2D rb;
    Vector3 targetPos;
    public bool reset;

    void Start()
    {
        originalPos = transform.position;
        targetUpPos = originalPos + new Vector3(0, howHigh, 0);
        targetDownPos = originalPos - new Vector3(0, howHigh, 0);
        rb = GetComponent<Rigidbody2D>();
        targetPos = transform.position;
    }

    void FixedUpdate()
    {
        // Moving in one direction clears the flag for the opposite end, so the platform can move
        // again after the switch flips.
        if (swa.activated && !reachedTop)
        {
            targetPos = transform.position + new Vector3(0, 1, 0) * Time.deltaTime * speed;
            reachedBottom = false;
        }
        else if (!swa.activated && !reachedBottom)
        {
            targetPos = transform.position - new Vector3(0, 1, 0) * Time.deltaTime * speed;
            reachedTop = false;
        }
        if (swa.activated)
        {
            // Ends are tested after the new target is chosen, so the platform can pass an end by
            // one step before stopping.
            if (transform.position.y >= originalPos.y + howHigh)
            {
                reachedTop = true;
            }
        }
        if (!swa.activated)
        {
            if (transform.position.y <= originalPos.y)
            {
                reachedBottom = true;
            }
        }
        // When neither move branch runs, targetPos keeps its last value and the body holds there.
        rb.MovePosition(targetPos);
    }

    void Update()
    {
        if(reset)
        {
            // This is re-applied every frame while reset stays true, so the switch cannot stay on
            // until reset is cleared.
            swa.activated = false;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
    }
    void OnCollisionExit2D(Collision2D col)
    {
    }
}
