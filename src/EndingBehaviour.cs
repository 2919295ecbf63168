/*
 * Runs the scripted ending when the player first enters this trigger: it freezes input, stops
 * camera following, sets both wingsTornOff flags and starts a chain of timed coroutines on
 * CoroutineManager.Core. Each coroutine waits, toggles hands, eyes, particles and animator bools,
 * and sets a flag that FixedUpdate acts on. doThisShit holds the player to vertical falling,
 * firstGrab and playerFall SmoothDamp the player to fixed world positions, fadeEyes moves the
 * eyes, gravityDoYourShit gives one push, and fadeEverything fades the blacksToFade sprites.
 * Measured from the trigger, the eyes appear at 0.5 s, the right hand at 4 s, the grab at 6.25 s
 * and the left hand at 7.25 s. The wings tear at 9.2 and 10.95 s, the throw comes at 11.05 s and
 * gravity takes over at 11.55 s.
 */
using UnityEngine;
using System.Collections;

public class EndingBehaviour : MonoBehaviour 
{
    public GameObject rightHand;
    public GameObject leftHand;
    public GameObject eyes;
    public GameObject ply;
    public ParticleSystem featherParticles;
    public ParticleSystem featherParticles2;
    public ParticleSystem portalParticles;
    public ParticleSystem portalParticles2;
    public GameObject[] blacksToFade;

    /// <summary>
    /// Velocity shared by every SmoothDamp call in FixedUpdate.
    /// </summary>
    Vector3 smoothDampShit = Vector3.zero;
    float smoothDampFloat;
    bool firstGrab;
    bool playerFall;
    bool fadeEyes;
    bool once = true;
    bool fadeEverything;

    Animator plyAnimator;

    public GameObject hopeLight;
    bool hopeToPly;

    public AudioSource rainSong;
    public AudioSource bossShowsUp;
    public AudioSource wingTorn;

    bool gravityDoYourShit;
    bool gravityOnce;

    public static bool wingsTornOff;

    bool doThisShit;

	// Use this for initialization
	void Start ()
    {
        plyAnimator = ply.GetComponent<Animator>();
        
	}

    void FixedUpdate()
    {
        // From the trigger until the grab, horizontal velocity is zeroed each step so the player
        // only falls straight down, and the falling animation bool is held off.
        if (!firstGrab && doThisShit)
        {
            ply.GetComponent<Rigidbody2D>().velocity = new Vector2(0, ply.GetComponent<Rigidbody2D>().velocity.y);
            plyAnimator.SetBool("jumpingDown", false);
        }

        if (firstGrab)
        {
            // The targets are fixed world coordinates, so the sequence lines up only with this
            // trigger's place in the scene; firstGrab lasts 1 s.
            ply.transform.position = Vector3.SmoothDamp(ply.transform.position, new Vector3(275.97f, 39.977f, -1f), ref smoothDampShit, Time.deltaTime * 17.8f);
        }

        if (playerFall)
        {
            // playerFall lasts 0.5 s, from ThrowPlayerBitchAway until GravityDoYourShit.
            ply.transform.position = Vector3.SmoothDamp(ply.transform.position, new Vector3(276f, 40.906f, -1f), ref smoothDampShit, Time.deltaTime * 7.5f);
        }

        if (fadeEyes)
        {
            eyes.transform.position = Vector3.SmoothDamp(eyes.transform.position, new Vector3(eyes.transform.position.x, 48.32f, eyes.transform.position.z), ref smoothDampShit, Time.deltaTime * 100);
        }

        if (fadeEverything)
        {
            foreach (GameObject go in blacksToFade)
            {
                // The Lerp factor is deltaTime*5, which is 0.1 at a 0.02 step, so each step
                // removes a tenth of the remaining alpha. After the 2 s before DestroyBlacks,
                // about 100 steps, alpha is near 0.
                go.GetComponent<SpriteRenderer>().color = Color.Lerp(go.GetComponent<SpriteRenderer>().color, new Color32(0, 0, 0, 0), Time.deltaTime * 5.0f);
            }
        }

        if (gravityDoYourShit)
        {
            ply.GetComponent<Rigidbody2D>().isKinematic = false;
            // Impulses scale with the fixed step: at 0.02 they are 0.02 down and 0.26 left. They
            // are applied once before the flag clears.
            ply.GetComponent<Rigidbody2D>().AddForce(Vector2.down * Time.deltaTime, ForceMode2D.Impulse);
            ply.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 13 * Time.deltaTime, ForceMode2D.Impulse);
            gravityDoYourShit = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Both once and disabling this BoxCollider2D below keep the sequence from restarting.
        if(col.tag == "Player" && once)
        {
            doThisShit = true;
            col.gameObject.GetComponent<PlayerBehaviour>().ResetPlayerAnimations();
            col.gameObject.GetComponent<AudioSource>().enabled = false;
            col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, col.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            col.gameObject.GetComponent<PlayerBehaviour>().ResetPlayerColliderFromGliding();
            
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;
            
            
            CoroutineManager.Core.startCoroutine(FirstHand());
            CoroutineManager.Core.startCoroutine(EyesWake());

            plyAnimator.SetBool("lookUp", true);

            once = false;
            GetComponent<BoxCollider2D>().enabled = false;

            CameraFollowPlayer.followPlayerStatic = false;
            wingsTornOff = true;
            EndTalkAct1.wingsTornOff = true;
            
        }
    }

