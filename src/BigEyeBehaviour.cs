/*
 * Drives a talking robot that the player can switch off through a linked SwitchActivator. Standing
 * in its trigger wakes it and shows prompts on its children. Pressing E or joystick button 2 plays
 * the next of four dialog lines, and the fourth line unlocks the switch. Activating the switch
 * publishes the static killed flag, plays the "To Sleep" animation and records "failedTests". If
 * the switch goes back off, the robot wakes and its repeat line changes. Dialog state is shared
 * with CutsceneDialog and DialogChangeLanguage, and both are reset when the talk ends or the
 * player leaves.
 */
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;

public class BigEyeBehaviour : MonoBehaviour {

    /// <summary>
    /// Static, so other scripts can read it; Update rewrites it every frame from the switch state.
    /// </summary>
    public static bool killed;
    /// <summary>
    /// Remembers the last killed state, so each change of killed starts its animation only once.
    /// </summary>
    private bool killedAlready;

    public GameObject lifeSupportSwitch;
    private SwitchActivator lifeSupportSwitchActivator;

    public AudioClip shutDownClip;

    private GAFBakedMovieClip clip;

    private bool insideTrigger;
    private bool startSpeaking;

    string[] texts = { "Oh, hello there. Please, don't be scared.", 
        "You know, they plugged me into this machine so I can live longer, but I'm in so much pain.",
        "I just want it to be all over, I doub't you would understand.",
        "Listen, you see that switch over there? Use it, it will turn off the machine that is keeping me alive."};

    string defaultText = "Please, just do it already. Use that switch over there to turn it off. I can't take it anymore.";

    void Start ()
    {
        clip = GetComponent<GAFBakedMovieClip>();
        lifeSupportSwitchActivator = lifeSupportSwitch.GetComponent<SwitchActivator>();
        // Stays locked until ChoseDialog hands out the fourth line.
        lifeSupportSwitchActivator.canUseSwitch = false;

        // Swaps the looping voice for the non-looping shutdown clip the moment the switch fires.
        lifeSupportSwitchActivator.SwitchActivated += SoundDie;
    }

    void SoundDie()
    {
        GetComponent<AudioSource>().clip = shutDownClip;
        GetComponent<AudioSource>().loop = false;
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "in", GetComponent<AudioSource>()));
    }
	
	void Update () {

        //ovo radi kada ga se ubije
        if (lifeSupportSwitchActivator.activated)
        {
            killed = true;
            // Once the robot is killed, the switch is locked again.
            lifeSupportSwitchActivator.canUseSwitch = false;
        }
        else
        {
            killed = false;
        }

        // The wake-up animation hands over to the looping Idle sequence at frame 55.
        if(clip.currentSequence.name == "Wake up" && clip.currentFrameNumber == 55)
        {
            clip.setSequence("Idle", true);
        }

        if (killed && !killedAlready)
        {
            clip.setSequence("To Sleep", true);
            killedAlready = true;
        }


        if(clip.currentSequence.name == "Idle")
        {
            clip.setAnimationWrapMode(GAFWrapMode.Loop);
        } else
        {
            clip.setAnimationWrapMode(GAFWrapMode.Once);
        }

        // Frame 420 of "To Sleep" is where the pref gets stored; it is written again on every
        // frame that stays on 420.
        if (clip.currentSequence.name == "To Sleep" && clip.currentFrameNumber == 420)
        {
            PlayerPrefs.SetInt("failedTests", 1);
        }



        // Reached only when the switch has become inactive after a kill: the robot wakes again and
        // its repeat line changes.
        if(killedAlready && !killed)
        {
            clip.setSequence("Wake up", true);

            defaultText = "Did you seriously just bring me back? There is just no hope for peace.";
            killedAlready = false;
        }




        

        if(insideTrigger)
        {
            if(Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)){

                // Both guards stop a new line from starting in the middle of one or while the
                // robot is off.
                if(!killed && !startSpeaking)
                {
                    CutsceneDialog.SetSubtitles(ChoseDialog());
                    DialogChangeLanguage.Level2_BigEyedRobotTalk();
                    CutsceneDialog.StartTalking();
                    startSpeaking = true;
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,
                        "in", GetComponent<AudioSource>()));

                    foreach (Transform child in transform)
                    {
                        // Every child must carry AnimalsShowText, or this loop throws; the same
                        // holds in the trigger handlers.
                        child.GetComponent<AnimalsShowText>().showText = false;
                    }
                }
            }
        }


        if (startSpeaking)
        {
            // Ends the talk once CutsceneDialog reports it is done: the voice fades out and the
            // language lists are cleared for the next talk.
            if (CutsceneDialog.doneTalking)
            {
                startSpeaking = false;
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,
                        "out", GetComponent<AudioSource>()));

                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking && !killed)
        {
            // The first nearby frame starts the still-frozen wake-up clip at frame 0.
            if(clip.currentSequence.name == "Wake up" && clip.currentFrameNumber == 0)
            {
                clip.play();
            }

            foreach (Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = true;
            }

            insideTrigger = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {

            foreach (Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = false;
            }

            // Only a talk that is still running is cut off, so leaving while idle does nothing to
            // the dialog.
            if (CutsceneDialog.sentences.Count != 0)
            {
                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
                CutsceneDialog.StopTalking();
            }

            insideTrigger = false;
        }
    }

    /// <summary>
    /// Hands out the first line that is not yet blanked, then blanks it, so the lines play once and
    /// in order. Example: the third press returns texts[2] and reports index 2. Index 3 also
    /// unlocks the switch. After all four lines, index 4 and defaultText are returned on every
    /// press.
    /// </summary>
    string ChoseDialog()
    {

        for(int i = 0; i < 4; i++)
        {
            if(texts[i] != string.Empty)
            {
                var text = texts[i];

                texts[i] = string.Empty;
                if(i == 3)
                {
                    lifeSupportSwitchActivator.canUseSwitch = true;
                }

                DialogChangeLanguage.noOrdinaryText = true;
                DialogChangeLanguage.noOrdinaryTextIndex = i;

                return text;
            }
        }

        DialogChangeLanguage.noOrdinaryText = true;
        DialogChangeLanguage.noOrdinaryTextIndex = 4;

        return defaultText;
    }
}
