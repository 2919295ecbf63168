/*
 * A lever the player toggles with E or keypad Enter while inside its trigger and not holding a
 * picked-up object. Update turns changes of activated into one-shot effects: the matching lever
 * sound and the SwitchActivated or SwitchDisabled event. It detects changes by comparing against
 * playOnceOn, so activated set by other scripts also fires the events. FixedUpdate eases the
 * handle to x 0.7 tilted -30 degrees when on, and to x -0.7 tilted 30 degrees when off. A one-time
 * lever stops accepting input after its first event.
 */
using System;
using UnityEngine;

[AddComponentMenu("Scripts/Global/Environment/SwitchActivator")]
public class SwitchActivator : MonoBehaviour
{
    public delegate void SwitchActivatedEventHandler();
    public delegate void SwitchDisabledEventHandler();

    public event SwitchActivatedEventHandler SwitchActivated;
    public event SwitchDisabledEventHandler SwitchDisabled;

    public bool oneTimeLever;
    public bool activated;
    public bool canUseSwitch = true;
    public Transform handle;
    public bool insideTrigger;

    public AudioSource leverOn;
    public AudioSource leverOff;

    /// <summary>
    /// Records the last state reported, so each sound and event fires once per change of activated
    /// rather than every frame.
    /// </summary>
    private bool playOnceOn;

    private void OnSwitchActivated()
    {
        if (this.SwitchActivated != null)
        {
            this.SwitchActivated();
        }
        // canUseSwitch is cleared after the handlers run, so the handlers still see it as true.
        if (oneTimeLever)
        {
            canUseSwitch = false;
        }
    }

    private void OnSwitchDisabled()
    {
        if (this.SwitchDisabled != null)
        {
            this.SwitchDisabled();
        }
        if (oneTimeLever)
        {
            canUseSwitch = false;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (!PlayerBehaviour.pickedUpObject)
        {
            // The two branches test opposite values of activated, so a single press flips it
            // exactly once.
            if ((Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter)) && !activated && this.insideTrigger && this.canUseSwitch)
            {
                this.activated = true;
            }
            else if ((Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter)) && this.activated && this.insideTrigger && this.canUseSwitch)
            {
                this.activated = false;
            }
        }

        if (this.activated)
        {
            if (this.playOnceOn == false)
            {
                leverOn.Play();
                this.playOnceOn = true;
                // The sound plays before the event, and subscribers run synchronously inside this
                // Update.
                this.OnSwitchActivated();
            }
        }
        else
        {
            if (this.playOnceOn == true)
            {
                leverOff.Play();
                this.playOnceOn = false;
                this.OnSwitchDisabled();
            }
        }
    }

    private void FixedUpdate()
    {
        if (this.activated)
        {
            this.handle.localPosition = Vector3.Lerp(this.handle.localPosition, new Vector3(0.7f, this.handle.localPosition.y, this.handle.localPosition.z), Time.deltaTime * 2);
            this.handle.localRotation = Quaternion.Slerp(this.handle.localRotation, Quaternion.Euler(new Vector3(this.handle.localRotation.x, this.handle.localRotation.y, -30)), Time.deltaTime * 2);
        }
        else
        {
            this.handle.localPosition = Vector3.Lerp(this.handle.localPosition, new Vector3(-0.7f, this.handle.localPosition.y, this.handle.localPosition.z), Time.deltaTime * 2);
            this.handle.localRotation = Quaternion.Slerp(this.handle.localRotation, Quaternion.Euler(new Vector3(this.handle.localRotation.x, this.handle.localRotation.y, 30)), Time.deltaTime * 2);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            this.insideTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            this.insideTrigger = false;
        }
    }
}
