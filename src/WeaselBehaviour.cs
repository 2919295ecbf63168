/*
 * Runs a talking animal. While the player stands in its trigger, pressing E or keypad Enter starts
 * one dialog line through CutsceneDialog, hides the child prompt texts and fades in a looping
 * sound. ChoseDialog hands out the three lines once each, in order, then the default line, and
 * tells DialogChangeLanguage which index it used. The talk ends when CutsceneDialog reports done
 * or the player leaves.
 */
using UnityEngine;
using GAF.Core;

public class WeaselBehaviour : MonoBehaviour {

    private GAFBakedMovieClip clip;
    private bool isOnIdle;
    private bool insideTrigger;
    private bool startSpeaking;
    private AudioSource audio;

    private string[] texts = {
        "Mhm... The grass is so much darker on the other side. I wish I was there.",
        "Oh, hello there. Where did you come from?",
        "I really like your wings, I wish I had wings like that."
    };

    private string defaultText = "I wish I was as pretty as you.";

    // Use this for initialization
    void Start() {
        isOnIdle = true;
        clip = GetComponent<GAFBakedMovieClip>();
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {
        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || 
                Input.GetKeyDown(KeyCode.KeypadEnter)) {

                    // startSpeaking blocks new presses until the current talk is over, and it also
                    // keeps OnTriggerStay2D from showing the prompts again meanwhile.
                    if (!startSpeaking) {
                        DialogChangeLanguage.Level3_EnvyTalk1();
                        CutsceneDialog.SetSubtitles(ChoseDialog());
                        CutsceneDialog.StartTalking();
                        startSpeaking = true;

                        foreach(Transform child in transform) {
                            child.GetComponent<AnimalsShowText>().showText = false;
                        }

                        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "in", audio));
                        audio.loop = true;
                    }
                }
        }

        // Once CutsceneDialog is done, the sound fades out and the language flags and lists are
        // reset so the next talk can start.
        if (startSpeaking) {
            if (CutsceneDialog.doneTalking) {
                startSpeaking = false;
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "out", audio));

                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
            }
        }
    }

    /// <summary>
    /// Used lines are blanked with string.Empty so the next call moves on; the fourth and later
    /// talks all return the default line with index 3.
    /// </summary>
    private string ChoseDialog() {
        for (int i = 0; i < 3; i++) {
            if (texts[i] != string.Empty) {
                string returnValue = texts[i];
                texts[i] = string.Empty;
                DialogChangeLanguage.noOrdinaryText = true;
                DialogChangeLanguage.noOrdinaryTextIndex = i;
                return returnValue;
            }
        }

        // Index 3 marks the default line, one past the three entries in texts.
        DialogChangeLanguage.noOrdinaryText = true;
        DialogChangeLanguage.noOrdinaryTextIndex = 3;

        return defaultText;
    }

    void OnTriggerStay2D(Collider2D col) {
        if (col.gameObject.tag == "Player" &&
            col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") &&
            !startSpeaking) {
                foreach (Transform child in transform) {
                    child.GetComponent<AnimalsShowText>().showText = true;
                }

                insideTrigger = true;
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.tag == "Player" &&
            col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")) {
                foreach (Transform child in transform) {
                    child.GetComponent<AnimalsShowText>().showText = false;
                }

                // If the player leaves while sentences remain, the language lists are cleared and
                // the dialog is stopped.
                if (CutsceneDialog.sentences.Count != 0) {
                    DialogChangeLanguage.noOrdinaryText = false;
                    DialogChangeLanguage.ClearAllLists();
                    CutsceneDialog.StopTalking();
                }
                
                insideTrigger = false;
        }
    }
}
