/*
 * A spring-back lever. Pressing E or keypad Enter inside the trigger with nothing picked up sets
 * activated. FixedUpdate then swings the handle over and starts Reset once, and Reset returns the
 * lever to off 1.1 s of real time later with the off sound. Other scripts can observe only the
 * activated flag, which stays true for about that long.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Environment/SwitchToggler")]
public class SwitchToggler : MonoBehaviour
{
    public bool activated;
    public Transform handle;
    public bool insideTrigger;
    private bool resetOnce;

    public AudioSource leverOn;
    public AudioSource leverOff;

    private bool playOnceOn;

    // Update is called once per frame
    private void Update()
    {
        // Presses are ignored while activated, so the lever cannot be triggered again until Reset
        // has run.
        if (!PlayerBehaviour.pickedUpObject && this.insideTrigger && !this.activated)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                this.activated = true;
                if (this.playOnceOn == false)
                {
                    leverOn.Play();
                    this.playOnceOn = true;
                }
            }
        }
    }

    /// <summary>
    /// One velocity is shared by both directions, so a reversal carries over momentum from the
    /// previous move.
    /// </summary>
    private Vector3 smoothDampVel = Vector3.zero;

    private void FixedUpdate()
    {
        if (this.activated)
        {
            // The smooth time is deltaTime * 30, so at a 0.02 s step the handle settles in roughly
            // 0.6 s.
            this.handle.localPosition = Vector3.SmoothDamp(this.handle.localPosition, new Vector3(0.7f, this.handle.localPosition.y, this.handle.localPosition.z), ref smoothDampVel, Time.deltaTime * 30);
            this.handle.localRotation = Quaternion.Slerp(this.handle.localRotation, Quaternion.Euler(new Vector3(this.handle.localRotation.x, this.handle.localRotation.y, -30)), Time.deltaTime * 2);
            // resetOnce stops FixedUpdate from starting a new Reset on every step while activated.
            if (!this.resetOnce)
            {
                this.resetOnce = true;
                CoroutineManager.Core.startCoroutine(Reset());
            }
        }
        if (this.activated == false)
        {
            this.handle.localPosition = Vector3.SmoothDamp(this.handle.localPosition, new Vector3(-0.7f, this.handle.localPosition.y, this.handle.localPosition.z), ref smoothDampVel, Time.deltaTime * 30);
            this.handle.localRotation = Quaternion.Slerp(this.handle.localRotation, Quaternion.Euler(new Vector3(this.handle.localRotation.x, this.handle.localRotation.y, 30)), Time.deltaTime * 2);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            this.insideTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            this.insideTrigger = false;
        }
    }

    private IEnumerator Reset()
    {
        yield return new WaitForSecondsRealtime(1.1f);
        this.activated = false;
        this.resetOnce = false;

        leverOff.Play();
        this.playOnceOn = false;
    }
}
