/*
 * Lets the player carry and drop objects such as boxes, rocks, fluffballs and handheld portals,
 * and breaks them into gibs with an optional respawn. OnTriggerEnter2D caches the player's
 * components and sets insideTrigger, and Update needs both before a key press can pick the object
 * up. While the object is carried, Update zeroes its gravity, disables its collider and places it
 * beside the player every frame. It eases in for 0.15 s, then snaps into place, and LetPlyMove
 * frees player movement afterwards. Carry state is shared through PlayerBehaviour's static
 * pickedObject and pickedUpObject. Pickup is refused while pickedUpObject is set, so one object is
 * held at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

#pragma warning disable 0219
[AddComponentMenu("Scripts/Global/Environment/PickableObject")]
public class PickableObject : MonoBehaviour {

	public bool changableGravity;
	public bool insideTrigger = false;
	public bool pickedUp = false;
	private bool turnToSide;
	private Transform pTransform;

	public Transform plyTransform;
	private PlayerBehaviour plyBhv;
	private GameObject box;
	private Rigidbody2D rb;
	private Vector3 someVal;
	public float previousGravity;
	private Rigidbody2D plyRB;
	private GameObject ply;
	private Animator plyAnim;
	/// <summary>
	/// True during the first 0.15 s after pickup, while Update eases the object toward the player
	/// instead of snapping it there.
	/// </summary>
	private bool animationLerp = false;
	private bool clipping;

	private GameObject gib1;
	private GameObject gib2;
	private GameObject gib3;
	private GameObject gib4;
	private GameObject respawnBox;
	private RaycastHit2D rayDrop = new RaycastHit2D();
	private int randomDice;
	private int randomDice2;
	private Vector3 startPos;

	/// <summary>
	/// True for one second after Start, while Update fades the sprite in from fully transparent.
	/// </summary>
	private bool lerpColor = false;
	private SpriteRenderer spr;

	private bool isFluffball;
	private bool isPickableRock;
	private bool isPortalHandheld;
	private FluffballBehaviour fluffScript;
	private PortalHandheld portalScript;

	private Collider2D col;
	private Vector2 startColOffset;
	public bool waterDeath;

	public bool dontRespawn;
	/// <summary>
	/// Direction used to choose carry offsets. 1 uses downward y offsets and -1 mirrors them
	/// upward. Update positions the object only when the value is exactly 1 or -1.
	/// </summary>
	public float changeBoxGravity;
	public bool instantChange = false;

	private AudioSource boxDeath;

	/// <summary>
	/// Keeps Die from spawning a second replacement if it is called again before Destroy takes
	/// effect at the end of the frame.
	/// </summary>
	private bool respawnOnce;
	private float startGravity;

	/// <summary>
	/// Static, so one flag is shared by every pickable object. While it is set, Update stops
	/// copying the player's gravity into changeBoxGravity unless instantChange is on.
	/// </summary>
	public static bool currentlyChangingGravity;
	/// <summary>
	/// Layer at Start, restored on drop after pickup has moved the object to the Box layer.
	/// </summary>
	private LayerMask firstLayer;

	void Start () {
		pickedUp = false;
		// Respawn position and gravity that Die gives to the replacement object.
		startPos = transform.position;
		pTransform = transform;
		box = transform.gameObject;
		rb = box.GetComponent<Rigidbody2D>();
		previousGravity = rb.gravityScale;
		ply = GameObject.Find("Player");
		gib1 = (GameObject)Resources.Load("BoxGib1");
		gib2 = (GameObject)Resources.Load("BoxGib2");
		gib3 = (GameObject)Resources.Load("BoxGib3");
		gib4 = (GameObject)Resources.Load("BoxGib4");

		startGravity = rb.gravityScale;

		// Only the Box and PortalHandheld tags load a respawn prefab; other tags leave respawnBox
		// unset.
		if (gameObject.tag == "Box")
		{
			if (!changableGravity)
			{
				respawnBox = (GameObject)Resources.Load("Box");
			} else
			{
				respawnBox = (GameObject)Resources.Load("BoxChangeableGravity");
			}
		} else if (gameObject.tag == "PortalHandheld")
		{
			respawnBox = (GameObject)Resources.Load("PortalHandheld");
		}




		spr = GetComponent<SpriteRenderer>();
		// Starts fully transparent. Update lerps alpha toward 255 until StopLerpingColor clears
		// lerpColor one second later.
		spr.color = new Color32(255, 255, 255, 0);
		lerpColor = true;
		CoroutineManager.Core.startCoroutine(StopLerpingColor());

		if (gameObject.tag == "Fluffball")
		{
			isFluffball = true;
			fluffScript = GetComponent<FluffballBehaviour>();
		}
		if (gameObject.tag == "PickableRock")
		{
			isPickableRock = true;
		}
		if (gameObject.tag == "PortalHandheld")
		{
			isPortalHandheld = true;
			portalScript = GetComponent<PortalHandheld>();
		}
			

		col = box.GetComponent<Collider2D>();
		startColOffset = col.offset;

		// The sign of the starting gravity sets the initial carry direction, and a scale of 0
		// counts as -1.
		if (rb.gravityScale > 0)
		{
			changeBoxGravity = 1;
		} else
		{
			changeBoxGravity = -1;
		}

		boxDeath = GetComponent<AudioSource>();

		// Stored as the layer index so the drop branch in Update can restore it.
		firstLayer = this.gameObject.layer;
		
	}

	/// <summary>
	/// Ends the fade-in. With a factor of Time.deltaTime * 4 at 60 fps, each frame closes about
	/// 6.7% of the remaining gap. After one second alpha has reached roughly 98% and stays there.
	/// </summary>
	IEnumerator StopLerpingColor()
	{
		yield return new WaitForSeconds(1f);
		lerpColor = false;
	}

	/// <summary>
	/// Releases the player's hold if the object is carried and scatters gibs. It spawns one
	/// replacement at the start position unless dontRespawn is set, then destroys this object.
	/// </summary>
	public void Die()
	{

		if (pickedUp)
		{
			ply.GetComponent<Animator>().SetBool("pickedObject", false);
			ply.GetComponent<Animator>().CrossFade("From Pick", 0.1f);
			PlayerBehaviour.pickedUpObject = false;
			PlayerBehaviour.pickedObject = null;
			pickedUp = false;
		}


		// Integer Random.Range excludes its upper bound, so randomDice is 4 or 5 and the inclusive
		// loop spawns 5 or 6 gibs. randomDice2 is 1 to 4, so every pass spawns exactly one of the
		// four gib prefabs at a whole-degree rotation.
		randomDice = UnityEngine.Random.Range(4, 6);
		for (int i = 0; i <= randomDice; i++)
		{
			randomDice2 = UnityEngine.Random.Range(1, 5);
			if (randomDice2 == 1)
			{
				UnityEngine.Object.Instantiate(gib1, transform.position, Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 360))));
			} else if (randomDice2 == 2)
			{
				UnityEngine.Object.Instantiate(gib2, transform.position, Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 360))));
			} else if (randomDice2 == 3)
			{
				UnityEngine.Object.Instantiate(gib3, transform.position, Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 360))));
			} else if (randomDice2 == 4)
			{
				UnityEngine.Object.Instantiate(gib4, transform.position, Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 360))));
			}
		}

		if (!dontRespawn && !respawnOnce)
		{
		// The replacement gets the gravity recorded at Start, not the current one.
		GameObject Spawned = (GameObject)UnityEngine.Object.Instantiate(respawnBox, startPos, Quaternion.identity);
		Spawned.GetComponent<Rigidbody2D>().gravityScale = startGravity;

			respawnOnce = true;
		}

		Destroy(gameObject);

		
	}


	void Update () 
	{

		


		if (lerpColor)
		{
			spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 4);
		}
		// A dead fluffball returns here before any input or carry handling, so it is neither
		// picked up, dropped nor positioned.
		if (isFluffball)
		{
			if (fluffScript.dead) return;
		}

		// Set on pickup so that the same key press is not also read as a drop later in this frame.
		bool justPickedUp = false;

		// insideTrigger means OnTriggerEnter2D has already cached plyRB and the other player
		// references used below. The object the player is standing on cannot be picked up.
		if (insideTrigger && PlayerBehaviour.boxBelow != this.gameObject)
		{
			if(Input.GetKeyDown(KeyCode.JoystickButton2) || Input.GetKeyDown(KeyCode.E))
			{
			if(pickedUp == false && 
				   PlayerBehaviour.pickedUpObject == false && !LedgeChecker.grabbedLedge )
				{
					// Pickup is allowed when the player shares this object's gravity and is
					// grounded, when the player is grounded in inverted gravity, or whenever the
					// two gravity scales differ.
					if ((plyRB.gravityScale == rb.gravityScale && ply.GetComponent<PlayerBehaviour>().Grounded()) ||
				               (ply.GetComponent<PlayerBehaviour>().GroundedInverted() || plyRB.gravityScale != rb.gravityScale))
					{
				// This gravity is restored on drop, because the scale is forced to 0 while the
				// object is carried.
				previousGravity = rb.gravityScale;
				ply.GetComponent<Animator>().SetBool("pickedObject", true);
				transform.parent = null;
				
				PlayerBehaviour.pickedObject = gameObject;
				PlayerBehaviour.pickedUpObject = true;

				animationLerp = true;
				
				CoroutineManager.Core.startCoroutine(PickUp());

				pickedUp = true;
				justPickedUp = true;
				box.gameObject.layer = LayerMask.NameToLayer("Box");

						spr.sortingLayerName = "Default";
						spr.sortingLayerID = 0;

						if (isFluffball)
				{
					fluffScript.pickedUp = true;
				}

						if (isPortalHandheld)
						{
							portalScript.pickedUp = true;
						}

						// The collider stays disabled until drop. Its offset is still adjusted
						// below for facing and reset on drop.
						col.enabled = false;
						PlayerBehaviour.canGlide = false;

					}

				}
				
			}
		}

				// A drop happens on a later press of the same key or as soon as the player dies.
				// It undoes every pickup change: collider, gravity, layer, sorting layer, collider
				// offset and the shared player flags.
				if (!justPickedUp && pickedUp && ((Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton2)) || (pickedUp && PlayerBehaviour.dead)))
				{
				transform.parent = null;
				
			col.enabled = true;
			rb.gravityScale = previousGravity;
			ply.GetComponent<Animator>().SetBool("pickedObject", false);
			ply.GetComponent<Animator>().CrossFade("From Pick", 0.1f);

			PlayerBehaviour.pickedUpObject = false;
			PlayerBehaviour.pickedObject = null;


			pickedUp = false;
			box.gameObject.layer = firstLayer;

			spr.sortingLayerName = "Player";
			spr.sortingLayerID = 0;

			
			rb.gravityScale = previousGravity;
			if (isFluffball)
			{
				fluffScript.pickedUp = false;
			}

					if (isPortalHandheld)
					{
						portalScript.pickedUp = false;
					}

			PlayerBehaviour.canGlide = true;
			col.offset = startColOffset;

				}

		// During a gravity change the direction is updated only with instantChange, and only when
		// the player's scale is exactly 1 or -1. Otherwise the player's scale is copied every
		// frame.
		if (currentlyChangingGravity)
		{
			if (instantChange && plyRB != null)
			{
				if (plyRB.gravityScale == 1)
				{
					changeBoxGravity = 1;
				} else if (plyRB.gravityScale == -1)
				{
					changeBoxGravity = -1;
				}
			}
		} else 
		{
			if (plyRB != null)
		changeBoxGravity = plyRB.gravityScale;
		}

		// Offsets are relative to the player's transform: the x sign comes from sideFacing and the
		// y sign from changeBoxGravity. For example, a box carried by a player at (5, 2) facing
		// right under normal gravity sits at (5.22, 1.78).
		if (pickedUp)
		{
			

			// Zeroed every frame so physics gravity does not pull the held object away from the
			// computed position.
			rb.gravityScale = 0;
			if (changeBoxGravity == 1)
			{
				if (plyBhv.sideFacing == 1)
				{
					col.offset = new Vector2(0.3f, 0);
					// For the first 0.15 s each frame covers 8 × deltaTime of the remaining
					// distance, about 13% at 60 fps; after that the position is set outright.
					// Fluffballs have no branch here, so this script does not position them.
					if (animationLerp)
					{
						if (!isFluffball && !isPickableRock && !isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(0.22f, -0.22f, 0), Time.deltaTime * 8f);
						} else if (isPickableRock)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(0.18f, -0.24f, 0), Time.deltaTime * 8f);
						} else if (isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(0.18f, -0.24f, 0), Time.deltaTime * 8f);
						}
					} else
					{
						// In a jump the rock uses a slightly lower offset and tilts the other way,
						// -9 degrees.
						if (plyAnim.GetBool("jumping"))
						{
							if (!isFluffball && !isPickableRock && !isPortalHandheld)
							{
								pTransform.position = plyTransform.position + new Vector3(0.22f, -0.22f, 0);
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
							} else if (isPickableRock)
							{
								pTransform.position = plyTransform.position + new Vector3(0.2f, -0.26f, 0);
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, -9));
							} else if (isPortalHandheld)
							{
								pTransform.position = plyTransform.position + new Vector3(0.2f, -0.26f, 0);
								pTransform.rotation = Quaternion.identity;
							}
						} else
						{
							if (!isFluffball && !isPickableRock && !isPortalHandheld)
							{
								pTransform.position = plyTransform.position + new Vector3(0.22f, -0.22f, 0);
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
							} else if (isPickableRock)
							{
								pTransform.position = plyTransform.position + new Vector3(0.18f, -0.24f, 0);
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
							} else if (isPortalHandheld)
							{
								pTransform.position = plyTransform.position + new Vector3(0.18f, -0.24f, 0);
								pTransform.rotation = Quaternion.identity;
							}
						}
					}
				} else
				{
					// Facing left mirrors the x offsets. The eased case has no rock branch, so a
					// rock is not moved until animationLerp ends.
					box.GetComponent<Collider2D>().offset = new Vector2(-0.3f, 0);
					if (animationLerp)
					{
						if (!isFluffball && !isPickableRock && !isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(-0.22f, -0.22f, 0), Time.deltaTime * 8f);
						} else if (isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(-0.18f, -0.24f, 0), Time.deltaTime * 8f);
						}
					} else
						{
							if (!isFluffball && !isPickableRock && !isPortalHandheld)
							{
								pTransform.position = plyTransform.position + new Vector3(-0.22f, -0.22f, 0);
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
							} else if (isPickableRock)
							{
								pTransform.position = plyTransform.position + new Vector3(-0.18f, -0.24f, 0);
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
							} else if (isPortalHandheld)
							{
								pTransform.position = plyTransform.position + new Vector3(-0.18f, -0.24f, 0);
								// Instead of being tilted, the handheld portal is turned 180
								// degrees about Y, which mirrors it to face left.
								pTransform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
							}
						}
				}
			} else if (changeBoxGravity == -1)
			{
				// Inverted gravity mirrors the y offsets upward, and this branch leaves the
				// collider offset unchanged.
				if (plyBhv.sideFacing == 1)
				{
					if (animationLerp)
					{
							if (!isFluffball && !isPickableRock && !isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(0.22f, 0.22f, 0), Time.deltaTime * 8f);
						} else if (isPickableRock)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(0.18f, 0.24f, 0), Time.deltaTime * 8f);
						} else if (isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(0.18f, 0.24f, 0), Time.deltaTime * 8f);
						}
					} else
						{
							if (plyAnim.GetBool("jumping"))
							{
								if (!isFluffball && !isPickableRock && !isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(0.22f, 0.22f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPickableRock)
								{
									pTransform.position = plyTransform.position + new Vector3(0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.identity;
								}
							} else
							{
								if (!isFluffball && !isPickableRock && !isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(0.22f, 0.22f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPickableRock)
								{
									pTransform.position = plyTransform.position + new Vector3(0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.identity;
								}
							}
						}
				} else
				{
					if (animationLerp)
					{
							if (!isFluffball && !isPickableRock && !isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(-0.22f, 0.22f, 0), Time.deltaTime * 8f);
						} else if (isPortalHandheld)
						{
							pTransform.position = Vector3.Lerp(pTransform.position, plyTransform.position + new Vector3(-0.18f, 0.24f, 0), Time.deltaTime * 8f);
						}
					} else
						{
							if (plyAnim.GetBool("jumping"))
							{
								if (!isFluffball && !isPickableRock && !isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(-0.22f, 0.22f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPickableRock)
								{
									pTransform.position = plyTransform.position + new Vector3(-0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(-0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
								}
							} else
							{
								if (!isFluffball && !isPickableRock && !isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(-0.22f, 0.22f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPickableRock)
								{
									pTransform.position = plyTransform.position + new Vector3(-0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
								} else if (isPortalHandheld)
								{
									pTransform.position = plyTransform.position + new Vector3(-0.18f, 0.24f, 0);
									pTransform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
								}
							}
						}
				}
			}



		}

	}

	/// <summary>
	/// Ends the eased approach 0.15 s after pickup. LetPlyMove then sets canPlyMove another 0.15 s
	/// later, 0.3 s after the key press.
	/// </summary>
	IEnumerator PickUp()
	{
		yield return new WaitForSeconds(0.15f);
		animationLerp = false;
		CoroutineManager.Core.startCoroutine(LetPlyMove());
		
	}

	IEnumerator LetPlyMove()
	{
		yield return new WaitForSeconds(0.15f);
		PlayerBehaviour.canPlyMove = true;
	}

	/// <summary>
	/// Caches the player's components for Update. An enter while the player grabs a ledge is
	/// ignored and leaves insideTrigger unchanged.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {

		if (col.tag == "Player" && !LedgeChecker.grabbedLedge)
		{
			ply = col.gameObject;
			plyAnim = ply.GetComponent<Animator>();
			plyRB = ply.GetComponent<Rigidbody2D>();
			plyTransform = ply.transform;
			plyBhv = ply.GetComponent<PlayerBehaviour>();
			insideTrigger = true;

			// A fluffball's canPlayDeath is true only between the player's trigger enter and exit.
			if (gameObject.tag == "Fluffball")
			{
				GetComponent<FluffballBehaviour>().canPlayDeath = true;
			}
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		
		if (col.tag == "Player")
		{
			insideTrigger = false;

			if (gameObject.tag == "Fluffball")
			{
				GetComponent<FluffballBehaviour>().canPlayDeath = false;
			}


		}
	}
}
