/*
 * Hazard component that reacts when the player or other tagged objects touch it, through trigger
 * or solid collision. For the player it chooses a chaotic death, a delayed drowning or a plain
 * death from its flags. The drowning path first reduces the player's gravity after 0.1 s and kills
 * the player 1.5 s later. Update can switch the hazard off each frame, either while it is not
 * moving down or while the parent rigidbody of boss arms is kinematic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Global/Other/DeathTouch")]public class DeathTouch : MonoBehaviour
{
	public bool chaotic;
	public bool water;

	public bool disabled;

	public bool blankDeath;

	public bool changeToTriggerOnEnter;
	public bool killOnlyWhenFalling;
	public bool destroyFallingRocks;
	public bool dontKillPlayer;

	public bool bossArms;
	/// <summary>
	/// Stored in LateUpdate, so Update compares the current position against where the object was
	/// at the end of the last frame.
	/// </summary>
	Vector3 previousPosition;

	public bool dontKillportal;
	GameObject player;

	void OnTriggerEnter2D(Collider2D col) 
	{
		if (!this.disabled) 
		{
			if (col.gameObject.tag == "Player" && !this.dontKillPlayer) 
			{
				this.player = col.gameObject;
				if(chaotic) 
				{
					PlayerBehaviour.dead = true;
					PlayerBehaviour.chaoticDeath = true;
				}
				else if(water) 
				{
					CoroutineManager.Core.startCoroutine(this.SetWaterGravity());
					PlayerBehaviour.canPlyMove = false;
					// Player movement is blocked at once, but death is only flagged later by
					// WaterKillPlayer.
					col.gameObject.GetComponent<Animator>().CrossFade("To Drowning", 0.15f);
					PlayerBehaviour.drownDeath = true;
				} else if (blankDeath) {
					PlayerBehaviour.dead = true;
					col.gameObject.GetComponent<PlayerBehaviour>().Die();
				}
			}

			if(col.gameObject.tag == "BalloonHead") 
			{
				col.gameObject.GetComponentInParent<AirBalloonControls> ().Die();
			}

			if(col.gameObject.tag == "Balloon") 
			{
				col.gameObject.GetComponent<AirBalloonControls> ().Die();
			}

			if (col.gameObject.tag == "FallingRock" && destroyFallingRocks) 
			{
				Destroy(col.gameObject);
				// Replaces the destroyed rock with a fresh "Falling Rock" prefab loaded from
				// Resources at a fixed world point.
				Instantiate(Resources.Load("Falling Rock"), new Vector3(73.859f, 14.174f, 0.0f), Quaternion.identity);
			}

			// && binds tighter than ||, so dontKillportal exempts only handheld portals; a box
			// that is not picked up is always killed.
			if (col.gameObject.tag == "Box" || col.gameObject.tag == "PortalHandheld" && !this.dontKillportal) 
			{
				if (!col.gameObject.GetComponent<PickableObject>().pickedUp) 
				{
					col.gameObject.GetComponent<PickableObject>().Die();
				}
			}

			if (col.gameObject.tag == "Fluffball") 
			{
				col.gameObject.GetComponent<FluffballBehaviour>().dead = true;
			}

			// Turns this collider and the first Collider2D found in its children into triggers, so
			// later contacts go through OnTriggerEnter2D.
			if (this.changeToTriggerOnEnter) 
			{
				this.GetComponent<Collider2D>().isTrigger = true;
				this.GetComponentInChildren<Collider2D>().isTrigger = true;
			}
		}
	}

	IEnumerator SetWaterGravity()
	{
		yield return new WaitForSeconds(0.1f);

		if (this.gameObject.name == "Water") 
		{
			// Objects named Water or WaterInverted force the direction. Otherwise the sign of the
			// current gravity is kept at a quarter magnitude: 1 becomes 0.25, and −1 or 0 becomes
			// −0.25.
			player.GetComponent<Rigidbody2D>().gravityScale = 0.25f;
		} else if (this.gameObject.name == "WaterInverted") {
			player.GetComponent<Rigidbody2D>().gravityScale = -0.25f;
		} else if (player.GetComponent<Rigidbody2D>().gravityScale > 0) {
			player.GetComponent<Rigidbody2D>().gravityScale = 0.25f;
		} else {
			player.GetComponent<Rigidbody2D>().gravityScale = -0.25f;
		}

		CoroutineManager.Core.startCoroutine(this.WaterKillPlayer());
	}

	IEnumerator WaterKillPlayer()
	{
		yield return new WaitForSeconds(1.5f);
		PlayerBehaviour.dead = true;
		PlayerBehaviour.drownDeath = true;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (!this.disabled) 
		{
			if (col.gameObject.tag == "Player") 
			{
				if(chaotic) 
				{
					PlayerBehaviour.dead = true;
					PlayerBehaviour.chaoticDeath = true;
				}
				else if(water) {
					
					CoroutineManager.Core.startCoroutine(this.SetWaterGravity());
					// Unlike the trigger path, this one sets an animator bool instead of
					// cross-fading, and it does not block movement.
					col.gameObject.GetComponent<Animator>().SetBool("drowning", true);
					PlayerBehaviour.drownDeath = true;
				} else if (blankDeath) {
					PlayerBehaviour.dead = true;
				}
			}

			if (col.gameObject.tag == "Box") 
			{
				col.gameObject.GetComponent<PickableObject>().Die();
			}

			if (col.gameObject.tag == "Fluffball") 
			{
				if(!water) 
				{
					col.gameObject.GetComponent<FluffballBehaviour>().dead = true;
				} else {
					col.gameObject.GetComponent<FluffballBehaviour>().drowned = true;
				}
			}

			if(col.gameObject.tag == "BalloonHead") 
			{
				col.gameObject.GetComponentInParent<AirBalloonControls> ().Die();
			}

			if (this.changeToTriggerOnEnter) 
			{
				this.GetComponent<Collider2D>().isTrigger = true;
				this.GetComponentInChildren<Collider2D>().isTrigger = true;
			}
		}
	}

	void LateUpdate()
	{
		this.previousPosition = transform.position;
	}

	void Update()
	{
		if (killOnlyWhenFalling) 
		{
			// The hazard is live only on frames where it moved down since the previous frame.
			if (transform.position.y < previousPosition.y) 
			{
				disabled = false;
			} else {
				disabled = true;
			}
		}

		if (bossArms) 
		{
			// Boss arms are harmless while their parent rigidbody is kinematic.
			if (GetComponentInParent<Rigidbody2D>().isKinematic) {
				disabled = true;
			} else {
				disabled = false;
			}
		}
	}
}
