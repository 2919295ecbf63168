/*
 * Drives a character that stays in place, plays idle, yawn and talk animations, and speaks one
 * line each time the player presses the interact key inside its trigger. Update reads the baked
 * clip's frame number to time animation changes, starts dialog through the shared CutsceneDialog
 * and DialogChangeLanguage helpers, and resets them when talking finishes. The trigger callbacks
 * show or hide the prompt on child AnimalsShowText components and stop unfinished dialog when the
 * player walks away.
 */
using UnityEngine;
using UnityEngine.UI;
using GAF.Core;

public class OgryBehaviour : MonoBehaviour {
    private GAFBakedMovieClip clip;
    private bool isOnIdle;
    private bool queueForYawn;
    private bool insideTrigger = false;
    private bool startSpeaking = false;
    private AudioSource audio;
    /// <summary>
    /// Each line is used once, in order; ChoseDialog empties an entry after returning it.
    /// </summary>
    private string[] texts = { "You are supposed to save him? Huh, funny...",
                               "I could do it, but it would be such a drag to move, it's nice here...",
                               "You're really the one? Then go, save him, save the world..."};
    private string defaultText = "God, you're such a drag... go already! Let me rest...";

    // Use this for initialization
    void Start () {
        isOnIdle = true;
        clip = GetComponent<GAFBakedMovieClip>();
        audio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (!isOnIdle && !startSpeaking) {
            // Frame 160 ends the non-idle animation, after which SwitchState returns the character
            // to idle; this is skipped while a conversation is running.
            if (clip.currentFrameNumber == 160) {
                SwitchState();
            }
        }

        if (queueForYawn == true) {
            // The yawn sequence waits for frame 54 so it starts from that point of the current
            // loop.
            if (clip.currentFrameNumber == 54) {
                clip.setSequence("Yawn", true);
                queueForYawn = false;
            }
        }

        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)) {
                if (!startSpeaking) {
                    // Leaving idle here queues the yawn before the dialog opens.
                    SwitchState();
                    DialogChangeLanguage.Level1_SlothTalk();
                    CutsceneDialog.SetSubtitles(ChoseDialog());
                    CutsceneDialog.StartTalking(true);
                    startSpeaking = true;
                    foreach (Transform child in transform) {
                        child.GetComponent<AnimalsShowText>().showText = false;
                    }
                    audio.Play();
                    audio.loop = true;
                }
            }
        }

        // Once the dialog reports done, audio stops and the shared flag and lists are cleared so
        // the next character's dialog starts fresh.
        if (startSpeaking && CutsceneDialog.doneTalking) {
            startSpeaking = false;    
            audio.Stop();
            DialogChangeLanguage.noOrdinaryText = false;
            DialogChangeLanguage.ClearAllLists();
        }
    }

    /// <summary>
    /// The first call returns entry 0 with index 0, then entry 1, then entry 2; from the fourth
    /// call on it returns defaultText with index 3.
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
    /// From idle this only queues the yawn, which Update applies at frame 54; from any other state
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
        // The startSpeaking check keeps the prompt hidden while talking; since this runs on every
        // physics step, the prompt comes back after the dialog ends.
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
            // A nonzero sentence count means the dialog was still running, so it is stopped and
            // the shared state cleared.
            if (CutsceneDialog.sentences.Count != 0) {
                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
                CutsceneDialog.StopTalking();
            }            
            insideTrigger = false;
        }
    }
}
