/*
 * Runs a one-off Hopelight dialogue when the player enters the trigger. It shows Hopelight on the
 * chosen side, queues dialogueText as subtitles, lets at most one flag add a line set from
 * DialogChangeLanguage, and starts CutsceneDialog after a short delay. It can freeze the player
 * meanwhile. Update watches CutsceneDialog.doneTalking to hide Hopelight and release the player.
 * Leaving the trigger while sentences remain stops the dialogue and fades the optional audio out.
 */
using UnityEngine;
using System.Collections;

public class NormalHopelightDialogue : MonoBehaviour {

    public string[] dialogueText;
    bool startedTalking;
    /// <summary>
    /// Set on first entry and never reset, so the dialogue plays only once per instance.
    /// </summary>
    bool triggered;
    public bool stopPlayer;
    public bool hopeLightLeft;
    public AudioSource audio;
    public bool largeRobot;
    public bool firstLineBeforeBoss;
    public bool pokingWoundsSecretRoom;
    public bool secondLineBeforeBoss;
    public bool lastLinesWithEnvy;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && !triggered)
        {
            SetCutscene();
            SetDialogue();
            // The flags are checked in this order and only the first true one is used; with none
            // set, only the inspector text is queued.
            if (largeRobot)
            {
                DialogChangeLanguage.Level2_HopeLightBigRobotTalk();
            }
            else if (firstLineBeforeBoss)
            {
                DialogChangeLanguage.Level2_HopeLightTalk1BeforeBoss();
            }
            else if (pokingWoundsSecretRoom)
            {
                DialogChangeLanguage.Level2_HopeLightSecretRoom1Talk();
            }
            else if (secondLineBeforeBoss)
            {
                DialogChangeLanguage.Level2_HopeLightTalk3BeforeBoss();
            }
            else if (lastLinesWithEnvy)
            {
                DialogChangeLanguage.Level3_HotelEnvyLastTalk();
            }
            CoroutineManager.Core.startCoroutine(StartTalking());
            triggered = true;
            // Horizontal velocity is zeroed but vertical is kept, so a player caught mid-jump
            // still falls while locked.
            if (stopPlayer)
            {
                PlayerBehaviour.notMovingButAnimating = true;
                PlayerBehaviour.canPlyMove = false;
                col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, col.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            }
        }
    }

    void Update()
    {
        DialogueControls();
    }

    void SetDialogue()
    {
        foreach (string text in dialogueText)
        {
            CutsceneDialog.SetSubtitles(text);
        }
    }

    void SetCutscene()
    {
        HopeLightAppear.left = hopeLightLeft;
        HopeLightAppear.hopeLightShowUp = true;
    }

    void DialogueControls()
    {
        // startedTalking is only set by StartTalking and cleared here, so the release runs once,
        // after this instance has begun the dialogue.
        if(startedTalking && CutsceneDialog.doneTalking)
        {
            HopeLightAppear.hopeLightShowUp = false;//also hides at end of speaking in Hopelight script
            startedTalking = false;
            if (stopPlayer)
            {
                PlayerBehaviour.canPlyMove = true;
                PlayerBehaviour.notMovingButAnimating = false;
            }
        }
    }

    IEnumerator StartTalking()
    {
        yield return 1.5f;
        startedTalking = true;
        CutsceneDialog.StartTalking();
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Interrupts only when sentences are still queued; a finished dialogue leaves the
            // shared lists alone.
            if (CutsceneDialog.sentences.Count != 0)
            {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }
            if (audio != null)
            {
                // Hands the source to AudioAutoFade with 1f and "out" as arguments, run through
                // CoroutineManager.
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));
            }
        }
    }
}
