/*
 * Drives a crusher that waits, rises by yOffset, waits again and slams back down, in an endless
 * loop. It turns two cogwheels in opposite directions while moving. Update starts a delay
 * coroutine at each end, and each coroutine flips goUp and canKill when its wait ends. The player
 * dies on touching the trigger only while canKill is set. Players and boxes that collide are
 * parented to the crusher so they ride with it.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/MjolnirBehavior")]
public class MjolnirBehavior : MonoBehaviour
{
    Vector3 startPos, secondPos;
    bool goUp;
    [Header("Koliko ce se gore pomeriti Mjolnir")]
    public float yOffset;
    public float upSpeed;
    public float downSpeed;
    public float delay;
    public GameObject cogwheel1, cogwheel2;
    public bool canKill;

    bool coroutineOnce = true; //da se zove samo jednom

    void Start()
    {
        startPos = this.transform.position;
        // The top stop is fixed at start, so changing yOffset later has no effect on it.
        secondPos = startPos + new Vector3(0, yOffset, 0);
    }

    void Update()
    {
        // An exact position match is reached because MoveTowards snaps to the target.
        // coroutineOnce stays false while the wait runs, and goUp tells which end the crusher is
        // waiting to leave, so a wait that ends before it moves does not start another.
        if (transform.position == startPos && coroutineOnce && !goUp)
        {
            StartCoroutine(GoUp());
            GetComponent<AudioSource>().Play();
            coroutineOnce = false;
        }
        else if (transform.position == secondPos && coroutineOnce && goUp)
        {
            StartCoroutine(GoDown());
            coroutineOnce = false;
        }

        if(goUp)
        {
            // Cogwheel speed scales with travel speed. With upSpeed 2 the wheels turn 200 degrees
            // per second, and a 3 unit rise takes 1.5 s.
            cogwheel1.transform.Rotate(Vector3.forward * Time.deltaTime * upSpeed * 100);
            cogwheel2.transform.Rotate(Vector3.back * Time.deltaTime * upSpeed * 100);
            this.transform.position = Vector3.MoveTowards(this.transform.position, secondPos, Time.deltaTime * upSpeed);
        }
        else
        {
            cogwheel1.transform.Rotate(Vector3.back * Time.deltaTime * downSpeed * 100);
            cogwheel2.transform.Rotate(Vector3.forward * Time.deltaTime * downSpeed * 100);
            this.transform.position = Vector3.MoveTowards(this.transform.position, startPos, Time.deltaTime * downSpeed);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // canKill goes true when descent begins and stays true through the wait at the bottom,
        // until the next rise starts.
        if(col.tag == "Player" && canKill)
        {
            PlayerBehaviour.dead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.tag == "Box")
        {
            // Parenting makes a standing player or box move with the crusher. Exit clears the
            // parent again.
            col.gameObject.transform.parent = this.transform;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Box")
        {
            col.gameObject.transform.parent = null;
        }
    }

    IEnumerator GoUp()
    {
        yield return new WaitForSeconds(delay);
        goUp = true;
        // Rising is harmless; lethality returns in GoDown.
        canKill = false;
        coroutineOnce = true;
    }

    IEnumerator GoDown()
    {
        yield return new WaitForSeconds(delay);
        goUp = false;
        canKill = true;
        coroutineOnce = true;
    }
}
