/*
 * Runs a hot-air balloon that the player can board and steer. Start reads a saved pref to choose
 * between a tied, kinematic start and a free start at the saved checkpoint. Update turns input
 * into horizontalAxis, verticalAxis and a target tilt, and FixedUpdate turns those into rigidbody
 * velocity and eases the rotation. EnableDriving and DisableDriving move the player in and out by
 * parenting it to the balloon and switching its physics off and on. The trigger callbacks set
 * inRangeForUse and grow or shrink useIcon. When the static PlayerBehaviour.dead is raised, Die
 * lets the balloon rise and reloads the scene. allowControls, raised through AllowControls,
 * switches from rightward-only drift to free steering.
 */
using UnityEngine;
using System.Collections;

public class AirBalloonControls : MonoBehaviour
{
    public float moveSpeed;

    public GameObject ply;
    private Rigidbody2D rb;
    private float horizontalAxis;
    private float verticalAxis;

    private bool driving;

    public bool inRangeForUse;
    public GameObject useIcon;
    public Vector3 useIconOriginalSize;

    private Vector3 rotation;

    public GameObject fire;
    public GameObject balloon;
    private Rigidbody2D balloonRB;
    public GameObject basket;

    /// <summary>
    /// Starts true, and boarding needs it false; in this class only Start's checkpoint branch
    /// clears it.
    /// </summary>
    new public bool tied = true;
    private bool dead;

    /// <summary>
    /// The GAF clip on basket; Die uses it only to play the "death" sequence.
    /// </summary>
    GAF.Core.GAFBakedMovieClip animation;

    private bool listensCheckpoints;

    private Vector3 someVelocity = Vector3.zero;

    private float speedUp;

    bool firstTime;

    public AudioSource destroyBalloon;

    /// <summary>
    /// Stays false until AllowControls is called; while false the balloon cannot move left.
    /// </summary>
    bool allowControls;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        balloonRB = balloon.GetComponent<Rigidbody2D>();
        // The first child is always taken as the use icon, overriding the inspector value; its
        // scale is saved and then zeroed so the trigger callbacks can tween it between zero and
        // full size.
        useIcon = transform.GetChild(0).gameObject;
        useIconOriginalSize = useIcon.transform.localScale;
        useIcon.transform.localScale = new Vector3(0, 0, 0);

        animation = basket.GetComponent<GAF.Core.GAFBakedMovieClip>();

        // Stays kinematic until EnableDriving, so a tied balloon does not move under physics.
        rb.isKinematic = true;

