/*
 * Drives the player in this scene. Update reads the Horizontal axis and jump keys, tracks ground
 * contact with a downward raycast, keeps a short airborne jump window, sets animator parameters
 * and loops footstep audio; FixedUpdate turns the stored horizontalInput into velocity. Both
 * return early while LedgeCheckerInterphaseI.caught is set, and both zero horizontal velocity
 * while the static canPlyMove is false, so other scripts can freeze the player by clearing it.
 * Update also does nothing while PauseGame.paused is set. Start resets the statics canPlyMove,
 * getUp and canJump on each load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/PlayerBehaviourInterphaseI")]
public class PlayerBehaviourInterphaseI : MonoBehaviour 
{
    public static bool canPlyMove;
    public float moveSpeed;

    private Rigidbody2D plyRB;
    private Animator anim;
    
    private Vector3 someVelocity = Vector3.zero;
    private bool turnOffRaycast;
    /// <summary>
    /// Hash compared against the current state in Grounded, to cut a jump animation short on
    /// landing.
    /// </summary>
    private int jumpingStateAnim = Animator.StringToHash("Elin_ToJump001");

    private LedgeCheckerInterphaseI ledgeChecker;
    private bool gliding;
    private BoxCollider2D bxCol;

    public static bool getUp;
    public static bool canJump;

    private AudioSource audio;
    private static AudioSource audioStatic;

    public AudioClip walkingOnWood;
    private bool noFootsteps;

    private float horizontalInput;

    private float jumpTimer;
    private bool jumpTimerOnce;

    private bool jumpOnce;

	void Start () 
    {
        plyRB = GetComponent<Rigidbody2D>();
        anim = transform.GetComponent<Animator>();
        ledgeChecker = GetComponentInChildren<LedgeCheckerInterphaseI>();
        bxCol = GetComponent<BoxCollider2D>();

        turnOffRaycast = false;

        canPlyMove = true;
        getUp = false;
        anim.SetBool("lookDown", false);
        canJump = true;

        audio = GetComponent<AudioSource>();
        // Static copy for DisablePlayerSound and EnablePlayerSound. It points at the last instance
        // started, and calling either before any Start throws, because the field is still null.
        audioStatic = audio;
	}

    void FixedUpdate()
    {
        if (LedgeCheckerInterphaseI.caught)
        {
            plyRB.velocity = Vector2.zero;
            return;
        }

        if (!canPlyMove)
        {
            plyRB.velocity = new Vector2(0,plyRB.velocity.y);
            anim.SetBool("moving", false);
            return;
        }
        // Target x speed is input * moveSpeed * deltaTime: input 1, moveSpeed 250 and a 0.02 step
        // give 5 units/s, reached with a 0.05 s smoothing time. The target keeps the current y.
        plyRB.velocity = Vector3.SmoothDamp(plyRB.velocity, new Vector3(horizontalInput * moveSpeed * Time.deltaTime, plyRB.velocity.y), ref someVelocity, Time.deltaTime * 2.5f);
    }

    void Update ()
    {
        if (PauseGame.paused)
            return;

        if (LedgeCheckerInterphaseI.caught)
            return;

        // While getUp holds, sitToIdle is requested every frame; once the animator reports Elin
        // Idle, movement returns and getUp clears.
        if (getUp)
        {
            anim.SetBool("sitToIdle", true);
            IntroBehaviour.startGame = false;
        }

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Elin Idle") && getUp)
        {
            canPlyMove = true;
            getUp = false;
        }

        // Feeds twice the vertical speed, so vy -3 gives 6.
        anim.SetFloat("fallingVelocity", Mathf.Abs(plyRB.velocity.y) * 2);

        if (!canPlyMove)
        {
            plyRB.velocity = new Vector2(0, plyRB.velocity.y);
            anim.SetBool("moving", false);
            return;
        }

        horizontalInput = Input.GetAxis("Horizontal");

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            if(canJump)
            {
                // jumpOnce lets the impulse fire at most once per 0.7 s; when it blocks, the
                // jumping bool and turnOffRaycast are still set.
                if(!jumpOnce)
                {
                    JumpSomething(4.3f);
                    jumpOnce = true;

                    CoroutineManager.Core.startCoroutine(ResetJumpOnce());
                }
                turnOffRaycast = true;
                anim.SetBool("jumping", true);
            }
        }

        // Airborne window: on leaving the ground, canJump is forced true for 0.08 s of frames,
        // then false until a grounded frame resets jumpTimerOnce.
        if(!Grounded())
        {
            if(!jumpTimerOnce)
            {
                canJump = true;
                jumpTimer += Time.deltaTime;

                if(jumpTimer >= 0.08f)
                {
                    jumpTimerOnce = true;
                    canJump = false;
                    jumpTimer = 0;
                }
            }
            else
            {
                canJump = false;
            }
        }

        // Each Grounded call repeats the raycast and its side effects, and Update makes up to five
        // calls per frame.
        if(Grounded())
        {
            // Right after a jump, turnOffRaycast keeps canJump from being restored while the ray
            // still touches the ground.
            if (!turnOffRaycast)
                canJump = true;

            jumpTimerOnce = false;
        }
            

        if (Falling() && !Grounded())
        {
            anim.SetBool("jumpingDown", true);
        }

        if (Grounded())
        {
            anim.SetBool("jumpingDown", false);
        }

        

        CheckRotation();

        if (Input.GetAxis("Horizontal") != 0 && Grounded())
        {
            anim.SetBool("moving", true);

            // Starts the wood clip looping at volume 0.2 only when nothing is playing and the
            // ground isn't tagged NoFootsteps; any frame without grounded input stops it.
            if(!audio.isPlaying && !noFootsteps)
            {
                audio.clip = walkingOnWood;
                audio.Play();

                audio.volume = 0.2f;
                audio.loop = true;
            }
            
        }

        else
        {
            anim.SetBool("moving", false);
            audio.Stop();
        }
    }

    void CheckRotation()
    {
        
        if (Input.GetAxis("Horizontal") < 0)
        {
            ledgeChecker.sideFacing = -1;
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }

        else if (Input.GetAxis("Horizontal") > 0)
        {
            ledgeChecker.sideFacing = 1;
            transform.rotation = Quaternion.identity;
        }
    }

    bool Falling()
    {
        if (plyRB.velocity.y < 0)
            return true;

        return false;
    }

    bool Grounded()
    {
        // The ray runs 0.8 units straight down from the transform's position, and any collider it
        // hits counts as ground.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 0.8f);

        if(hit.collider != null)
        {
            // While turnOffRaycast is set, each grounded call keeps jumping true and starts
            // another 0.5 s TurnOffRaycast coroutine.
            if (turnOffRaycast)
            {
                anim.SetBool("jumping", true);

                CoroutineManager.Core.startCoroutine(TurnOffRaycast());
            }

            else
            {
                anim.SetBool("jumping", false);

                // Landing while still in the jump-start state snaps to Elin Idle with no blend.
                if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == jumpingStateAnim)
                {
                    anim.CrossFade("Elin Idle", 0);
                    
                }

                anim.SetBool("jumpingDown", false);
            }


            if (hit.collider.gameObject.tag == "NoFootsteps")
            {
                noFootsteps = true;
            }

            else
            {
                noFootsteps = false;
            }

            return true;
        }

        // Leaving the ground clears turnOffRaycast at once, before its 0.5 s coroutine does.
        turnOffRaycast = false;
        return false;
    }

    void JumpSomething(float howMuch)
    {
        AddVelocityUpward(howMuch);
    }

    public void AddVelocityUpward(float howMuch)
    {
        anim.SetBool("jumping", true);

        // Impulse y is howMuch * mass, so the vertical speed change is howMuch whatever the mass:
        // 4.3 for a normal jump. Impulse x is vx/20, giving 0.25 at vx 5 and mass 1.
        Vector2 upward = new Vector2(plyRB.velocity.x / 20, howMuch * plyRB.mass);
        plyRB.AddForce(upward, ForceMode2D.Impulse);
    }

    IEnumerator TurnOffRaycast()
    {
        yield return new WaitForSeconds(0.5f);
        turnOffRaycast = false;
    }

    void EnableControls()
    {
        canPlyMove = true;
        plyRB.isKinematic = false;
    }

    private void ClimbAnimationEnded()
    {
        ledgeChecker.ClimbAnimationEnded();
    }

    void StartedFallingOffLedge()
    {
        Vector2 prevOffset = bxCol.offset;
        
        // Shifts the collider offset x by 0.14418076 for 0.2 s, subtracting when sideFacing is -1
        // and adding otherwise.
        if(ledgeChecker.sideFacing == -1)
        {
            bxCol.offset = new Vector2(bxCol.offset.x - 0.14418076f, bxCol.offset.y);
        }

        else
        {
            bxCol.offset = new Vector2(bxCol.offset.x + 0.14418076f, bxCol.offset.y);
        }

        // The saved offset is restored as captured, so a second call within 0.2 seconds saves the
        // shifted offset, and its own restore leaves the collider shifted once.
        CoroutineManager.Core.startCoroutine(ResetBoxCollider(prevOffset));


    }

    IEnumerator ResetBoxCollider(Vector2 previousOffset)
    {
        yield return new WaitForSeconds(0.2f);

        bxCol.offset = previousOffset;
    }

    public void ResetPlayerAnimations()
    {
        // resetAll is raised for 0.1 s while the other bools are cleared.
        anim.SetBool("resetAll", true);
        anim.SetBool("moving", false);
        anim.SetBool("jumping", false);
        anim.SetBool("gliding", false);
        anim.SetBool("jumpingDown", false);

        CoroutineManager.Core.startCoroutine(ResetAnimator());
    }

    IEnumerator ResetAnimator()
    {
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("resetAll", false);
    }

    public static void DisablePlayerSound()
    {
        audioStatic.enabled = false;
    }

    public static void EnablePlayerSound()
    {
        audioStatic.enabled = true;
    }

    public void SetLedgeCheckerCanClimb()
    {
        // Calls the static SetCanClimb on LedgeCheckerInterphaseI only in the scene named ACT I -
        // Interphase, and on LedgeChecker otherwise.
        if(SceneManager.GetActiveScene().name == "ACT I - Interphase")
            LedgeCheckerInterphaseI.SetCanClimb();
        else
            LedgeChecker.SetCanClimb();
    }

    IEnumerator ResetJumpOnce()
    {
        yield return new WaitForSeconds(0.7f);

        jumpOnce = false;
    }
}