    IEnumerator EyesWake()
    {
        yield return new WaitForSeconds(0.5f);
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", bossShowsUp));
        eyes.SetActive(true);
    }

    IEnumerator FirstHand()
    {
        yield return new WaitForSeconds(4f);
        // Kinematic from here on, so gravity stops acting while FixedUpdate positions the player
        // by SmoothDamp.
        ply.GetComponent<Rigidbody2D>().isKinematic = true;
        rightHand.SetActive(true);

        CoroutineManager.Core.startCoroutine(GrabPlayerUp());
    }

    IEnumerator GrabPlayerUp()
    {
        yield return new WaitForSeconds(2.25f);
        plyAnimator.SetBool("grabbed", true);
        doThisShit = false;
        firstGrab = true;
       

        CoroutineManager.Core.startCoroutine(StartSecondHand());
    }

    IEnumerator StartSecondHand()
    {
        yield return new WaitForSeconds(1);
        firstGrab = false;
        portalParticles.Play();

        leftHand.SetActive(true);

        CoroutineManager.Core.startCoroutine(ThrowPlayerBitchAway());
        // The two branches run in parallel: the throw comes 3.8 s in and the first wing tear 1.95
        // s in.
        CoroutineManager.Core.startCoroutine(PullWingFirst());
    }

    IEnumerator PullWingFirst()
    {
        yield return new WaitForSeconds(1.95f);
        featherParticles.Emit(200);
        VignetteBeat.Beat(2, 5, 5);

        wingTorn.Play();
        CoroutineManager.Core.startCoroutine(PullWingSecond());
        CoroutineManager.Core.startCoroutine(SecondPortal());
    }

    IEnumerator SecondPortal()
    {
        yield return new WaitForSeconds(0.5f);
        portalParticles2.Play();
        portalParticles.Stop();
    }

    IEnumerator PullWingSecond()
    {
        yield return new WaitForSeconds(1.75f);
        wingTorn.Play();
        featherParticles2.Emit(200);
    }

    IEnumerator ThrowPlayerBitchAway()
    {
        yield return new WaitForSeconds(3.8f);
        playerFall = true;
        CoroutineManager.Core.startCoroutine(GravityDoYourShit());

    }

    IEnumerator GravityDoYourShit()
    {
        yield return new WaitForSeconds(0.5f);
        plyAnimator.SetBool("thrown", true);
        portalParticles2.Stop();
        playerFall = false;
        fadeEyes = true;

        // Input stays frozen after the throw until FadeEverything.
        PlayerBehaviour.canPlyMove = false;

        gravityDoYourShit = true;

        CoroutineManager.Core.startCoroutine(GroundImpact());
        CoroutineManager.Core.startCoroutine(Progleda());
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", bossShowsUp));
    }

    IEnumerator GroundImpact()
    {
        yield return new WaitForSeconds(0.4f);
        plyAnimator.SetBool("groundImpact", true);

        CoroutineManager.Core.startCoroutine(Progleda());
    }

    IEnumerator Progleda()
    {
        yield return new WaitForSeconds(2);
        plyAnimator.SetBool("progleda", true);
        CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1.0f, "in", rainSong));
        CoroutineManager.Core.startCoroutine(HopeLightPomogne());
    }

    IEnumerator HopeLightPomogne()
    {
        yield return new WaitForSeconds(6);
        plyAnimator.SetBool("podigneGore", true);
        // fadeEverything runs for 2 s, until DestroyBlacks destroys the sprites and clears it;
        // FadeEverything starts 0.3 s in.
        fadeEverything = true;
        rightHand.SetActive(false);
        CoroutineManager.Core.startCoroutine(DestroyBlacks());
        CoroutineManager.Core.startCoroutine(FadeEverything());
    }

    IEnumerator DestroyBlacks()
    {
        yield return new WaitForSeconds(2);
        foreach (GameObject go in blacksToFade)
        {
            Destroy(go.gameObject);
        }
        fadeEverything = false;
    }

    IEnumerator FadeEverything()
    {
        yield return new WaitForSeconds(0.3f);

        PlayerBehaviour.canPlyMove = true;
        PlayerBehaviour.notMovingButAnimating = false;
        // Control returns with moveSpeed 20 and with jumping and gliding disabled through
        // PlayerBehaviour's statics.
        ply.GetComponent<PlayerBehaviour>().moveSpeed = 20;
        ply.GetComponent<Rigidbody2D>().isKinematic = false;
        PlayerBehaviour.canJump = false;
        PlayerBehaviour.canGlide = false;

        leftHand.SetActive(false);
        eyes.SetActive(false);

        CameraFollowPlayer.followPlayerStatic = true;

        CoroutineManager.Core.StartCoroutine(DestroySelf());
    }

    IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(4);
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
