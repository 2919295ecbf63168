/*
 * Plays the scripted opening of this level, unless the PlayerPrefs flag that DisableIntroAnimation
 * writes is already 1. In that case Start re-enables HopeLightAppear and deactivates this object
 * at once. For the intro, Start freezes player input through the static PlayerBehaviour flags,
 * pins the camera and parks a kinematic player at the light. Update then spawns the trapdoor and
 * starts a chain of timed coroutines on CoroutineManager.Core, and each one sets a flag that
 * FixedUpdate or Update acts on: after 1.6 s the light rises, 2.3 s later the player is pushed
 * out, 1 s later control returns and 1 s after that dialogue begins. When CutsceneDialog reports
 * done, the light flies off, camera following and music resume, and the object deactivates.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Level 1/Environment/Act1Level1Behaviour")]
public class Act1Level1Behaviour : MonoBehaviour 
{
    public GameObject trapDoor;
    public GameObject player;
    public GameObject hopeLight;
    public GameObject introGround;

    public bool playIntro;

    private bool playIntroOnce;

    private LensFlare lens;

    private bool hopeLightJumpOut;
    private Vector3 hopeLightEndPos;
    private bool playerAddForceOnce;

    private Vector3 smoothDampVel;

    private bool hopeRunAway;
    private bool letMeMoveNow;
    private bool startedTalking;

    private bool addForceToPlayer;

    public AudioSource introMusic;

    public AudioSource hopeVoice;
    public AudioSource pticice;

	// Use this for initialization
	void Start () 
    {
        lens = hopeLight.GetComponent<LensFlare>();

        // Any stored value other than 1, including the 0 returned for a missing key, plays the
        // intro.
        if(PlayerPrefs.GetFloat("NePustajIskakanjeVise") == 1)
        {
            playIntro = false;
        }

        else
        {
            playIntro = true;
        }

        // Runs on every load, intro or not, and stores this scene's build index under levelToLoad.
        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

        if(playIntro)
        {
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", hopeVoice));
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", pticice));

            hopeLight.GetComponent<HopeLightAppear>().enabled = false;
            Camera.main.transform.position = new Vector3(0, 1.5f, -10);
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;
            CameraFollowPlayer.followPlayerStatic = false;

            lens.enabled = false;

            // Rise target: x fixed at -0.3, y 3.5 above the light's start, z unchanged.
            hopeLightEndPos = new Vector3(-0.3f, hopeLight.transform.position.y + 3.5f, hopeLight.transform.position.z);

            // The player stays kinematic at the light's position until PlayerJumpOut clears
            // isKinematic, roughly 3.9 s after the first Update.
            player.GetComponent<Rigidbody2D>().isKinematic = true;
            player.transform.position = hopeLight.transform.position;

            // The ground collider stays off until ExtraJump, one second after the push.
            introGround.GetComponent<EdgeCollider2D>().enabled = false;

            CheckpointsGeneral.ClearCheckPoints();
        }

        else
        {
            hopeLight.GetComponent<HopeLightAppear>().enabled = true;
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(startedTalking)
        {
            // While dialogue runs the light is held still; once done, StartPlaying is started
            // once, and this object deactivates 1.6 seconds later.
            if(CutsceneDialog.doneTalking)
            {
                CoroutineManager.Core.startCoroutine(StartPlaying());
                startedTalking = false;
            }
            else
            {
                hopeLight.GetComponent<HopeLightAppear>().enabled = false;
                CameraFollowPlayer.followPlayerStatic = false;
                
            }
        }

        // Until ExtraJump sets letMeMoveNow, these statics are rewritten every frame, so a change
        // any other script makes in between is overridden.
        if (!letMeMoveNow)
        {
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;
            CameraFollowPlayer.followPlayerStatic = false;
        }

        else
        {
            PlayerBehaviour.canPlyMove = true;
            PlayerBehaviour.notMovingButAnimating = false;
        }

        if(!CameraFollowPlayer.followPlayerStatic)
        {
            Camera.main.transform.position = new Vector3(0, 1.5f,-10);
        }

        if(playIntro)
        {
            if(!playIntroOnce)
            {
                Instantiate(trapDoor, new Vector3(2.8f, 3.5f, trapDoor.transform.position.z), Quaternion.identity);
                CoroutineManager.Core.startCoroutine(PushPlayerAndLight());
                playIntroOnce = true;
            }
        }

        if(hopeLightJumpOut)
        {

            // PlayerJumpOut is started once, on the first Update after PushPlayerAndLight raises
            // hopeLightJumpOut.
            if (!playerAddForceOnce)
            {
                CoroutineManager.Core.startCoroutine(PlayerJumpOut());

                playerAddForceOnce = true;
            }
        }
	}

    void FixedUpdate()
    {
        if(hopeLightJumpOut)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so with a step of 0.02 the
            // smoothing time is 1 second.
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, hopeLightEndPos, ref smoothDampVel, Time.deltaTime * 50);
        }

        // This check is not gated on hopeLightJumpOut: whenever the light is at most 1 unit below
        // the rise target, or above it, it is also pulled toward x 4.5. It shares smoothDampVel
        // with the other SmoothDamp calls in the same step.
        if(hopeLight.transform.position.y >= hopeLightEndPos.y - 1)
        {
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, new Vector3(4.5f, hopeLight.transform.position.y, hopeLight.transform.position.z), ref smoothDampVel, Time.deltaTime * 50);
        }

        if(hopeRunAway)
        {
            // Run-away target is x 180 with a smoothing time of deltaTime*190, which is 3.8 s at a
            // 0.02 step.
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, new Vector3(180, hopeLight.transform.position.y, hopeLight.transform.position.z), ref smoothDampVel, Time.deltaTime * 190);
        }

        if(addForceToPlayer)
        {
            player.GetComponent<Rigidbody2D>().AddForce(new Vector2(2.5f, 0.3f), ForceMode2D.Impulse);
            // Cleared in the same step, so the (2.5, 0.3) impulse lands exactly once per
            // PlayerJumpOut.
            addForceToPlayer = false;
        }
    }

    IEnumerator PushPlayerAndLight()
    {
        yield return new WaitForSeconds(1.6f);

        lens.enabled = true;
        hopeLightJumpOut = true;
    }

    IEnumerator PlayerJumpOut()
    {
        yield return new WaitForSeconds(2.3f);

        player.GetComponent<Rigidbody2D>().isKinematic = false;
        addForceToPlayer = true;

        CoroutineManager.Core.startCoroutine(ExtraJump());
    }

    IEnumerator ExtraJump()
    {
        yield return new WaitForSeconds(1);
        letMeMoveNow = true;
        introGround.GetComponent<EdgeCollider2D>().enabled = true;
        PlayerBehaviour.canPlyMove = true;
        PlayerBehaviour.notMovingButAnimating = false;

        CoroutineManager.Core.startCoroutine(StartConversation());
    }

    IEnumerator StartConversation()
    {
        yield return new WaitForSeconds(1);
        CutsceneDialog.SetSubtitles("You must be wondering who needs your help...");
        CutsceneDialog.SetSubtitles("...but I think you know who it is.");
        CutsceneDialog.SetSubtitles("Just follow me, I'll take you there.");
        DialogChangeLanguage.Level1_HopeLightTalk1();
        CutsceneDialog.StartTalking(true);
        // Set only after StartTalking, so Update starts polling CutsceneDialog.doneTalking only
        // once dialogue is running.
        startedTalking = true;
    }

    IEnumerator StartPlaying()
    {
        yield return new WaitForSeconds(0.1f);
        hopeRunAway = true;

        CoroutineManager.Core.startCoroutine(Deatcivate());
    }

    IEnumerator Deatcivate()
    {
        yield return new WaitForSeconds(1.5f);
        hopeLight.GetComponent<HopeLightAppear>().enabled = true;
        CameraFollowPlayer.followPlayerStatic = true;
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "in", introMusic));
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", hopeVoice));
        gameObject.SetActive(false);
    }
}
