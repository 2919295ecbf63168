/*
 * Moves a platform between its start position and start plus offset in response to a
 * SwitchActivator's events. It subscribes to SwitchActivated and SwitchDisabled on each trigger
 * entry and unsubscribes on each exit, so the lever drives it only while something is inside.
 * StartMoving and DisableMoving choose the direction FixedUpdate eases toward, restart the timing
 * and drive a ConstantlyRotate child. CheckPositions samples the position every 0.1 s and fades
 * out the audio once motion on the elevator's axis stops. Reset sends it back to the start and
 * switches the lever off.
 */
using UnityEngine;
using System.Collections;

public class WoodenElevatorUpdated : MonoBehaviour 
{
    public float timeTakenDuringLerp;
    private float timeStartedLerping;
    public Vector3 offset;
    public SwitchActivator swa;
    public bool goDownOnDisable;

    private Vector3 finalPosition;
    private Vector3 startPosition;
    private Vector3 lastPos;
    private bool started;
    private AudioSource audio;
    private bool fadeAudioOnce;
    private bool firstDirection;
    private bool secondDirection;
    private bool stop;

    /// <summary>
    /// Found among children in Start when not set; Start disables it until movement begins.
    /// </summary>
    private ConstantlyRotate cr;

    // Use this for initialization
    void Start()
    {
        if (swa == null)
        {
            swa = GetComponentInChildren<SwitchActivator>();
        }

        if (cr == null)
        {
            cr = GetComponentInChildren<ConstantlyRotate>();
        }

        this.startPosition = this.transform.position;
        this.finalPosition = this.transform.position + this.offset;
        this.cr.enabled = false;
        audio = GetComponent<AudioSource>();
        CoroutineManager.Core.startCoroutine(CheckPositions());
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = this.gameObject.transform;
        }

        // This runs for any collider, not only the player, and is undone on that collider's exit.
        this.swa.SwitchActivated += StartMoving;
        this.swa.SwitchDisabled += DisableMoving;
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = null;
        }

        this.swa.SwitchActivated -= StartMoving;
        this.swa.SwitchDisabled -= DisableMoving;
    }

    private IEnumerator CheckPositions()
    {
        while (true)
        {
            this.lastPos = this.transform.position;
            yield return new WaitForSecondsRealtime(0.1f);
            // The watched axis comes from the offset: an equal x means vertical travel is watched,
            // and an equal y means horizontal travel. If both differ, no fade-out happens here.
            if (this.startPosition.x == this.finalPosition.x)
            {
                // fadeAudioOnce allows one fade-out per stop, and any movement on the watched axis
                // re-arms it.
                if (this.transform.position.y == this.lastPos.y && fadeAudioOnce == false)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", audio));
                    fadeAudioOnce = true;
                }
                if (this.transform.position.y != this.lastPos.y)
                {
                    fadeAudioOnce = false;
                }
            }
            else if (this.startPosition.y == this.finalPosition.y)
            {
                if (this.transform.position.x == this.lastPos.x && fadeAudioOnce == false)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", audio));
                    fadeAudioOnce = true;
                }
                if (this.transform.position.x != this.lastPos.x)
                {
                    fadeAudioOnce = false;
                }
            }
            // This extra frame passes before lastPos is sampled again at the top of the loop.
            yield return null;
        }
    }

    private void FixedUpdate()
    {
        if (firstDirection == true)
        {
            float timeSinceStarted = Time.time - this.timeStartedLerping;
            // Example: with timeTakenDuringLerp 2, after 0.5 s each step closes a quarter of the
            // remaining gap. Past 2 s the factor exceeds 1, Lerp clamps it, and the position snaps
            // to the target.
            float percentageComplete = timeSinceStarted / this.timeTakenDuringLerp;
            this.transform.position = Vector3.Lerp(this.transform.position, this.finalPosition, percentageComplete);
        }
        else if (secondDirection == true)
        {
            float timeSinceStarted = Time.time - this.timeStartedLerping;
            float percentageComplete = timeSinceStarted / this.timeTakenDuringLerp;
            this.transform.position = Vector3.Lerp(this.transform.position, this.startPosition, percentageComplete);
        }

        // Both flags are false only before the first move or after a stop without goDownOnDisable;
        // reaching a target does not clear them.
        if (firstDirection == false && secondDirection == false)
        {
            this.cr.enabled = false;
        }
    }

    private void StartMoving()
    {
        // Restarting the clock on each call makes every new activation begin its ease from a small
        // factor.
        this.timeStartedLerping = Time.time;
        if (!audio.isPlaying)
        {
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
        }

        this.firstDirection = true;
        this.secondDirection = false;

        if (this.cr.enabled == false)
        {
            this.cr.enabled = true;
            // left is false while heading toward finalPosition; DisableMoving and Reset set it
            // true for the return.
            this.cr.left = false;
        }

        started = true;
    }

    private void DisableMoving()
    {
        // goDownOnDisable decides whether switching off sends the platform back to startPosition
        // or freezes it where it is.
        if (goDownOnDisable)
        {
            firstDirection = false;
            this.timeStartedLerping = Time.time;
            this.secondDirection = true;
            if (!audio.isPlaying)
            {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
            }
            this.cr.enabled = true;
            this.cr.left = true;
        }
        else
        {
            stop = true;
            this.firstDirection = false;
            this.secondDirection = false;
            this.cr.enabled = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Collision contact parents the player as trigger entry does, so either collider keeps
            // the player attached.
            col.gameObject.transform.parent = this.gameObject.transform;
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = null;
        }
    }

    public void Reset()
    {
        firstDirection = false;
        this.timeStartedLerping = Time.time;
        secondDirection = true;

        // The rotator and audio start only when the platform is away from the start, but the
        // return direction is set either way.
        if (this.transform.position != this.startPosition)
        {
            this.cr.enabled = true;
            this.cr.left = true;
            if (!audio.isPlaying)
            {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
            }
        }

        // If the lever was on, its next Update plays the off sound and raises SwitchDisabled,
        // which reaches DisableMoving only while subscribed.
        swa.activated = false;
    }
}
