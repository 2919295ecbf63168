/*
 * Turns a generator's lightning and hum on and off from a linked ground button or switch, and
 * tints its sprite to show the state. Update copies the input into enableElectricity. The
 * enableOnce and disableOnce pair then makes Enable run once per rise and Disable once per fall.
 * Power is off on the first frame, so Disable runs at once. Setting tryPower from outside plays a
 * 0.3 second flash that clears itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ElectricGeneratorController : MonoBehaviour {

    public bool enableElectricity;
    public bool tryPower;

    public PushGroundButton pgb;
    public SwitchActivator swa;

    bool enableOnce;
    bool disableOnce;

    bool tryOnce;

    SpriteRenderer sr;

    void Start() {

        sr = GetComponent<SpriteRenderer>();

    }

    void FixedUpdate() {
        if (enableElectricity) {
            sr.color = Color.Lerp(sr.color, Color.green, Time.deltaTime * 2f);
        } else {
            sr.color = Color.Lerp(sr.color, Color.white, Time.deltaTime * 2f);
        }

        // Runs after the first pair on each step, so with power on and no trial the colour is
        // pulled toward green and then toward white, settling in between. Each Lerp closes
        // deltaTime * 2 of the gap.
        if (tryPower) {
            sr.color = Color.Lerp(sr.color, Color.red, Time.deltaTime * 2f);
        } else {
            sr.color = Color.Lerp(sr.color, Color.white, Time.deltaTime * 2f);
        }
    }

    void Update() {

        if (pgb != null) {
            if (pgb.pushed) {
                enableElectricity = true;
            } else {
                enableElectricity = false;
            }
        }

        // Checked after the button, so when both are linked the switch decides.
        if (swa != null) {

            if (swa.activated) {
                enableElectricity = true;
            } else {
                enableElectricity = false;
            }
        }

        if (!enableOnce) {
            if (enableElectricity) {
                Enable();
                enableOnce = true;
                disableOnce = false;
            }
        }

        if (!enableElectricity) {
            if (!disableOnce) {
                Disable();
                disableOnce = true;
                enableOnce = false;
            }
        }

        if (tryPower) {
            if (!tryOnce) {
                Try();
                tryOnce = true;
            }
        }

    }

    void Enable() {

        // Every direct child must carry a ProceduralLightning component.
        foreach (Transform child in transform) {
            child.GetComponent<ProceduralLightning>().enabled = true;
        }

        GetComponent<AudioSource>().Play();

    }

    void Disable() {
        foreach (Transform child in transform) {
            child.GetComponent<ProceduralLightning>().enabled = false;
        }

        GetComponent<AudioSource>().Stop();
    }

    void Try() {

        Enable();

        CoroutineManager.Core.startCoroutine(TurnElectricityOff());

    }

    IEnumerator TurnElectricityOff() {

        yield return new WaitForSeconds(.3f);

        Disable();
        // Clears both flags so a later tryPower starts a new flash.
        tryOnce = false;
        tryPower = false;
    }
}
