/*
 * Drives a character that idles, switches to a talk animation, and speaks one line each time the
 * player presses the interact key inside its trigger. Update times animation changes by the baked
 * clip's frame number, starts dialog through the shared CutsceneDialog and DialogChangeLanguage
 * helpers, and fades the looping voice audio in and out with AudioAutoFade. The trigger callbacks
 * show or hide the prompt on child AnimalsShowText components and cut off unfinished dialog when
 * the player leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using GAF.Core;
using System.Collections;

public class WormBehavior : MonoBehaviour {
    private GAFBakedMovieClip clip;
    private bool isOnIdle;
    private bool queueForYawn;
    private bool insideTrigger = false;
    private bool startSpeaking = false;
    private AudioSource audio;
    /// <summary>
    /// Lines are used once each, in order; ChoseDialog blanks an entry after it is returned.
    /// </summary>
    private string[] texts = { "Hungry, hungry, me hungry! But me can not eat you! Boss says no-no.",
                               "You fluffy and meaty, mmm.",
                               "Me hungry since friend dark, not much to eat."};
    private string defaultText = "Go away, or me eat you.";

    // Use this for initialization
    void Start () {
        isOnIdle = true;
        clip = GetComponent<GAFBakedMovieClip>();
        audio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (!isOnIdle && !startSpeaking) {
            // Frame 138 ends the talk animation; reaching it returns the character to idle, unless
            // dialog is still running.
            if (clip.currentFrameNumber == 138) {
                SwitchState();
            }
        }

        if (queueForYawn == true) {
            // The talk sequence waits for frame 70 so it begins from that point of the current
            // loop.
            if (clip.currentFrameNumber == 70) {
                clip.setSequence("Talk", true);
                queueForYawn = false;
            }
        }

        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)) {
                if (!startSpeaking) {
                    // From idle this queues the talk animation and clears isOnIdle before the
                    // dialog opens.
                    SwitchState();
                    DialogChangeLanguage.Level3_GluttonyTalk1();
                    CutsceneDialog.SetSubtitles(ChoseDialog());
                    CutsceneDialog.StartTalking(true);
                    startSpeaking = true;
                    foreach (Transform child in transform) {
                        child.GetComponent<AnimalsShowText>().showText = false;
                    }
                    audio.Play();
                    // The clip starts playing and is then faded in, so the voice rises instead of
                    // starting at full level.
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
                    audio.loop = true;
                }
            }
        }

        // When the dialog reports done, the voice fades out and the shared flag and lists are
        // cleared for the next speaker.
        if (startSpeaking && CutsceneDialog.doneTalking) {
            startSpeaking = false;
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "out", audio));
            DialogChangeLanguage.noOrdinaryText = false;
            DialogChangeLanguage.ClearAllLists();
        }
    }

    /// <summary>
    /// Successive calls return entries 0, 1 and 2 with matching indices; the fourth and later calls
    /// return defaultText with index 3.
    /// </summary>
    private string ChoseDialog() {
        for (int i = 0; i < 3; i++) {
            if (texts[i] != string.Empty) {
                string saveDialog = texts[i];
                texts[i] = string.Empty;
                DialogChangeLanguage.noOrdinaryText = true;
                DialogChangeLanguage.noOrdinaryTextIndex = i;
                return saveDialog;
            }
        }
        DialogChangeLanguage.noOrdinaryText = true;
        DialogChangeLanguage.noOrdinaryTextIndex = 3;
        return defaultText;
    }

    /// <summary>
    /// From idle only the talk animation is queued, and Update applies it at frame 70; otherwise
    /// Idle plays at once.
    /// </summary>
    public void SwitchState() {
        // Queue yawn
        if (isOnIdle) {
            queueForYawn = true;

        // Play the idle animation
        } else {
            clip.setSequence("Idle", true);
        }

        isOnIdle = !isOnIdle;
    }

    void OnTriggerStay2D(Collider2D col) {
        // Runs on every physics step while overlapping, so the prompt reappears once a
        // conversation ends.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")
            && !startSpeaking) {
            foreach (Transform child in transform) {
                child.GetComponent<AnimalsShowText>().showText = true;
            }
            insideTrigger = true;
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")) {
            foreach (Transform child in transform) {
                child.GetComponent<AnimalsShowText>().showText = false;
            }
            // A nonzero sentence count means dialog was still playing, so it is stopped and the
            // shared state reset.
            if (CutsceneDialog.sentences.Count != 0) {
                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
                CutsceneDialog.StopTalking();
            }            
            insideTrigger = false;
        }
    }
}
