/*
 * Runs a 2D platformer player every frame. Start restores position, facing and gravity from saved
 * checkpoint data and resets the static flags that other scripts read. Update reads horizontal and
 * jump input, runs ground raycasts, and uses them to drive jumping, a short grace window after
 * leaving the ground, gliding, animator flags and surface-based footstep sounds. It stores the
 * axis for FixedUpdate, which smooths the Rigidbody2D's horizontal velocity toward it. Scenes
 * without gravity flipping use a path with gliding and Grounded(); gravity-flipping scenes use
 * GroundedInverted(), split again by invertedGravity. While the static dead flag is set, Update
 * calls Die each frame, which fades the player and starts one level reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/Global/Player/PlayerBehaviour")]
public class PlayerBehaviour : MonoBehaviour
{

	/// <summary>
	/// When true at Start, the spawn position is restored from checkpoint data, and so is gravity
	/// if canInvertGravity is set. Start forces it false in the listed intro scenes until the
	/// matching saved flag equals 1.
	/// </summary>
	public bool listenCheckpoints;
	/// <summary>
	/// Selects the Update path. False uses gliding, Grounded() and LateUpdate's fall timer. True
	/// uses GroundedInverted() and has no gliding.
	/// </summary>
	public bool canInvertGravity;
	/// <summary>
	/// Derived in Start from gravityScale being exactly -1. It chooses the upward raycast in
	/// GroundedInverted and the inverted branch of Update.
	/// </summary>
	public static bool invertedGravity;
	/// <summary>
	/// Master switch. When false, FixedUpdate applies no velocity, and Update stops the walk
	/// animation, mutes the player's AudioSource unless dead, and zeroes velocity unless
	/// notMovingButAnimating is set.
	/// </summary>
	public static bool canPlyMove;
	public static bool dead;
	public static bool chaoticDeath;
	/// <summary>
	/// When false, FixedUpdate takes the absolute value of the horizontal target so left input also
	/// moves right. CheckRotation ignores left input, and jumps on the normal-gravity flip path are
	/// refused.
	/// </summary>
	public static bool canMoveLeft = true;
	public static bool drownDeath;
	/// <summary>
	/// Stays true for the first 0.08 s after leaving the ground, so a jump can still start just
	/// after walking off an edge.
	/// </summary>
	public static bool canJump;
	public static bool canGlide;
	/// <summary>
	/// Set by BoxCheck each Update. When its ray hits nothing, both keep their previous values.
	/// </summary>
	public static bool isOnBox;
	public static GameObject boxBelow;
	public float moveSpeed;
	public float sideFacing;
	/// <summary>
	/// SmoothDamp's reference velocity. It has to persist between FixedUpdate calls for the
	/// smoothing to work.
	/// </summary>
	private Vector3 someVelocity = Vector3.zero;
	private Rigidbody2D plyRB;
	public static bool crawlCanMove = true;
	private Animator anim;
	/// <summary>
	/// Set when a jump starts. While true, ground checks keep the jumping animation on and do not
	/// restore canJump. The first ground check whose ray misses clears it.
	/// </summary>
	private bool turnOffRaycast;
	private LedgeChecker ledgeChecker;
	public bool gliding;
	private BoxCollider2D bxCol;
	/// <summary>
	/// Latched when the short downward ray hits during a glide, which ends the glide. Only
	/// Grounded() clears it.
	/// </summary>
	private bool stopGliding;
	/// <summary>
	/// Captured in Start before any glide reshapes the collider, so the original shape can be
	/// restored.
	/// </summary>
	private Vector2 bxColOffset;
	private Vector2 bxColSize;
	/// <summary>
	/// Set on landing. LateUpdate consumes it once to decide whether to clear fallTimer.
	/// </summary>
	private bool checkLateUpdateVelocity;
	/// <summary>
	/// Hash of the animator state name that OnCollisionStay2D compares against the current layer-0
	/// state.
	/// </summary>
	private int fallingStateAnim = Animator.StringToHash("ToDownJump000");
	private LensFlare deathFlare;
	/// <summary>
	/// Guards the one-time part of Die, so sound, particles, gibs and the reload happen once per
	/// death.
	/// </summary>
	private bool dieOnce;
	public ParticleSystem deathParticles, waterDeathParticles;
	/// <summary>
	/// Accumulates in Update while startFallTimer is set; Falling sets that flag when descending
	/// without gliding.
	/// </summary>
	private float fallTimer;
	private bool startFallTimer;
	public GameObject gib1, gib2, gib3, gib4, gib5, gib6, gib7;

	/// <summary>
	/// While movement is blocked, this lets Update keep driving jump and fall animation from
	/// velocity and stops it zeroing the velocity.
	/// </summary>
	public static bool notMovingButAnimating;
	public static bool pickedUpObject;
	public static GameObject pickedObject;

	/// <summary>
	/// Written by CheckToFollowY and cleared by ResetCamFollowY; it is static so other scripts can
	/// read it.
	/// </summary>
	public static bool cameraFollowY;

	//raycasts
	private RaycastHit2D rayDown, rayUp, rayDownGliding, rayMovingPlatform;

	//Audio Objecti
	[Header("Audio Objecti")]
	private AudioSource audio;
	/// <summary>
	/// Holds the AudioSource from the last Start so the static Disable/EnablePlayerSound methods
	/// can reach it. It stays null until some Start has run.
	/// </summary>
	private static AudioSource audioStatic;
	public AudioClip grassWalkingAudio, bonesWalkingAudio, metalWalkingAudio, woodWalkingAudio, jumpAudio, glidingAudio, deathAudio, waterDeathAudio;

	private Vector3 movingPlatformPreviousPos;
	private Vector3 movingPlatformNewPos;
	private bool movingPlatformSetOldPosOnce = true;

	/// <summary>
	/// Written in Update only when movement is allowed and the game is not paused, then read by
	/// FixedUpdate, so it keeps its last value otherwise.
	/// </summary>
	private float horizontalAxis;
	/// <summary>
	/// True from a jump press until the key is released. Gliding needs it false, so the player must
	/// release and press again while falling.
	/// </summary>
	private bool spaceOnce;

	/// <summary>
	/// Time accumulated in the grace window after leaving the ground. jumpTimerOnce marks that the
	/// window has been used up for this airtime.
	/// </summary>
	private float jumpTimer;
	private bool jumpTimerOnce;

	/// <summary>
	/// Blocks a second jump impulse until Falling, FallingInverted or ResetJumpOnce clears it.
	/// </summary>
	private bool jumpOnce;
	private int times;
	private bool walkingOnBones;
	private bool walkingOnMetal;
	private bool walkingOnWood;
	private bool canJump2;



	void Start()
	{
		pickedUpObject = false;
		isOnBox = false;
		dieOnce = true;
		dead = false;
		// The collider's original offset and size are saved right after fetching it, before any
		// glide changes them.
		plyRB = GetComponent<Rigidbody2D>();
		anim = transform.GetComponent<Animator>();
		ledgeChecker = GetComponentInChildren<LedgeChecker>();
		bxCol = GetComponent<BoxCollider2D>();
		bxColOffset = bxCol.offset;
		bxColSize = bxCol.size;
		audio = GetComponent<AudioSource>();
		audioStatic = audio;
		turnOffRaycast = false;
		canPlyMove = true;
		deathFlare = GetComponentInChildren<LensFlare>();
		canJump = true;
		crawlCanMove = true;
		// Static fields keep their values across scene loads, so they are reset here for the new
		// scene.
		canMoveLeft = true;

		#region Checkpoints
		//if ACT 1 Level 1 or Otherworld, do not listen to checkpoints until intro is over.
		//if ACT 1 or 2 Level 1
		if (SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
		{
			// The restore is skipped while the saved flag is not 1. GetFloat returns 0 for a
			// missing key, so a fresh save keeps the player where it is placed in the scene.
			listenCheckpoints = false;
		}

		if (SceneManager.GetActiveScene().name == "ACT II - Level I" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
		{
			listenCheckpoints = false;
		}

		//ACT 1
		if (SceneManager.GetActiveScene().name == "ACT I - Otherworld" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
		{
			listenCheckpoints = false;
		}
		//ACT 2
		if (SceneManager.GetActiveScene().name == "ACT II - Otherworld" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
		{
			listenCheckpoints = false;
		}
		//ACT 3
		if (SceneManager.GetActiveScene().name == "ACT III - Otherworld" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
		{
			listenCheckpoints = false;
		}


		if (listenCheckpoints)
		{
			//Otherworld
			if (SceneManager.GetActiveScene().name == "ACT I - Otherworld" || SceneManager.GetActiveScene().name == "ACT II - Otherworld" || SceneManager.GetActiveScene().name == "ACT III - Otherworld")
			{
				// Otherworld scenes also restore facing, through their own getters.
				transform.position = CheckpointsGeneralOtherworld.GetPositionFromPrefsOtherworld();
				sideFacing = CheckpointsGeneralOtherworld.GetFacingSideFromPrefsOtherworld();

				if (canInvertGravity)
				{
					plyRB.gravityScale = CheckpointsGeneralOtherworld.GetGravityFromPrefsOtherworld();
					// A restored scale of 0 is replaced by 1, so the body is never left
					// weightless.
					if (plyRB.gravityScale == 0)
					{
						plyRB.gravityScale = 1;
					}
				}
			}
			else
			{
				transform.position = CheckpointsGeneral.GetPositionFromPrefs();

				if (canInvertGravity)
				{
					plyRB.gravityScale = CheckpointsGeneral.GetGravityFromPrefs();
					if (plyRB.gravityScale == 0)
					{
						plyRB.gravityScale = 1;
					}
				}
			}
		}
		#endregion

		// Gliding starts unlocked only in this scene with its saved flag set; Update can change
		// canGlide later.
		if (SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("NePustajIntroAnimaciju") == 1)
		{
			canGlide = true;
		}
		else
		{
			canGlide = false;
		}

		// Only exactly -1 counts as inverted. A restored -1 gives true, while 0.5 or -2 give
		// false.
		if (plyRB.gravityScale == -1)
		{
			invertedGravity = true;
		}
		else
		{
			invertedGravity = false;
		}

		chaoticDeath = false;
		drownDeath = false;
		dead = false;
	}

	void FixedUpdate()
	{
		if (!canPlyMove)
		{
			return;
		}

		if (crawlCanMove == true)
		{
			if (canMoveLeft)
			{
				// The target x is axis * moveSpeed * deltaTime, and y keeps the current vertical
				// speed. For example, axis 1, moveSpeed 300 and a 0.02 s step give a target of 6
				// units/s, approached over a smoothing time of 0.05 s.
				plyRB.velocity = Vector3.SmoothDamp(plyRB.velocity, new Vector3(horizontalAxis * moveSpeed * Time.deltaTime, plyRB.velocity.y), ref someVelocity, Time.deltaTime * 2.5f);
			}
			else
			{
				// Abs turns a left input of -1 into the same rightward target as +1.
				plyRB.velocity = Vector3.SmoothDamp(plyRB.velocity, new Vector3(Mathf.Abs(horizontalAxis * moveSpeed * Time.deltaTime), plyRB.velocity.y), ref someVelocity, Time.deltaTime * 2.5f);
					}
		}

	}

	void BoxCheck()
	{
		// Both rays reach 0.7 from the pivot. With normal gravity a box counts only if Grounded()
		// also hits, and that call updates surface and animation state as a side effect.
		RaycastHit2D boxDown = Physics2D.Raycast(transform.position, Vector2.down, 0.7f);
		RaycastHit2D boxUp = Physics2D.Raycast(transform.position, Vector2.up, 0.7f);
		if (!invertedGravity)
		{
			if (boxDown.collider != null)
			{
				if ((boxDown.collider.tag == "Box" || boxDown.collider.tag == "PortalHandheld") && Grounded())
				{
					isOnBox = true;
					boxBelow = boxDown.collider.gameObject;
				}
				else
				{
					isOnBox = false;
					boxBelow = null;
				}
			}
		}
		else
		{
			if (boxUp.collider != null)
			{
				// Inverted gravity does not require a ground check to stand on a box.
				if (boxUp.collider.tag == "Box" || boxUp.collider.tag == "PortalHandheld")
				{
					isOnBox = true;
					boxBelow = boxUp.collider.gameObject;
				}
				else
				{
					isOnBox = false;
					boxBelow = null;
				}
			}
		}
	}

	void Update()
	{
		// Absolute vertical speed times 4; for example, falling at -2.5 gives 10.
		anim.SetFloat("fallingVelocity", Mathf.Abs(plyRB.velocity.y) * 4);


		//---Change animation speed based on player input---
		if (GamepadChecker.GamepadConnected && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D) && Input.GetAxis("Horizontal") != 0)
		{
			anim.SetFloat("InputAxis", Mathf.Abs(Input.GetAxis("Horizontal")));
		}
		else
		{
			anim.SetFloat("InputAxis", 1);
		}
		//--------------------------------------------------
		BoxCheck();

		// Falling() is called several times here and each call repeats its side effects; the
		// results only set animator flags.
		if (notMovingButAnimating && !canPlyMove)
		{
			if (Falling())
			{
				anim.SetBool("jumpingDown", true);
				anim.SetBool("jumping", false);
			}
			if (Grounded())
			{
				anim.SetBool("jumpingDown", false);
				anim.SetBool("jumping", false);
			}
			if (!Falling() && !Grounded())
			{
				anim.SetBool("jumping", true);
			}
		}

		// Die runs every frame while dead so its fade keeps progressing; its one-time part is
		// guarded inside it.
		if (dead)
		{
			Die();
			canPlyMove = false;
		}

		if (!canPlyMove)
		{
			anim.SetBool("moving", false);
			if (!dead)
			{
				DisablePlayerSound();
			}
			if (!notMovingButAnimating)
			{
				plyRB.velocity = Vector2.zero;
			}
			return;
		}
		if (PauseGame.paused)
		{
			return;
		}

		// Carrying an object blocks gliding for this frame.
		if (pickedUpObject)
		{
			canGlide = false;
		}

		horizontalAxis = Input.GetAxis("Horizontal");

		if (SceneManager.GetActiveScene().name == "ACT I - Level I")
		{
			if (EndingBehaviour.wingsTornOff || EndTalkAct1.wingsTornOff)
			{
				canJump2 = false;
			}
			else
			{
				canJump2 = true;
			}
		}
		else
		{
			canJump2 = true;
		}

		if (canInvertGravity == false)
		{
			CheckToFollowY();

			if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
			{
				if (canJump && canJump2)
				{
					if (jumpOnce == false)
					{
						// The impulse is 6.5 times mass. jumpOnce plus a 0.7 s coroutine stop a
						// repeat impulse, but the sound, animation, canJump and spaceOnce updates
						// below run even when the impulse is skipped.
						JumpSomething(6.5f);
						jumpOnce = true;

						CoroutineManager.Core.startCoroutine(ResetJumpOnce());
					}

					turnOffRaycast = true;
					anim.SetBool("jumping", true);
					anim.SetBool("jumpingDown", false);
					audio.clip = jumpAudio;
					audio.volume = 0.2f;
					audio.Play();
					audio.loop = false;

					spaceOnce = true;
					canJump = false;
				}
			}

			if (!Grounded())
			{
				if (jumpTimerOnce == false)
				{
					canGlide = false;
					canJump = true;
					jumpTimer += Time.deltaTime;

					if (jumpTimer >= 0.08f)
					{
						jumpTimerOnce = true;
						canJump = false;
						jumpTimer = 0f;
					}

				}
				else
				{
					canJump = false;
					if (SceneManager.GetActiveScene().name == "ACT I - Level I")
					{
						if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") == 1)
						{
							canGlide = true;
						}
					}
					else
					{
						canGlide = true;
					}
				}
			}

			// Landing restores canJump unless a jump just started, and it reopens the grace window
			// for the next airtime.
			if (Grounded())
			{
				if (!turnOffRaycast)
				{
					canJump = true;
				}
				jumpTimerOnce = false;
			}

			if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.JoystickButton0))
			{
				spaceOnce = false;
			}


			// A glide starts only while airborne and falling or inside the turbine, with jump
			// held, gliding unlocked, spaceOnce cleared and nothing carried.
			if (!Grounded())
			{
				if (Falling() || WindTurbine.insideTurbine)
				{
					if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Joystick1Button0))
					{
						if (canGlide && spaceOnce == false && !pickedUpObject)
						{
							gliding = true;
						}
					}
				}
			}

			if (WindTurbine.insideTurbine && !gliding)
			{
				anim.SetBool("jumpingDown", true);
			}

			// A glide sets gravityScale to 0.1 unless a ledge bump is flagged, and shrinks the
			// collider to a thin strip below the pivot. A 0.7 downward ray hit ends it.
			if (gliding && stopGliding == false)
			{
				if (DoNotBumpIntoLedge.bumpingLedge == false)
				{
					plyRB.gravityScale = 0.1f;
				}
				anim.SetBool("gliding", true);
				anim.SetBool("jumpingDown", false);


				rayDownGliding = Physics2D.Raycast(transform.position, Vector2.down, 0.7f);
				if (rayDownGliding.collider != null)
				{
					stopGliding = true;
				}
				bxCol.offset = new Vector2(0f, -1.34f);
				bxCol.size = new Vector2(1.02f, 0.5f);

				// The glide loop starts only if nothing is playing, so a jump sound finishes
				// first.
				if (audio.isPlaying == false)
				{
					audio.clip = glidingAudio;
					audio.Play();
					audio.volume = 0.8f;
					audio.loop = true;
				}
			}

			// This runs every frame the player is grounded too, so gravityScale is forced back to
			// 1 and the collider restored whenever the player stands on ground in this path.
			if (stopGliding == true ||
				Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Joystick1Button0) ||
				Grounded())
			{
				anim.SetBool("gliding", false);
				gliding = false;
				plyRB.gravityScale = 1;
				bxCol.offset = bxColOffset;
				bxCol.size = bxColSize;

				if (audio.isPlaying && audio.clip == glidingAudio)
				{
					audio.Stop();
				}
			}

			CheckRotation();

			// The clip is picked from the surface recorded by the last CheckForGround. Any tag not
			// listed uses the grass clip.
			if (Input.GetAxis("Horizontal") != 0 && Grounded())
			{
				anim.SetBool("moving", true);

				if (walkingOnBones)
				{
					audio.clip = bonesWalkingAudio;
					audio.volume = 0.1f;
				}
				else if (walkingOnMetal)
				{
					audio.clip = metalWalkingAudio;
					audio.volume = 0.05f;
				}
				else if (walkingOnWood)
				{
					audio.clip = woodWalkingAudio;
					audio.volume = 0.1f;
				}
				else
				{
					audio.clip = grassWalkingAudio;
					audio.volume = 0.1f;
				}

				if (audio.isPlaying == false)
				{
					audio.Play();
					audio.volume = 0.1f;
					audio.loop = true;
				}
			}
			else
			{
				anim.SetBool("moving", false);

				// Only footstep clips are stopped, so jump or glide sounds play on.
				if (audio.clip == grassWalkingAudio ||
					audio.clip == metalWalkingAudio ||
					audio.clip == bonesWalkingAudio ||
					audio.clip == woodWalkingAudio)
				{
					if (audio.isPlaying)
					{
						audio.Stop();
						audio.clip = null;
					}
				}
			}

			// Landing arms LateUpdate's fall-timer check and stops the timer.
			if (Grounded())
			{
				checkLateUpdateVelocity = true;
				startFallTimer = false;
				anim.SetBool("jumpingDown", false);
			}

			if (startFallTimer)
			{
				fallTimer += Time.deltaTime;
			}
		}
		else
		{
			//NORMAL GRAVITY
			if (!invertedGravity)
			{
				if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
				{
					// On this path the jump also needs canMoveLeft, and it does not touch
					// spaceOnce.
					if (canJump && canMoveLeft)
					{
						if (jumpOnce == false)
						{
							JumpSomething(6.5f);
							jumpOnce = true;

							CoroutineManager.Core.startCoroutine(ResetJumpOnce());
						}

						turnOffRaycast = true;
						anim.SetBool("jumping", true);
						anim.SetBool("jumpingDown", false);
						audio.clip = jumpAudio;
						audio.volume = 0.2f;
						audio.Play();
						audio.loop = false;

						canJump = false;
					}
				}

				if (!GroundedInverted())
				{
					if (jumpTimerOnce == false)
					{
						canGlide = false;
						canJump = true;
						jumpTimer += Time.deltaTime;

						if (jumpTimer >= 0.08f)
						{
							jumpTimerOnce = true;
							canJump = false;
							jumpTimer = 0f;
						}

					}
					else
					{
						canJump = false;
						canGlide = true;
					}
				}

				if (GroundedInverted())
				{
					if (!turnOffRaycast)
					{
						canJump = true;
					}
					jumpTimerOnce = false;
				}

				CheckRotationInverted();

				if (Input.GetAxis("Horizontal") != 0 && GroundedInverted())
				{
					anim.SetBool("moving", true);
					if (walkingOnBones)
					{
						audio.clip = bonesWalkingAudio;
						audio.volume = 0.1f;
					}
					else if (walkingOnMetal)
					{
						audio.clip = metalWalkingAudio;
						audio.volume = 0.05f;
					}
					else if (walkingOnWood)
					{
						audio.clip = woodWalkingAudio;
						audio.volume = 0.1f;
					}
					else
					{
						audio.clip = grassWalkingAudio;
						audio.volume = 0.1f;
					}
					if (audio.isPlaying == false)
					{
						audio.Play();
						audio.loop = true;
					}
				}
				else
				{
					anim.SetBool("moving", false);
					if (audio.clip == grassWalkingAudio ||
						audio.clip == metalWalkingAudio ||
						audio.clip == bonesWalkingAudio ||
						audio.clip == woodWalkingAudio)
					{
						if (audio.isPlaying)
						{
							audio.Stop();
							audio.clip = null;
						}
					}
				}


				// Called for its animator and jumpOnce side effects; the return value is unused.
				FallingInverted();

				if (GroundedInverted())
				{
					checkLateUpdateVelocity = true;
					anim.SetBool("jumpingDown", false);
				}
			}
			else
			{
				//INVERTED GRAVITY
				if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
				{
					// In inverted gravity a jump needs only contact, not canJump. The negative
					// impulse pushes down in world space, away from the ceiling.
					if (GroundedInverted())
					{
						if (jumpOnce == false)
						{
							JumpSomething(-6.5f);
							jumpOnce = true;

							CoroutineManager.Core.startCoroutine(ResetJumpOnce());
						}

						turnOffRaycast = true;
						anim.SetBool("jumping", true);
						anim.SetBool("jumpingDown", false);
						audio.clip = jumpAudio;
						audio.volume = 0.2f;
						audio.Play();
						audio.loop = false;
					}
				}

				if (!GroundedInverted())
				{
					if (jumpTimerOnce == false)
					{
						canGlide = false;
						canJump = true;
						jumpTimer += Time.deltaTime;

						if (jumpTimer >= 0.08f)
						{
							jumpTimerOnce = true;
							canJump = false;
							jumpTimer = 0f;
						}

					}
					else
					{
						canJump = false;
						canGlide = true;
					}
				}

				if (GroundedInverted())
				{
					if (!turnOffRaycast)
					{
						canJump = true;
					}
					jumpTimerOnce = false;
				}

				CheckRotationInverted();

				if (Input.GetAxis("Horizontal") != 0 && GroundedInverted())
				{
					anim.SetBool("moving", true);
					if (walkingOnBones)
					{
						audio.clip = bonesWalkingAudio;
						audio.volume = 0.1f;
					}
					else if (walkingOnMetal)
					{
						audio.clip = metalWalkingAudio;
						audio.volume = 0.05f;
					}
					else if (walkingOnWood)
					{
						audio.clip = woodWalkingAudio;
						audio.volume = 0.1f;
					}
					else
					{
						audio.clip = grassWalkingAudio;
						audio.volume = 0.1f;
					}
					if (audio.isPlaying == false)
					{
						audio.Play();
						audio.loop = true;
					}
				}
				else
				{
					anim.SetBool("moving", false);
					if (audio.clip == grassWalkingAudio ||
						audio.clip == metalWalkingAudio ||
						audio.clip == bonesWalkingAudio ||
						audio.clip == woodWalkingAudio)
					{
						if (audio.isPlaying)
						{
							audio.Stop();
							audio.clip = null;
						}
					}
				}


				FallingInverted();

				// The jumping animation is cleared only when no jump is in progress.
				if (GroundedInverted())
				{
					if (!turnOffRaycast)
					{
						anim.SetBool("jumping", false);
					}
					anim.SetBool("jumpingDown", false);
				}
			}

		}


	}
	void LateUpdate()
	{
		// After a landing, fallTimer is zeroed if the fall lasted under 1 s; at 1 s or more it is
		// left as it is. The flag is cleared either way.
		if (!canInvertGravity)
		{
			if (checkLateUpdateVelocity)
			{
				if (fallTimer >= 1f)
				{

				}
				else
				{
					fallTimer = 0f;
				}
				checkLateUpdateVelocity = false;
			}
		}
	}

	public void Die()
	{
		// The one-time part disables the collider, makes the body kinematic and saves PlayerDied =
		// 1. Drowning is checked first, so a drowning death never spawns gibs.
		if (dieOnce)
		{
			canPlyMove = false;
			GetComponent<BoxCollider2D>().enabled = false;
			PlayerPrefs.SetInt("PlayerDied", 1);
			GetComponent<Rigidbody2D>().isKinematic = true;
			if (drownDeath)
			{
				canPlyMove = false;
				audio.clip = waterDeathAudio;
				audio.Play();
				audio.volume = 0.1f;
				audio.loop = false;
				// Drowning emits 500 water particles, against 30 particles for other deaths.
				waterDeathParticles.Emit(500);
			}
			else
			{
				audio.clip = deathAudio;
				audio.Play();
				audio.volume = 0.1f;
				audio.loop = false;
				deathParticles.Emit(30);
				if (chaoticDeath)
				{
					Instantiate(gib1, transform.position, Quaternion.identity);
					Instantiate(gib2, transform.position, Quaternion.identity);
					Instantiate(gib3, transform.position, Quaternion.identity);
					Instantiate(gib4, transform.position, Quaternion.identity);
					Instantiate(gib5, transform.position, Quaternion.identity);
					Instantiate(gib6, transform.position, Quaternion.identity);
					Instantiate(gib7, transform.position, Quaternion.identity);
				}
			}

			dieOnce = false;
			// Once per death: the coroutine waits 1.5 s and then reloads the current level.
			CoroutineManager.Core.startCoroutine(Reload());
		}
		// Runs on every call. The sprite lerps toward transparent white at deltaTime * 22, about
		// 0.37 of the remaining gap per frame at 60 fps, while the flare moves toward 0.7
		// brightness and black.
		GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 22);

		deathFlare.brightness = Mathf.Lerp(deathFlare.brightness, 0.7f, Time.deltaTime * 2);
		deathFlare.color = Color.Lerp(deathFlare.color, new Color32(0, 0, 0, 0), Time.deltaTime * 2);
	}

	IEnumerator Reload()
	{
		yield return new WaitForSeconds(1.5f);

		//Reload the level:
		AutoFade.LoadLevel(Application.loadedLevel, 1, 1, Color.black);
	}

	IEnumerator DestroyPlayer()
	{
		// Waits 2 s, then destroys the player object.
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}

	void CheckRotation()
	{
		// Y rotation of 180 mirrors the player to face left, and LedgeChecker's sideFacing is kept
		// in step. With zero input the current facing is kept; left input is ignored while
		// canMoveLeft is false.
		if (Input.GetAxis("Horizontal") < 0)
		{
			if (!canMoveLeft)
			{
			}
			else
			{
				ledgeChecker.sideFacing = -1;
				sideFacing = -1;
				transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}
		}
		else if (Input.GetAxis("Horizontal") > 0)
		{
			ledgeChecker.sideFacing = 1;
			sideFacing = 1;
			transform.rotation = Quaternion.identity;
		}
	}

	bool Falling()
	{
		// Any downward velocity counts as falling. If not gliding, it starts the fall timer; if
		// gliding, it zeroes the timer. Either way it clears jumpOnce so a new impulse is allowed.
		if (plyRB.velocity.y < 0)
		{
			if (gliding == false)
			{
				anim.SetBool("jumpingDown", true);
				startFallTimer = true;
			}
			else
			{
				startFallTimer = false;
				fallTimer = 0f;
				anim.SetBool("jumpingDown", false);
			}
			jumpOnce = false;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool Grounded()
	{
		// Uses a 0.7 ray from the pivot. Hits on objects in the Box layer do not count, although
		// BoxCheck uses tags instead. A hit records the surface, sets animator flags and clears
		// stopGliding; any miss clears turnOffRaycast.
		RaycastHit2D rayDown = Physics2D.Raycast(transform.position, Vector2.down, 0.7f);
		if (rayDown.collider != null)
		{
			if (rayDown.collider.gameObject.layer != LayerMask.NameToLayer("Box"))
			{
				//Check what the ray it found for, so it knows, what the player is walking on
				CheckForGround(rayDown);

				if (turnOffRaycast)
				{
					anim.SetBool("jumping", true);
				}
				else
				{
					anim.SetBool("gliding", false);
					anim.SetBool("jumping", false);
					anim.SetBool("jumpingDown", false);
				}
				stopGliding = false;
				return true;
			}
		}
		turnOffRaycast = false;
		return false;
	}

	public void JumpSomething(float howMuch)
	{
		AddVelocityUpward(howMuch);
	}

	public void AddVelocityUpward(float howMuch)
	{
		anim.SetBool("jumping", true);
		// The y impulse is howMuch * mass, so the vertical velocity change equals howMuch whatever
		// the mass. The x impulse of vx / 20 adds vx / (20 * mass); for example, vx 4 with mass 1
		// adds 0.2.
		Vector2 vel = new Vector2(plyRB.velocity.x / 20, howMuch * plyRB.mass);
		plyRB.AddForce(vel, ForceMode2D.Impulse);
	}

	IEnumerator TurnOffRaycast()
	{
		// Waits 0.5 s, then clears turnOffRaycast.
		yield return new WaitForSeconds(0.5f);
		turnOffRaycast = false;
	}

	void ClimbAnimationEnded()
	{
		// Forwards to the child LedgeChecker found in Start.
		ledgeChecker.ClimbAnimationEnded();
	}

	void StartedFallingOffLedge()
	{

	}

	IEnumerator ResetBoxCollider(Vector2 previousOffset)
	{
		// After 0.2 s only the collider offset is restored; the size is left unchanged.
		yield return new WaitForSeconds(0.2f);
		bxCol.offset = previousOffset;
	}

	#region INVERTED GRAVITY
	void CheckRotationInverted()
	{
		// While this external flag is set, facing and rotation are left untouched.
		if (ChangeGravityUpDown.dontRotatePly)
		{
			return;
		}

		// With positive or zero gravity, facing uses Y rotation. With negative gravity the Z 180
		// flip turns the player upside down, and that flip already mirrors horizontally, so facing
		// left uses (0,0,180) and facing right uses (0,180,180). With zero input the rotation is
		// reapplied from sideFacing, so a gravity flip reorients the player without input.
		if (plyRB.gravityScale >= 0)
		{
			if (Input.GetAxis("Horizontal") < 0)
			{
				ledgeChecker.sideFacing = -1;
				sideFacing = -1;
				transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}
			else if (Input.GetAxis("Horizontal") > 0)
			{
				ledgeChecker.sideFacing = 1;
				sideFacing = 1;
				transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			}
			else if (Input.GetAxis("Horizontal") == 0)
			{
				if (sideFacing == -1)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
				}
				else
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
			}
		}
		else
		{
			if (Input.GetAxis("Horizontal") < 0)
			{
				ledgeChecker.sideFacing = -1;
				sideFacing = -1;
				transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
			}
			else if (Input.GetAxis("Horizontal") > 0)
			{
				ledgeChecker.sideFacing = 1;
				sideFacing = 1;
				transform.rotation = Quaternion.Euler(new Vector3(0, 180, 180));
			}
			else if (Input.GetAxis("Horizontal") == 0)
			{
				if (sideFacing == -1)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
				}
				else
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 180, 180));
				}
			}
		}
	}

	bool FallingInverted()
	{
		// "Falling" means moving along gravity: negative y for scale >= 0 and positive y for
		// negative scale.
		if (plyRB.gravityScale >= 0)
		{
			if (plyRB.velocity.y < 0)
			{
				anim.SetBool("jumping", false);
				anim.SetBool("jumpingDown", true);
				jumpOnce = false;
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (plyRB.velocity.y > 0)
			{
				anim.SetBool("jumping", false);
				anim.SetBool("jumpingDown", true);
				jumpOnce = false;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	public bool GroundedInverted()
	{
		if (!invertedGravity)
		{
			// The ray starts 0.5 below the pivot and reaches 0.2, so it detects ground 0.5 to 0.7
			// below. The inverted case mirrors this above the pivot. Unlike Grounded(), it does
			// not clear stopGliding.
			rayDown = Physics2D.Raycast(transform.position - new Vector3(0, 0.5f, 0), Vector2.down, 0.2f);
			rayUp = Physics2D.Raycast(transform.position - new Vector3(0, 0.5f, 0), Vector2.down, 0f);
			if (rayDown.collider != null)
			{
				CheckForGround(rayDown);
				if (turnOffRaycast)
				{
					anim.SetBool("jumping", true);
				}
				else
				{
					anim.SetBool("gliding", false);
					anim.SetBool("jumping", false);
					anim.SetBool("jumpingDown", false);
				}
				return true;
			}
			else
			{
				turnOffRaycast = false;
				return false;
			}
		}
		else
		{
			//INVERTED
			rayUp = Physics2D.Raycast(transform.position + new Vector3(0, 0.5f, 0), -Vector2.down, 0.2f);
			rayDown = Physics2D.Raycast(transform.position + new Vector3(0, 0.5f, 0), -Vector2.down, 0f);
			if (rayUp.collider != null)
			{
				CheckForGround(rayUp);
				if (turnOffRaycast)
				{
					anim.SetBool("jumping", true);
				}
				else
				{
					anim.SetBool("gliding", false);
					anim.SetBool("jumping", false);
					anim.SetBool("jumpingDown", false);
				}
				return true;
			}
			else
			{
				turnOffRaycast = false;
				return false;
			}
		}

	}
	#endregion


	void OnCollisionStay2D(Collision2D col)
	{
		// While layer 0 is in the falling state and a contact persists, each callback adds a small
		// impulse in the facing direction; for example, deltaTime 0.02 gives 0.04.
		if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == fallingStateAnim)
		{
			if (sideFacing == 1)
			{
				plyRB.AddForce(Vector2.right * Time.deltaTime * 2, ForceMode2D.Impulse);
			}
			else
			{
				plyRB.AddForce(Vector2.left * Time.deltaTime * 2, ForceMode2D.Impulse);
			}
		}
	}

	void CheckToFollowY()
	{
		// No ground within 3 units turns Y following on. When ground is found while it is on, each
		// such frame starts another 2 s coroutine that turns it off.
		RaycastHit2D rayDown = Physics2D.Raycast(transform.position, Vector2.down, 3);

		if (rayDown.collider == null)
		{
			cameraFollowY = true;
		}
		else
		{
			if (cameraFollowY)
			{
				CoroutineManager.Core.startCoroutine(ResetCamFollowY());
			}
			else
			{
				cameraFollowY = false;
			}
		}
	}

	IEnumerator ResetCamFollowY()
	{
		yield return new WaitForSeconds(2f);
		cameraFollowY = false;
	}

	public void ResetPlayerAnimations()
	{
		// resetAll stays true for 0.5 s before ResetAnimator clears it, while the other flags are
		// cleared at once.
		anim.SetBool("resetAll", true);
		anim.SetBool("moving", false);
		anim.SetBool("jumping", false);
		anim.SetBool("gliding", false);
		anim.SetBool("jumpingDown", false);
		CoroutineManager.Core.startCoroutine(ResetAnimator());
	}

	IEnumerator ResetAnimator()
	{
		yield return new WaitForSeconds(0.5f);
		anim.SetBool("resetAll", false);
	}

	/// <summary>
	/// Use when player is needed to not glide. Use it to set player back to original collider, if it is still setted to gliding collider.
	/// </summary>
	public void ResetPlayerColliderFromGliding()
	{
		bxCol.offset = bxColOffset;
		bxCol.size = bxColSize;
	}

	public static void DisablePlayerSound()
	{
		// Acts on the AudioSource stored by the last Start; disabling the component silences
		// everything on it.
		audioStatic.enabled = false;
	}

	public static void EnablePlayerSound()
	{
		audioStatic.enabled = true;
	}

	//Check what player is walking on
	void CheckForGround(RaycastHit2D ray)
	{
		// BossPlatform counts as metal. Any other tag clears all three flags, which selects grass.
		if (ray.collider.gameObject.tag == "Bones")
		{
			walkingOnBones = true;
			walkingOnMetal = false;
			walkingOnWood = false;
		}
		else if (ray.collider.gameObject.tag == "Metal" || ray.collider.gameObject.tag == "BossPlatform")
		{
			walkingOnBones = false;
			walkingOnMetal = true;
			walkingOnWood = false;
		}
		else if (ray.collider.gameObject.tag == "Wood")
		{
			walkingOnBones = false;
			walkingOnMetal = false;
			walkingOnWood = true;
		}
		else
		{
			walkingOnBones = false;
			walkingOnMetal = false;
			walkingOnWood = false;
		}
	}

	public void SetLedgeCheckerCanClimb()
	{
		// The ACT I - Interphase scene uses its own ledge checker type.
		if (SceneManager.GetActiveScene().name == "ACT I - Interphase")
		{
			LedgeCheckerInterphaseI.SetCanClimb();
		}
		else
		{
			LedgeChecker.SetCanClimb();
		}
	}

	#region Movement control
	public void MovePlyByX(float amount)
	{
		// Moves the transform directly, bypassing the rigidbody velocity set in FixedUpdate.
		transform.position += new Vector3(amount, 0, 0);
	}

	public void Move()
	{
		// Re-enables FixedUpdate's horizontal steering, which DontMove suspends without stopping
		// the current velocity.
		crawlCanMove = true;
	}

	public void DontMove()
	{
		crawlCanMove = false;
	}

	IEnumerator ResetJumpOnce()
	{
		// After 0.7 s this clears jumpOnce and, if Grounded() hits (with its side effects),
		// restores canJump.
		yield return new WaitForSeconds(0.7f);
		jumpOnce = false;
		if (Grounded())
		{
			canJump = true;
		}
	}
	#endregion
}
