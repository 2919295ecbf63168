/*
 * Runs a one-time choice scene: after the player talks to the character, two switches and their
 * labels are enabled, and activating either one plays a matching reply and ends the test. Update
 * checks the switches first, then the interact key, then whether the opening dialog has finished.
 * The onlyOnce flag makes the choice final and stops the trigger from offering talk again. The
 * agree branch records a failed test in PlayerPrefs, while the disagree branch enables the
 * room-leaving dialogue object; voice audio fades through AudioAutoFade coroutines.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaselTest : MonoBehaviour {

    public GameObject roomLeavingDialogue;
    private bool startSpeaking = false;
    private bool insideTrigger = false;
    private AudioSource audio;
    public SwitchActivator agreeSwitch;
    public SwitchActivator disagreeSwitch;
    /// <summary>
    /// Set once a switch choice is made; it blocks a second choice and any further talk prompt.
    /// </summary>
    private bool onlyOnce = false;
    public GameObject agreeText;
    public GameObject disagreeText;

	// Use this for initialization
	void Start () {
        audio = GetComponent<AudioSource>();
        // Switches, labels and the leaving dialogue stay off until the opening dialog has been
        // heard.
        agreeSwitch.canUseSwitch = false;
        disagreeSwitch.canUseSwitch = false;
        agreeText.SetActive(false);
        disagreeText.SetActive(false);
        roomLeavingDialogue.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.M)) {
            SaveGame.SetInt("a", 4);
            SaveGame.SetInt("melon", 555);
            SaveGame.SetInt("lololololol", 222);
            SaveGame.SetInt("mamamamamamamam", 666);
            SaveGame.SetInt("melon", 999);
        }

        // The agree branch is checked first, so if both switches report activated in the same
        // frame, only its outcome runs.
        if (agreeSwitch.activated && !onlyOnce) {
            DialogChangeLanguage.Level3_HotelEnvyPart3();
            CutsceneDialog.SetSubtitles("You're probably right... Thanks anyway.");
            CutsceneDialog.StartTalking();
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
            // Marks this test as failed under the failedTests key; the disagree branch leaves the
            // key untouched.
            PlayerPrefs.SetInt("failedTests", 1);
            agreeText.SetActive(false);
            disagreeText.SetActive(false);
            agreeSwitch.canUseSwitch = false;
            disagreeSwitch.canUseSwitch = false;
            onlyOnce = true;
        } else if (disagreeSwitch.activated && !onlyOnce) {
            DialogChangeLanguage.Level3_HotelEnvyPart2();
            // Each SetSubtitles call queues one line, so these three calls give a three-line reply
            // shown in order.
            CutsceneDialog.SetSubtitles("You know what? You’re right!");
            CutsceneDialog.SetSubtitles("With a little bit of work and willpower, I can make the best room ever.");
            CutsceneDialog.SetSubtitles("Thanks, friend.");
            CutsceneDialog.StartTalking();
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
            agreeText.SetActive(false);
            disagreeText.SetActive(false);
            agreeSwitch.canUseSwitch = false;
            disagreeSwitch.canUseSwitch = false;
            roomLeavingDialogue.SetActive(true);
            onlyOnce = true;
        }

        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)) {
                if (!startSpeaking) {
                    DialogChangeLanguage.Level3_HotelEnvyPart1();
                    CutsceneDialog.SetSubtitles("Oh, hey Elin.");
                    CutsceneDialog.SetSubtitles("I'm just looking at my empty room, it will never be as good as the others.");
                    CutsceneDialog.SetSubtitles("What do you think? Can it be as good as the rest of them?");
                    CutsceneDialog.StartTalking(true);
                    // startSpeaking blocks another start and, through OnTriggerStay2D, keeps the
                    // prompt hidden until the dialog ends.
                    startSpeaking = true;
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                    foreach (Transform child in transform) {
                        child.GetComponent<AnimalsShowText>().showText = false;
                    }
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                    audio.loop = true;
                }
            }
        }

        // Runs once the opening dialog is done: only then are the switches usable and their labels
        // shown, and the voice audio fades out.
        if (startSpeaking && CutsceneDialog.doneTalking) {
            startSpeaking = false;
            agreeSwitch.canUseSwitch = true;
            disagreeSwitch.canUseSwitch = true;
            agreeText.SetActive(true);
            disagreeText.SetActive(true);
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", audio));
            DialogChangeLanguage.ClearAllLists();
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        // The onlyOnce check keeps the prompt from returning after the choice has been made.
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
            // Unfinished dialog is stopped when the player leaves, and the audio fade-out runs on
            // every exit even if no dialog was running.
            if (CutsceneDialog.sentences.Count != 0) {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "out", audio));
            insideTrigger = false;
        }
    }
}