        // PlayerPrefs.GetFloat returns 0 for a missing key, so anything other than exactly 1 gives
        // the tied start.
        if (PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 1)
        {
            tied = true;
            listensCheckpoints = false;
        }
        else 
        {
            // Respawns at the saved checkpoint with a small offset; gravity is off and the body is
            // dynamic, so it hovers until the first E or KeypadEnter press.
            transform.position = CheckpointsGeneral.GetPositionFromPrefs() + new Vector3(0.015f, 0.1f, 0);
            listensCheckpoints = true;
            tied = false;
            rb.gravityScale = 0;
            rb.isKinematic = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        AxisControl();
        UseControl();

        if (driving)
            rotation = new Vector3(0, 0, horizontalAxis * -10);
        else
            rotation = new Vector3(0, 0, 0);

        // firstTime makes this checkpoint boarding happen once: the first press restores gravity
        // and puts the player in.
        if (listensCheckpoints && !firstTime) 
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                rb.gravityScale = 1;
                EnableDriving();
                firstTime = true;
            }
        }

        // The local dead flag keeps Die from running more than once.
        if (PlayerBehaviour.dead && !dead) 
        {
            DisableDriving();
            Die();
        }
    }

    void FixedUpdate()
    {
        
        // After death only the detached balloon object moves, rising 0.02 units per physics step;
        // velocity and tilt are no longer updated.
        if (dead) 
        {
            balloon.transform.position += new Vector3(0, 0.02f, 0);
            return;
        }
        
        if (!allowControls)
        {
            // Velocity is scaled by Time.deltaTime, and vertical speed is 1.5 times horizontal.
            // For example, moveSpeed 100, both axes 1 and deltaTime 0.02 give (2, 3). Any left
            // input instead gives a fixed rightward 0.1.
            if (horizontalAxis >= 0)
                rb.velocity = new Vector2(horizontalAxis * moveSpeed * Time.deltaTime, verticalAxis * moveSpeed * 1.5f * Time.deltaTime);
            else if (horizontalAxis < 0)
                rb.velocity = new Vector2(0.1f, verticalAxis * moveSpeed * 1.5f * Time.deltaTime);
        }
        else 
        {
            rb.velocity = new Vector2(horizontalAxis * moveSpeed * Time.deltaTime, verticalAxis * moveSpeed * 1.5f * Time.deltaTime);
        }

        // With no relevant input while driving, the balloon is nudged: rightward at 0.5 in locked
        // mode, or downward at 0.5 in free mode.
        if (driving) 
        {
            if (!allowControls)
            {
                if (horizontalAxis == 0)
                    rb.velocity = new Vector2(0.5f, rb.velocity.y);
            }
            else 
            {
                if (verticalAxis == 0)
                    rb.velocity = new Vector2(rb.velocity.x, -0.5f);
            }
        }

        // Eases toward the target tilt: each physics step closes 10 times deltaTime of the gap, a
        // fifth at 0.02.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(rotation), Time.deltaTime * 10);
    }

    /// <summary>
    /// Freezes the player's own movement, makes it kinematic and collider-less, and parents it to
    /// the balloon so it rides along. It also makes the balloon body dynamic and starts the fire
    /// and the balloon's AudioSource.
    /// </summary>
    void EnableDriving()
    {
        PlayerBehaviour.canPlyMove = false;
        ply.GetComponent<Rigidbody2D>().gravityScale = 0;
        ply.GetComponent<Rigidbody2D>().isKinematic = true;
        ply.GetComponent<BoxCollider2D>().enabled = false;
        ply.transform.parent = gameObject.transform;
        driving = true;
        rb.isKinematic = false;

        fire.SetActive(true);
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Undoes EnableDriving for the player, the fire and the sound (the balloon's body stays
    /// non-kinematic); it also runs when not driving, for example on death.
    /// </summary>
    void DisableDriving()
    {
        driving = false;
        PlayerBehaviour.canPlyMove = true;
        ply.GetComponent<Rigidbody2D>().gravityScale = 1;
        ply.GetComponent<Rigidbody2D>().isKinematic = false;
        ply.GetComponent<BoxCollider2D>().enabled = true;
        ply.transform.parent = null;

        fire.SetActive(false);
        GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// While driving, Space or W forces full lift, and pressing or releasing either key restarts
    /// the fire particles at size 1.51 or 0.55. An untied, undriven balloon sinks at -0.6 while the
    /// player is in range and keeps its previous horizontalAxis; otherwise it floats right at 0.2
    /// with gravity off. Death zeroes both axes.
    /// </summary>
    void AxisControl()
    {
        ////////////////////////AXIS CONTROL/////////////////
        if (driving && !dead)
        {
            horizontalAxis = Input.GetAxis("Horizontal");

            if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.W))
                verticalAxis = 1;
            else
                verticalAxis = Input.GetAxis("Vertical");

            if (Input.GetKeyDown(KeyCode.Space)  || Input.GetKeyDown(KeyCode.W))
            {
                fire.GetComponent<ParticleSystem>().startSize = 1.51f;
                fire.GetComponent<ParticleSystem>().Clear();
                fire.GetComponent<ParticleSystem>().Play();
            }
            if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.W))
            {
                fire.GetComponent<ParticleSystem>().startSize = 0.55f;
                fire.GetComponent<ParticleSystem>().Clear();
                fire.GetComponent<ParticleSystem>().Play();
            }
        }
        else if (!tied && !dead)
        {
            if (inRangeForUse)
            {
                verticalAxis = -0.6f;
            }
            else
            { 
                rb.gravityScale = 0;
                horizontalAxis = 0.2f;
                verticalAxis = 0;
            }
        }
        if (dead) 
        {
            verticalAxis = 0;
            horizontalAxis = 0;
        }
    }

    /// <summary>
    /// The exit check runs before the boarding check. Boarding also needs inRangeForUse, which is
    /// cleared on boarding, so boarding again needs a fresh trigger entry.
    /// </summary>
    void UseControl()
    {
        ////////////////////////USE CONTROL/////////////////
        if (driving) 
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                DisableDriving();
            }
        }
        if (inRangeForUse && !tied)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (!driving)
                {
                    EnableDriving();
                    inRangeForUse = false;
                }
            }
        }

        // Runs DisableDriving on every frame that the static PlayerBehaviour.dead is true.
        if (PlayerBehaviour.dead) 
        {
            DisableDriving();
        }
    }

    /// <summary>
    /// Detaches the balloon child so the basket can fall separately under a light 0.2 gravity. It
    /// then plays the death sequence, stops camera following, destroys the icon, plays the sound
    /// and starts the reload.
    /// </summary>
    public void Die()
    {        
        dead = true;
        balloon.transform.parent = null;
        rb.isKinematic = false;
        rb.gravityScale = 0.2f;
        animation.setSequence("death", true);
        animation.CancelInvoke();
        CameraFollowPlayer.followPlayerStatic = false;
        Destroy(useIcon);
        destroyBalloon.Play();
        CoroutineManager.Core.startCoroutine(ReloadCheckpoint());
    }

    IEnumerator ReloadCheckpoint() 
    {
        yield return 1f;
        // Application.loadedLevel is the current scene, so the same level reloads behind a
        // one-second black fade.
        AutoFade.LoadLevel(Application.loadedLevel, 1, 1, Color.black);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            inRangeForUse = true;
            iTween.ScaleTo(useIcon, useIconOriginalSize, 0.5f);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            inRangeForUse = false;
            iTween.ScaleTo(useIcon, new Vector3(0, 0, 0), 0.5f);
        }
    }

    /// <summary>
    /// When a non-player collider stops touching the balloon while it is being driven, the riding
    /// setup is run again: the player is unparented and reparented, and the fire and sound restart.
    /// </summary>
    void OnCollisionExit2D(Collision2D col) 
    {
        if (driving)
        {
            if (col.gameObject.tag != "Player")
            {
                DisableDriving();
                EnableDriving();
            }
        }
    }

    /// <summary>
    /// Public entry that unlocks leftward and free vertical steering in FixedUpdate.
    /// </summary>
    public void AllowControls() 
    {
        allowControls = true;
    }
}
