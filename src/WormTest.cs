/*
 * Runs a one-time feeding choice: after the player talks to the character, two switches and their
 * labels are enabled, and activating either one plays a matching reply. Update checks the switches
 * first, then the interact key, then whether the opening dialog has finished. The onlyOnce flag
 * makes the choice final and stops the trigger from offering talk again. Feeding records a failed
 * test in PlayerPrefs, and voice audio fades in and out through AudioAutoFade coroutines.
 */
using UnityEngine;

public class WormTest : MonoBehaviour {

    private bool startSpeaking = false;
    private bool insideTrigger = false;
    private AudioSource audio;
    public SwitchActivator foodSwitch;
    public SwitchActivator dontFoodSwitch;
    /// <summary>
    /// Set once a switch outcome has run; it blocks the other outcome and any further talk prompt.
    /// </summary>
    private bool onlyOnce = false;
    public GameObject feedHimText;
    public GameObject dontFeedHimText;
    private bool finalText = false;

    // Use this for initialization
    void Start() {
        audio = GetComponent<AudioSource>();
        // Switches and labels stay off until the opening dialog has been heard.
        foodSwitch.canUseSwitch = false;
        dontFoodSwitch.canUseSwitch = false;
        feedHimText.SetActive(false);
        dontFeedHimText.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

        // The feed branch is checked first, so if both switches report activated in the same
        // frame, only its reply plays.
        if (foodSwitch.activated && !onlyOnce) {
            DialogChangeLanguage.Level3_HotelGluttonyPart2();
            CutsceneDialog.SetSubtitles("Mhmm, thank you, me much grateful!");
            CutsceneDialog.StartTalking();
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
            // Marks the test as failed under the failedTests key; the other branch leaves the key
            // unchanged.
            PlayerPrefs.SetInt("failedTests", 1);
            feedHimText.SetActive(false);
            dontFeedHimText.SetActive(false);
            onlyOnce = true;
        } else if (dontFoodSwitch.activated && !onlyOnce) {
            DialogChangeLanguage.Level3_HotelGluttonyPart3();
            CutsceneDialog.SetSubtitles("Fine, honestly, I can actually talk normally but people give me more food when I talk like that.");
            CutsceneDialog.StartTalking();
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
            feedHimText.SetActive(false);
            dontFeedHimText.SetActive(false);
            foodSwitch.canUseSwitch = false;
            dontFoodSwitch.canUseSwitch = false;
            finalText = true;
            onlyOnce = true;
        }

        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)) {
                if (!startSpeaking) {
                    DialogChangeLanguage.Level3_HotelGluttonyPart1();
                    CutsceneDialog.SetSubtitles("Friend! Hello, you good, are not?");
                    CutsceneDialog.SetSubtitles("Me hungry, switch over there, drops food. Feed me!");
                    CutsceneDialog.StartTalking(true);
                    // startSpeaking blocks another start and, through OnTriggerStay2D, keeps the
                    // prompt hidden until the dialog ends.
                    startSpeaking = true;
                    foreach (Transform child in transform) {
                        child.GetComponent<AnimalsShowText>().showText = false;
                    }
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                    audio.loop = true;
                }
            }
        }

        // Runs once the opening dialog is done: the switches become usable, their labels appear,
        // and the voice fades out over 0.5.
        if (startSpeaking && CutsceneDialog.doneTalking) {
            startSpeaking = false;
            foodSwitch.canUseSwitch = true;
            dontFoodSwitch.canUseSwitch = true;
            feedHimText.SetActive(true);
            dontFeedHimText.SetActive(true);
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", audio));
            DialogChangeLanguage.ClearAllLists();
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        // The onlyOnce check stops the prompt from returning after a choice has been made.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking && !onlyOnce) {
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
            // Dialog still in progress is stopped when the player leaves, and the fade-out runs on
            // every exit even if nothing was playing.
            if (CutsceneDialog.sentences.Count != 0) {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", audio));
            insideTrigger = false;
        }
    }
}
