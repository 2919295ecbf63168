/*
 * Moves an object between its start position and start plus offset with SmoothDamp in FixedUpdate.
 * The target comes from one of three sources: a PushGroundButton's pushed flag, a
 * SwitchActivator's activated flag, or the toEnd flag that GoToEnd and GoToStart flip back and
 * forth when no button is used. An object named Destroyer also carries the player as a child while
 * they touch.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Environment/ButtonDoor")]

public class ButtonDoor : MonoBehaviour {

    public bool noNeedForButton;

    [Header("Odgovarajuci switch")]
    public GameObject groundSwitch;

    [Header("Rucni switch")]
    public SwitchActivator swa;

    [Header("Podesavanja")]
    public Vector3 offset;
    public float upSpeed;
    public float downSpeed;

    private PushGroundButton pgb;
    private Vector3 original;

    public bool toEnd;
    public float toEndWaitTime;
    public float toStartWaitTime;

    private Vector3 smoothDampVel = Vector3.zero;

	// Use this for initialization
	void Start () {
        // groundSwitch must hold a PushGroundButton when noNeedForButton is off, since FixedUpdate
        // reads pgb without a check. Otherwise the alternating coroutine loop is started here.
        if (!noNeedForButton) {
            pgb = groundSwitch.GetComponent<PushGroundButton>();
        } else {
            CoroutineManager.Core.startCoroutine(GoToEnd());
        }

        original = transform.position;
	}
	
	void FixedUpdate () {
        if (!noNeedForButton) {
            if (pgb.pushed) {
                // The smooth time is deltaTime times the speed, so a larger upSpeed or downSpeed
                // gives a slower move. With deltaTime 0.02 and upSpeed 25, the damp time is 0.5.
                transform.position = Vector3.SmoothDamp(transform.position, original + offset, ref smoothDampVel, Time.deltaTime * upSpeed);
            } else {
                transform.position = Vector3.SmoothDamp(transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
            }
        } else {
            // An assigned SwitchActivator takes over from the timed toEnd flag; the coroutines
            // keep toggling toEnd, but it is not read on this path.
            if (swa == null) {
                if (toEnd) {
                    transform.position = Vector3.SmoothDamp(transform.position, original + offset, ref smoothDampVel, Time.deltaTime * upSpeed);
                } else {
                    transform.position = Vector3.SmoothDamp(transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
                }
            } else {
                if (swa.activated) {
                    transform.position = Vector3.SmoothDamp(transform.position, original + offset, ref smoothDampVel, Time.deltaTime * upSpeed);
                } else {
                    transform.position = Vector3.SmoothDamp(transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
                }
            }
        }
	}

    /// <summary>
    /// Each coroutine sets the flag and starts the other, so the two alternate for as long as the
    /// CoroutineManager runs them.
    /// </summary>
    IEnumerator GoToEnd() {
        yield return toEndWaitTime;
        toEnd = true;

        CoroutineManager.Core.startCoroutine(GoToStart());
    }

    IEnumerator GoToStart() {
        yield return toStartWaitTime;
        toEnd = false;

        CoroutineManager.Core.startCoroutine(GoToEnd());
    }

    void OnCollisionEnter2D(Collision2D col) {
        if (gameObject.name == "Destroyer" && col.gameObject.tag == "Player") {
            col.gameObject.transform.parent = gameObject.transform;
        }
    }

    void OnCollisionExit2D(Collision2D col) {
        if (gameObject.name == "Destroyer" && col.gameObject.tag == "Player") {
            col.gameObject.transform.parent = null;
        }
    }
}
