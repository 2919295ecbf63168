/*
 * Plays the opening cutscene when the player first walks into this trigger. The cutscene blooms
 * flowers, releases butterflies, shows the title and has the hope light speak, lift the player,
 * brighten and set them down, then hand control back. Each step is a coroutine that waits a fixed
 * time and starts the next. Boolean flags set by those coroutines drive the per-step motion and
 * brightness in FixedUpdate. Update polls CutsceneDialog.doneTalking to move on after each of the
 * two dialogs. If the skip preference is set, Start deactivates the object and jumps the flowers
 * to their bloomed frame instead.
 */
using UnityEngine;
using System.Collections;
using GAF.Core;
using UnityEngine.UI;

public class IntroTriggerBehaviour : MonoBehaviour
{
    public GameObject[] flowers, butterflies, stabiljke;
    public GameObject cameraButterfly1, cameraButterfly2;
    public NaslovBehavior  naslov;
    public GameObject hopeLight;
    GameObject player;
    bool goToPlayer, playerPickUp, brightUp, slightBrightUp, playerPutDown, stabiljkeColor;
    Vector3 center;
    Vector3 vecVel = Vector3.zero;
    float someFloat;
    bool playIntro;
    bool hopeLightDoneTalking;
    bool callOnce;
    bool hopeLightDoneTalking2;
    bool callOnce2;
    bool addedSentencesOnce;

    bool startedTalking2;

    public AudioSource cveceAudio;
    public AudioSource introMusic;
    public GameObject fadeCube;
    bool volumeDown;

    void Start()
    {
        // Fixed scene position the player and light are lifted to during the pick-up.
        center = new Vector3(23.25f, 22.5f, -1f);
        // A stored value of 1 skips the cutscene: the fade cube is hidden, this object is
        // deactivated and the flower clips jump to frame 60 so they appear already bloomed.
        if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju")==1)
        {
            playIntro = false;
            fadeCube.SetActive(false);
            
            gameObject.SetActive(false);
            
            foreach(GameObject f in flowers)
            {
                f.GetComponent<GAFBakedMovieClip>().gotoAndPlay(60);
            }
        }
        else { playIntro = true; }
    }

