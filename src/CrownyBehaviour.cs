/*
 * Drives a character that idles, now and then walks back and forth, and talks to the player on
 * request. Start launches a coroutine that restarts itself every four seconds and may begin or end
 * a walk, while FixedUpdate moves the transform whenever walking is set. Update watches the baked
 * clip's frame number to finish animation states, listens for the interact key while the player is
 * inside the trigger, and hands the chosen line to the shared dialog helpers. The trigger
 * callbacks show or hide the prompt on child AnimalsShowText components and cut off a running
 * conversation when the player leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using GAF.Core;
using System.Collections;

public class CrownyBehaviour : MonoBehaviour {
    private GAFBakedMovieClip clip;
    /// <summary>
    /// True while the character is in its idle state; SwitchState flips it, and RandomAct starts a
    /// walk only while it is true.
    /// </summary>
    private bool isOnIdle;
    private bool queueForYawn;
    private bool goRight;
    public bool canWalk;
    private bool walking;
    /// <summary>
    /// Set after the first walk so that later right-turns undo the one-unit shift applied on each
    /// left-turn.
    /// </summary>
    private bool walkedONce = false;
    private bool insideTrigger = false;
    private bool startSpeaking = false;
    private AudioSource audio;
    /// <summary>
    /// Each line is shown once, in order; ChoseDialog blanks an entry after using it, and
    /// defaultText is returned once all are used.
    /// </summary>
    private string[] texts = { "Hey! Don't touch that! It's mine!",
                               "I want it all, I am the king, I should save us... Hey, were you evesdropping?",
                               "If you don't remember, I'm the king! Look at my shiny crown! Now leave me alone."};
    private string defaultText = "Obey your king and leave me alone! And don't touch anything!";

    // Use this for initialization
    void Start () {
        isOnIdle = true;
        clip = GetComponent<GAFBakedMovieClip>();
        // RandomAct starts itself again at its end, so this single call keeps the random behaviour
        // going for the object's lifetime.
        CoroutineManager.Core.startCoroutine(RandomAct());
        audio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (!isOnIdle && !startSpeaking) {
            // Frame 115 ends the non-idle animation; reaching it returns the character to idle,
            // unless a conversation is holding it.
            if (clip.currentFrameNumber == 115) {
                SwitchState();
            }
        }

        if (queueForYawn == true) {
            // The talk sequence is switched in only when the clip reaches frame 67, so a queued
            // change waits for that frame instead of cutting in mid-loop.
            if (clip.currentFrameNumber == 67) {
                clip.setSequence("Talk", true);
                queueForYawn = false;
            }
        }

        if (insideTrigger) {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)) {
                if (!startSpeaking) {
                    // Called before the dialog opens; from idle this queues the talk sequence and
                    // clears isOnIdle, which also keeps RandomAct from starting a walk.
                    SwitchState();
                    DialogChangeLanguage.Level1_GreedTalk();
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

        // doneTalking is polled every frame; once set, the looping voice audio stops and the
        // shared dialog state is reset for the next speaker.
        if (startSpeaking && CutsceneDialog.doneTalking) {
            startSpeaking = false;    
            audio.Stop();
            DialogChangeLanguage.noOrdinaryText = false;
            DialogChangeLanguage.ClearAllLists();
        }
    }

    /// <summary>
    /// Returns the first unused entry: the first call gives index 0, the second 1, the third 2, and
    /// every later call defaultText with index 3, which DialogChangeLanguage reads to pick its
    /// line.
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

    void FixedUpdate() {
        if (walking) {
            if (goRight) {
                // Moves 0.25 units per second along the local x axis.
                transform.Translate(Vector2.right * Time.deltaTime * 0.25f);
            } else {
                transform.Translate(-Vector2.right * Time.deltaTime * 0.25f);
            }
        }
    }

    public void SwitchState() {
        // Any state change ends a walk, so FixedUpdate stops moving the character.
        walking = false;

        // Queue yawn
        if (isOnIdle) {
            queueForYawn = true;
            
        // Play the idle animation
        } else {
            clip.setSequence("Idle", true);
        }

        isOnIdle = !isOnIdle;
    }

    IEnumerator RandomAct() {
        yield return new WaitForSeconds(4f);

        if (isOnIdle && canWalk && !startSpeaking) {
            // The integer overload excludes the upper bound, so r is 1 to 5 and only 4 or 5 start
            // a walk, two chances in five.
            int r = Random.Range(1, 6);
            if (r >= 4) {
                isOnIdle = false;
                // Direction alternates with each walk, and facing is set by a rotation about Y.
                goRight = !goRight;
                if (goRight) {
                    transform.rotation = Quaternion.identity;
                    if (walkedONce) {
                        transform.position -= new Vector3(1f, 0, 0);
                    }
                } else {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    transform.position += new Vector3(1f, 0, 0);
                }
                walking = true;
                clip.setSequence("Walk", true);
                walkedONce = true;
            }
        } else if (walking) {
            clip.setSequence("Idle", true);
            isOnIdle = true;
            walking = false;
        }

        CoroutineManager.Core.startCoroutine(RandomAct());
    }
    void OnTriggerStay2D(Collider2D col) {
        // Runs on every physics step while overlapping, so the prompt returns after a conversation
        // ends without the player having to leave and re-enter.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking) {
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
            // Only while sentences are still queued is the conversation stopped and the shared
            // state reset.
            if (CutsceneDialog.sentences.Count != 0) {
                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
                CutsceneDialog.StopTalking();
            }            
            insideTrigger = false;
        }
    }
}
