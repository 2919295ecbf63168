/*
 * Shows an interaction prompt above its parent while the player can use it. Start works out which
 * kind of parent it serves, checking for a PickableObject, then a SwitchActivator, then a
 * SwitchToggler. It also picks the gamepad or keyboard sprite and shrinks the prompt to zero.
 * Update sets showE from the parent's state, and FixedUpdate grows or shrinks the prompt to match.
 * CheckCorrectIcon repeats the sprite check every five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickableE : MonoBehaviour {

    PickableObject po;
    SwitchActivator sa;

    SwitchToggler st;

    bool forPickable;
    bool forActivator;
    bool forToggler;

    bool showE;

    SpriteRenderer sr;

    Vector3 smoothVel;

    Vector3 startScale;

    /// <summary>
    /// Starts false, so the sprite set on the renderer serves as the keyboard icon until a gamepad
    /// has been seen.
    /// </summary>
    bool gamepadIcon;

    void Start() {

        po = transform.parent.GetComponent<PickableObject>();
        sa = transform.parent.GetComponent<SwitchActivator>();
    
        st = transform.parent.GetComponent<SwitchToggler>();


        sr = GetComponent<SpriteRenderer>();

        startScale = transform.localScale;

        if (po != null) {
            forPickable = true;
        } else if (sa != null) {
            forActivator = true;
        } else if (st != null) {
            forToggler = true;
        }

        // Runs on CoroutineManager.Core and starts itself again after every check.
        CoroutineManager.Core.startCoroutine(CheckCorrectIcon());

        if(GamepadChecker.GamepadConnected) {
            if(!gamepadIcon) {
                sr.sprite = Resources.Load<Sprite>("gamepadUse");
                gamepadIcon = true;
            }
        } else {
            if(gamepadIcon) {
                sr.sprite = Resources.Load<Sprite>("keyboardUse");
                gamepadIcon = false;
            }
        }

        transform.localScale = new Vector3(0, 0, 0);

    }

    void Update() {

        // Keeps the prompt upright when the parent rotates.
        transform.rotation = Quaternion.identity;

        if (forPickable) {

            // For a pickable, the prompt shows only while the player is inside its trigger and the
            // object is not being carried.
            if (po.insideTrigger && !po.pickedUp) {
                showE = true;
            } else if (!po.insideTrigger || po.pickedUp) {
                showE = false;
            }
        }


        if (forActivator) {

            // A switch that can't be used hides the prompt even when the player is inside.
            if (!sa.canUseSwitch) {
                showE = false;
                return;
            }

            if (sa.insideTrigger) {
                showE = true;
            } else {
                showE = false;
            }
        }

        if (forToggler) {

            if (st.insideTrigger) {
                showE = true;
            } else {
                showE = false;
            }
        }

    }

    void FixedUpdate() {

        if (showE) {
            // With a 0.02 s step the smoothing time is 0.2 s. The hidden size keeps z at 1.
            transform.localScale = Vector3.SmoothDamp(transform.localScale, startScale, ref smoothVel, Time.deltaTime * 10f);
        } else {
            transform.localScale = Vector3.SmoothDamp(transform.localScale, new Vector3(0, 0, 1), ref smoothVel, Time.deltaTime * 10f);
        }

    }

    IEnumerator CheckCorrectIcon() {

        yield return new WaitForSeconds(5f);

        if(GamepadChecker.GamepadConnected) {
            if(!gamepadIcon) {
                sr.sprite = Resources.Load<Sprite>("gamepadUse");
                gamepadIcon = true;
            }
        } else {
            if(gamepadIcon) {
                sr.sprite = Resources.Load<Sprite>("keyboardUse");
                gamepadIcon = false;
            }
        }

        CoroutineManager.Core.startCoroutine(CheckCorrectIcon());

    }

}