    void Update()
    {

        // Once the flowers bloom, the stem sprites ease toward full white each frame, never quite
        // reaching it.
        if (stabiljkeColor)
        { foreach (GameObject t in stabiljke)
            {
                t.GetComponent<SpriteRenderer>().color = Color.Lerp(t.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.3f);
            }
        }

        // callOnce keeps GivesWings from being started again on later frames while the first
        // dialog stays finished.
        if(addedSentencesOnce && CutsceneDialog.doneTalking && hopeLightDoneTalking == false && callOnce==false)
        {
            StartCoroutine(GivesWings());
            callOnce=true;
        }
        // Only after the second dialog has been started and reports done does control return to
        // the player, once, through LetPlyMove.
        if(startedTalking2 && CutsceneDialog.doneTalking && hopeLightDoneTalking2 == true && callOnce2 == false)
        {
            StartCoroutine(LetPlyMove());
            callOnce2 = true;
        }
    }
    void FixedUpdate()
    {
        // With a 0.02 s fixed step, a smooth time of Time.deltaTime * 50 is about 1 s. The light
        // is pulled to 0.2 below the player and 8 further along z.
        if(goToPlayer)
        {
            slightBrightUp = true;
           
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, player.transform.position - new Vector3(0f,0.2f,-8f), ref vecVel, Time.deltaTime * 50f);

        }
        // slightBrightUp stays true from the approach until HopeLightReturn clears it. During the
        // pick-up both this block and the pick-up block write brightness in the same step, and the
        // later write is the one kept.
        if(slightBrightUp)
        {   

            hopeLight.GetComponent<LensFlare>().brightness = Mathf.SmoothDamp(hopeLight.GetComponent<LensFlare>().brightness, 0.3f, ref someFloat, Time.deltaTime * 10f);

            
        }
        else if(slightBrightUp == false && playerPickUp == false)
        {
            hopeLight.GetComponent<LensFlare>().brightness = Mathf.SmoothDamp(hopeLight.GetComponent<LensFlare>().brightness, 0.05f, ref someFloat, Time.deltaTime * 10f);
            
        }
        if (playerPickUp)
        {
            // Player and light are eased toward the fixed center together, with a smooth time of
            // about 0.5 s at a 0.02 s step. The player's body is kinematic by then, so physics
            // does not pull against the move.
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, center + new Vector3(0, -0.2f, 8f), ref vecVel, Time.deltaTime * 25f);
            player.transform.position = Vector3.SmoothDamp(player.transform.position, center, ref vecVel, Time.deltaTime * 25f);
            if (brightUp)
            {
                hopeLight.GetComponent<LensFlare>().brightness = Mathf.SmoothDamp(hopeLight.GetComponent<LensFlare>().brightness, 0.7f, ref someFloat, Time.deltaTime * 10f);
            }
            else
            {
                hopeLight.GetComponent<LensFlare>().brightness = Mathf.SmoothDamp(hopeLight.GetComponent<LensFlare>().brightness, 0.3f, ref someFloat, Time.deltaTime * 10f);
            }
        }
        if(playerPutDown)
        {
            // Put-down targets are fixed scene positions just below the pick-up center.
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, new Vector3(23.24885f, 20.72658f, 8f), ref vecVel, Time.deltaTime * 25f);
            player.transform.position = Vector3.SmoothDamp(player.transform.position, new Vector3(23.24885f, 21f, -1f), ref vecVel, Time.deltaTime * 25f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // playIntro is false when the skip preference was set, so the cutscene cannot restart.
        if(col.tag == "Player" && playIntro)
        {
            player = col.gameObject;
            player.GetComponent<PlayerBehaviour>().ResetPlayerAnimations();
            player.GetComponent<AudioSource>().enabled = false;
            // Movement is locked and player sounds are muted until LetPlyMove restores them.
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.canGlide = true;
            PlayerBehaviour.notMovingButAnimating = true;

            StartCoroutine(StartAnimations());
            StartCoroutine(AudioAutoFade.FadeAudio(0.8f, "out", introMusic));
            
        }
    }

    IEnumerator StartAnimations()
    {
        yield return new WaitForSeconds(1f);
        PlayerBehaviour.notMovingButAnimating = false;
        // After a 1 s pause, the player is walked horizontally to this trigger's x over 2 s. Y and
        // z are kept.
        iTween.MoveTo(player, new Vector3(this.transform.position.x, player.transform.position.y, player.transform.position.z), 2f);
       
        yield return new WaitForSeconds(2f);
        // Records that the flowers have bloomed. The next statement plays every flower clip from
        // its current frame.
        PlayerPrefs.SetInt("FlowersBloomed", 1);
        foreach (GameObject f in flowers)
        {
            f.GetComponent<GAFBakedMovieClip>().play();
        }
        StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", cveceAudio));
        stabiljkeColor = true;
        StartCoroutine(StartButterflies(2f));
        CameraFollowPlayer.followPlayerStatic = false;
        // Disabling the collider stops the trigger from firing again during the sequence.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    IEnumerator StartButterflies(float delay)
    {
        // After the delay the camera butterflies start, which chains on to the title at +0.9 s and
        // the hope light 9 s after that.
        yield return new WaitForSeconds(delay);
        StartCoroutine(ButterflyCamera1());
        foreach (GameObject b in butterflies)
        {
            for (int i = 0; i < b.transform.GetChildCount(); ++i)
            {
                b.transform.GetChild(i).gameObject.GetComponent<GAFBakedMovieClip>().play();
            }
        }

    }

    IEnumerator ButterflyCamera1()
    {
        yield return new WaitForSeconds(0.5f);
        cameraButterfly1.GetComponent<GAFBakedMovieClip>().play();
        StartCoroutine(ButterflyCamera2());
    }

    IEnumerator ButterflyCamera2()
    {
        yield return new WaitForSeconds(0.4f);
        cameraButterfly2.GetComponent<GAFBakedMovieClip>().play();
        StartCoroutine(Naslov());
    }

    IEnumerator Naslov()
    {
        yield return new WaitForSeconds(1f);
        naslov.fadeIn = true;
        StartCoroutine(HopeLightComesIn());
    }

    IEnumerator HopeLightComesIn()
    {
        yield return new WaitForSeconds(9f);
        // volumeDown is only set here and is not read anywhere in this class.
        HopeLightAppear.hopeLightShowUp = true;
        volumeDown = true;
        StartCoroutine(HopeLightStartTalking());
    }

    IEnumerator HopeLightStartTalking()
    {
        yield return new WaitForSeconds(2f);
        // addedSentencesOnce gates both this block and the poll in Update. The three lines and the
        // language call are made once before dialog starts.
        if(addedSentencesOnce == false)
        {
        CutsceneDialog.SetSubtitles("Beautiful, caring world, right?");
        CutsceneDialog.SetSubtitles("But don't be fooled, danger lies ahead!");
        CutsceneDialog.SetSubtitles("You'll need your wings for this journey.");
        DialogChangeLanguage.Level1_HopeLightTalk2();
        CutsceneDialog.StartTalking();
            addedSentencesOnce = true;
        }
    }

    IEnumerator GivesWings()
    {
        yield return new WaitForSeconds(0.1f);
        // HopeLightAppear is switched off so its own movement does not compete with the SmoothDamp
        // moves below.
        hopeLight.GetComponent<HopeLightAppear>().enabled = false;
        player.GetComponent<Rigidbody2D>().isKinematic = true;
        goToPlayer = true;
        StartCoroutine(PickUpPlayer());
        
    }
    IEnumerator PickUpPlayer()
    {
        yield return new WaitForSeconds(2.5f);
        // Pick-up starts 2.5 s after the light began approaching. Brightening follows 2 s later,
        // lasts 0.8 s, and the put-down starts 1 s after that.
        goToPlayer = false;
        playerPickUp = true;
        StartCoroutine(BrightenUp());



    }

    IEnumerator BrightenUp()
    {
        yield return new WaitForSeconds(2f);
        brightUp = true;
        StartCoroutine(BrightenDown());
    }
    IEnumerator BrightenDown()
    {
        yield return new WaitForSeconds(0.8f);
        brightUp = false;
        StartCoroutine(PutDownPlayer());
    }
    IEnumerator PutDownPlayer()
    {
        yield return new WaitForSeconds(1f);
        playerPickUp = false;
        playerPutDown = true;
        StartCoroutine(HopeLightReturn());
    }
    IEnumerator HopeLightReturn()
    {
        yield return new WaitForSeconds(2f);
        // Two seconds after the put-down starts, the light's own behaviour and the player's
        // physics are restored. Velocity is zeroed so the player does not keep motion from the
        // kinematic moves.
        slightBrightUp = false;
        hopeLight.GetComponent<HopeLightAppear>().enabled = true;
        player.GetComponent<Rigidbody2D>().isKinematic = false;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        playerPutDown = false;
        StartCoroutine(HopeLightTalk3());
    }
    IEnumerator HopeLightTalk3()
    {
        yield return new WaitForSeconds(2.5f);
        CutsceneDialog.SetSubtitles("There we go! Now keep going...");
        DialogChangeLanguage.Level1_HopeLightTalk3();
        CutsceneDialog.StartTalking();
        // Both flags are set in the same step as StartTalking, so Update's next check waits on
        // doneTalking alone.
        startedTalking2=true;
        hopeLightDoneTalking2 = true;
        
    }
    
    IEnumerator LetPlyMove()
    {
        yield return new WaitForSeconds(0.2f);
        slightBrightUp = false;
        PlayerBehaviour.canPlyMove = true;
        CameraFollowPlayer.followPlayerStatic = true;
        HopeLightAppear.hopeLightShowUp = false;
        player.GetComponent<AudioSource>().enabled = true;
        
        // The achievement is only set and stored when Steam has initialized.
        if (SteamManager.Initialized)
        {
            Steamworks.SteamUserStats.SetAchievement("WINGED_CRUSADER");
            Steamworks.SteamUserStats.StoreStats();
        }
        // The trigger object is removed, ending the cutscene for good.
        Destroy(gameObject);
    }
}
