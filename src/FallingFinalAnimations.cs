/*
 * Runs the final falling cutscene. When the player enters the trigger, an iTween value tween
 * brings their velocity to zero over one second, time-slowed animation flags are set, the
 * Hopelight particles start and a scripted dialog is queued. Update waits for
 * CutsceneDialog.doneTalking and then starts FinishUp. FinishUp dims and then kills the hopelight
 * through iTween value callbacks, shows trapDoor and moves the player. Finally it clears
 * checkpoints, saves a fixed start position and loads the next build index. startedTalking gates
 * both the finish and the music fade-out.
 */
using UnityEngine;
using System.Collections;

public class FallingFinalAnimations : MonoBehaviour
{
    private GameObject ply;
    private Rigidbody2D plyRB;
    private Vector2 plyVelocity;
    private Vector2 actualVelocity;

    public ParticleSystem HopelightPowerParticles;
    public ParticleSystem HopelightPowerParticles2;
    public ParticleSystem PlayerPowerUpParticles;

    public GameObject hopelight;

    bool startedTalking;

    public GameObject trapDoor;
    public AudioSource startMusic;
    public AudioSource loopingPads;
    public AudioSource finalMusic;
    public GameObject hopeBody;

    bool changeOnce;

    void Start() 
    {
        
    }

    void Update()
    {
        // startedTalking is cleared at once, so FinishUp starts only once per conversation.
        if (CutsceneDialog.doneTalking && startedTalking) 
        {
            PlayerPowerUpParticles.Play();
            // Unparenting leaves the power-up particles in place in world space instead of moving
            // with their parent.
            PlayerPowerUpParticles.transform.parent = null;
            CoroutineManager.Core.startCoroutine(FinishUp());
            startedTalking = false;
        }

        // changeOnce makes the fade-out of startMusic start only once, after it stops playing
        // during the dialog.
        if (!startMusic.isPlaying && !changeOnce && startedTalking) {
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", startMusic));
            changeOnce = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.tag == "Player") 
        {
            // ply is kept for FinishUp, and plyRB for ValueCallback.
            ply = col.gameObject;
            plyRB = ply.GetComponent<Rigidbody2D>();
            plyVelocity = plyRB.GetComponent<Rigidbody2D>().velocity;
            actualVelocity = plyVelocity;


            // ValueTo only produces interpolated Vector2 values from the entry velocity to zero;
            // ValueCallback on this object writes each one into the rigidbody.
            iTween.ValueTo(col.gameObject, iTween.Hash("from", actualVelocity, "to", Vector2.zero, 
            "time", 1f, 
            "onupdate", "ValueCallback", 
            "onupdatetarget", this.gameObject));

            ply.GetComponent<Animator>().SetFloat("animDirection", 1);
            ply.GetComponent<Animator>().SetBool("timeSlowed", true);
            // This class never clears the static SetPlyFall.stop again after setting it.
            SetPlyFall.stop = true;

            HopelightPowerParticles.Play();
            HopelightPowerParticles2.Play();
            TalkWithHope();
            CanvasesController.NextCanvas();
        }
    }

    void TalkWithHope()   
    {
        // Subtitles are queued first, then the language routine runs, then playback starts.
        // startedTalking is raised last, so Update only reacts to a running dialog.
        CutsceneDialog.SetSubtitles("Hold on!");
        CutsceneDialog.SetSubtitles("I can't do this for much longer. He can't be destroyed, but you did slow him down.");
        CutsceneDialog.SetSubtitles("Elin, I'm afraid that... Look, you need to wake up.");
        CutsceneDialog.SetSubtitles("You need to remember how powerful you really are. Spread your wings and fly.");
        CutsceneDialog.SetSubtitles("I'm burning out, my time is coming to an end.");
        CutsceneDialog.SetSubtitles("Thank you so much for the fond memories. I will always remember you.");
        CutsceneDialog.SetSubtitles("Finish what we started, I believe in you. Goodbye old friend, it's been nice.");   

        DialogChangeLanguage.Level2_HopeLightDeathTalk();

        CutsceneDialog.StartTalking();
        startedTalking = true;
    }

    public void ValueCallback(Vector2 a)
    {
        plyRB.velocity = a;
    }

    IEnumerator FinishUp() 
    {
        // Under CoroutineManager a float yield waits that many seconds.
        yield return 1.5f;
        // The same startDeath value of 3 is set again in KillHopelight.
        hopeBody.GetComponent<Animator>().SetFloat("startDeath", 3);
        trapDoor.SetActive(true) ;
        WeakenHopelight();

        yield return 2f;
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "in", loopingPads));
        KillHopelight();

        ply.GetComponent<Animator>().SetBool("finalFallingAniimation", true);

        // The move runs over 10 seconds, but the next level loads 5 seconds later.
        iTween.MoveBy(ply, new Vector3(6f, -0.2f, 0f), 10);

        yield return 5f;
        CheckpointsGeneral.ClearCheckPoints();
        // Checkpoints are cleared before the fixed position is written, so the saved position is
        // the one left in prefs for the next level.
        Checkpoint.SetPositionInPrefs(-2.823206f, -1.402618f, 0f);
        LevelLoader.Load(Application.loadedLevel + 1);
    }

    /// <summary>
    /// Over one second, tweens the lens flare brightness to 0.08 and the MoveUpDown speed to 50;
    /// the callbacks write the values because ValueTo does not apply them itself.
    /// </summary>
    void WeakenHopelight() 
    {
        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<LensFlare>().brightness, "to", 0.08f, 
        "time", 1f, 
        "onupdate", "BrightnessCallback",
        "onupdatetarget", this.gameObject));

        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<MoveUpDown>().speed, "to", 50f, 
        "time", 1f,
        "onupdate", "HopeMoveSpeedCallback",
        "onupdatetarget", this.gameObject));
    }

    /// <summary>
    /// Same pair of tweens as WeakenHopelight, but both end at 0.
    /// </summary>
    void KillHopelight() 
    {
        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<LensFlare>().brightness, "to", 0, 
        "time", 1f, 
        "onupdate", "BrightnessCallback",
        "onupdatetarget", this.gameObject));

        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<MoveUpDown>().speed, "to", 0, 
        "time", 1f,
        "onupdate", "HopeMoveSpeedCallback",
        "onupdatetarget", this.gameObject));

        hopeBody.GetComponent<Animator>().SetFloat("startDeath", 3);
    }

    /// <summary>
    /// The name must match the "onupdate" string passed to iTween.
    /// </summary>
    public void BrightnessCallback(float amount) 
    {
        hopelight.GetComponent<LensFlare>().brightness = amount;
    }

    public void HopeMoveSpeedCallback(float amount) 
    {
        hopelight.GetComponent<MoveUpDown>().speed = amount;
    }
}
