/*
 * Moves a platform along x between its start and offsetX to the right, driven by two switches, and
 * carries the player and boxes that ride it. Each physics step reads the switches and stops the
 * platform at either end. It then moves speed units per second in the chosen direction, fading the
 * platform's audio in while moving and out at the ends.
 */
using UnityEngine;

public class PatrolOnSwitch : MonoBehaviour {

    public GameObject switch1;
    public GameObject switch2;

    SwitchToggler swa1;
    SwitchToggler swa2;

    public float speed;
    public float offsetX;

    Vector3 startPos;
    Vector3 secondPos;

    bool goRight;
    bool goLeft;

    Vector3 smoothDampVel = Vector3.zero;

    Rigidbody2D rb;
    Vector3 originalPos;

    AudioSource boatAudio;

    void Start() {

        swa1 = switch1.GetComponent<SwitchToggler>();
        swa2 = switch2.GetComponent<SwitchToggler>();

        startPos = transform.position;
        secondPos = startPos + new Vector3(offsetX, 0, 0);

        rb = GetComponent<Rigidbody2D>();
        originalPos = transform.position;

        boatAudio = GetComponent<AudioSource>();

    }

    void FixedUpdate() {

        // If both switches are active in the same step, the second one wins because it is read
        // later.
        if (swa1.activated) {
            goRight = true;
            goLeft = false;
        }

        if (swa2.activated) {
            goRight = false;
            goLeft = true;
        }

        // The end checks come after the switch reads, so they override a switch that is still
        // active. Movement can pass an end by up to one step: for speed 2 and a 0.02 s step, at
        // most 0.04 units.
        if (transform.position.x >= originalPos.x + offsetX) {
            goRight = false;
            if (boatAudio.isPlaying) {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", boatAudio));
            }
        }

        if (transform.position.x <= originalPos.x) {
            goLeft = false;
            if (boatAudio.isPlaying) {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", boatAudio));
            }

        }

        if (goRight) {
            // Moves the transform directly, not through the rigidbody.
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);

            if (!boatAudio.isPlaying) {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "in", boatAudio));
            }

        } else if (goLeft) {
            transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);

            if (!boatAudio.isPlaying) {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "in", boatAudio));
            }

        }

    }

    void OnCollisionEnter2D(Collision2D col) {

        if (col.gameObject.tag == "Player") {
            // Parenting makes riders follow the transform moves. On exit the parent is cleared to
            // none, not restored.
            col.gameObject.transform.parent = gameObject.transform;
        }

        if (col.gameObject.tag == "Box") {
            col.gameObject.transform.parent = gameObject.transform;
        }
    }

    void OnCollisionExit2D(Collision2D col) {


        if (col.gameObject.tag == "Player") {
            col.gameObject.transform.parent = null;
        }

        if (col.gameObject.tag == "Box") {
            col.gameObject.transform.parent = null;
        }

    }
}
