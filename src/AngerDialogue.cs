/*
 * Runs a two-line conversation with a character when the player stands in its 2D trigger and
 * presses E or joystick button 2. OnTriggerStay2D sets insideTrigger and turns on the children's
 * prompt text. Update then reads the key, queues the subtitles, starts talking, hides the prompts
 * and fades the looping audio in. Once CutsceneDialog reports doneTalking, Update resets the state
 * so the talk can be repeated. Leaving the trigger hides the prompts, stops any unfinished
 * dialogue and fades the audio out.
 */
using UnityEngine;

public class AngerDialogue : MonoBehaviour {
    /// <summary>
    /// Set and cleared only by the trigger callbacks and read by Update each frame.
    /// </summary>
    bool insideTrigger;
    /// <summary>
    /// Blocks a second start while the conversation plays, and keeps OnTriggerStay2D from showing
    /// the prompts during it.
    /// </summary>
    bool startSpeaking;

    AudioSource audio;

    void Start () {
        audio = GetComponent<AudioSource>();
    }

    void Update () {
        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2) ) {
                if (!startSpeaking) {
                    DialogChangeLanguage.Level3_HotelAnger ();
                    CutsceneDialog.SetSubtitles ("What do you want?! Get out! I'll break your bones!");
                    CutsceneDialog.SetSubtitles ("Also, don't feed that giant worm anymore! He's already too fat.");
                    CutsceneDialog.StartTalking (true);
                    startSpeaking = true;
                    // Every child must carry AnimalsShowText, otherwise GetComponent returns null
                    // and the assignment throws.
                    foreach (Transform child in transform) {
                        child.GetComponent<AnimalsShowText> ().showText = false;
                    }
                    CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (0.1f, "in", audio));
                    audio.loop = true;
                }
            }
        }

        // Checked every frame, even outside the trigger, so a finished conversation always resets.
        if (startSpeaking && CutsceneDialog.doneTalking) {
            startSpeaking = false;
            CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (1f, "out", audio));
            DialogChangeLanguage.ClearAllLists ();
        }
    }

    void OnTriggerStay2D (Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && !startSpeaking) {
            foreach (Transform child in transform) {
                child.GetComponent<AnimalsShowText> ().showText = true;
            }
            
            insideTrigger = true;
        }
    }

    void OnTriggerExit2D (Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision")) {
            foreach (Transform child in transform) {
                child.GetComponent<AnimalsShowText> ().showText = false;
            }
            // Stops and clears the dialogue only while sentences remain queued.
            if (CutsceneDialog.sentences.Count != 0) {
                CutsceneDialog.StopTalking ();
                DialogChangeLanguage.ClearAllLists ();
            }
            // Runs on every player exit, even if no conversation was started.
            CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (1f, "out", audio));

            insideTrigger = false;
        }
    }
}
