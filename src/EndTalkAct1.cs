/*
 * Runs a one-shot cutscene from a box trigger. When the player enters, they are frozen and a light
 * is shown after a delay, then the monologue lines go to CutsceneDialog and talking starts. Update
 * polls the shared doneTalking flag to give control back. A final coroutine hides the light,
 * disables gliding, sets wingsTornOff, shows a new objective and destroys this object. All
 * coroutines are started through CoroutineManager.Core rather than on this behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EndTalkAct1 : MonoBehaviour
{
    public GameObject ply;
    public Animator plyAnim;

    /// <summary>
    /// Set only after StartTalking, so a doneTalking value still true from an earlier dialog cannot
    /// release the player before this monologue begins.
    /// </summary>
    bool startedTalking;

    /// <summary>
    /// Keeps the release block in Update to a single run.
    /// </summary>
    bool endOnce;
    public AudioSource rainSong;
    bool volumeUp;

    bool once = true;

    /// <summary>
    /// Static, so it stays set after DestroySelf removes this object.
    /// </summary>
    public static bool wingsTornOff;

    void Update()
    {
        if (startedTalking == true && CutsceneDialog.doneTalking == true && endOnce == false)
        {
            PlayerBehaviour.canPlyMove = true;
            // Undoes the kinematic freeze from the trigger, so physics moves the player again.
            ply.GetComponent<Rigidbody2D>().isKinematic = false;

            plyAnim.SetBool("progleda", false);
            plyAnim.SetBool("lookUp", false);
            plyAnim.SetBool("thrown", false);
            plyAnim.SetBool("groundImpact", false);
            plyAnim.SetBool("grabbed", false);
            plyAnim.SetBool("podigneGore", false);
            plyAnim.SetBool("returnToNormalState", true);

            ply.GetComponent<PlayerBehaviour>().moveSpeed = 80f;

            PlayerBehaviour.canGlide = false;
            CoroutineManager.Core.startCoroutine(HopeRunAway());

            endOnce = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && once == true)
        {
            PlayerBehaviour.canPlyMove = false;
            // Kinematic stops gravity and forces from moving the player while input is blocked.
            ply.GetComponent<Rigidbody2D>().isKinematic = true;
         

            CoroutineManager.Core.startCoroutine(HopeLightComeIn());

            once = false;

            // Disabling the collider together with once stops any later entry from restarting the
            // cutscene.
            GetComponent<BoxCollider2D>().enabled = false;
        }

    }

    IEnumerator HopeLightComeIn()
    {
        yield return new WaitForSeconds(0.5f);
        HopeLightAppear.hopeLightShowUp = true;
        CoroutineManager.Core.startCoroutine(HopeMonolog());
    }

    IEnumerator HopeMonolog()
    {
        // Together with the 0.5 s wait before it, the first line comes about 3 s after the
        // trigger.
        yield return new WaitForSeconds(2.5f);

        CutsceneDialog.SetSubtitles("Oh, honey, I never meant to leave you to him without warning...");

        CutsceneDialog.SetSubtitles("That was the dark entity of this world. He takes what we hold closest to our hearts");
        CutsceneDialog.SetSubtitles("Oh, he took your wings?! But...");
        CutsceneDialog.SetSubtitles("But you can't save your friend without wings!");
        CutsceneDialog.SetSubtitles("...");
        CutsceneDialog.SetSubtitles("Wait! I gifted you those wings that he took. You can still awaken your own...");
        CutsceneDialog.SetSubtitles("...but that's nearly impossible in such a short time.");
        CutsceneDialog.SetSubtitles("The key to finding them is inside this world, I hope you'll make it in time.");
        CutsceneDialog.SetSubtitles("Now cheer up! And go find your wings! Save your friend!");

        DialogChangeLanguage.Level1_HopeLightLastTalk();

        CutsceneDialog.StartTalking();

        startedTalking = true;


    }

    IEnumerator HopeRunAway()
    {
        yield return new WaitForSeconds(0.4f);
        HopeLightAppear.hopeLightShowUp = false;

        volumeUp = true;

        PlayerBehaviour.canGlide = false;

        wingsTornOff = true;

        plyAnim.SetBool("returnToNormalState", true);

        NewObjective.ShowNewObjective("Find your wings!"); ;

        CoroutineManager.Core.startCoroutine(DestroySelf());
    }


    IEnumerator DestroySelf()
    {
        // The object is removed about 1.9 s after the dialog finishes: 0.4 s plus 1.5 s.
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }


}
