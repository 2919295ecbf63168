/*
 * Runs a wind turbine that pushes a player, box or balloon in its trigger. Start finds the
 * propeller, leaves, wind and DeathTouch children and rounds the z rotation. Update turns
 * propeller, DeathTouch, particles and sound on or off from the enabled flag. A lever's
 * SwitchActivator overwrites that flag each frame when one is set. FixedUpdate gives the tracked
 * object an impulse that grows as it nears a set distance from the turbine's center.
 */
using UnityEngine;
using System.Collections;

public class WindTurbine : MonoBehaviour {

	public bool Horizontal = true;
	public bool Vertical;
	/// <summary>
	/// Shares its name with Behaviour.enabled, so inside this class it means this field, not
	/// whether the component runs.
	/// </summary>
	public bool enabled = true;

	public GameObject lever;

	/// <summary>
	/// Only one object is tracked: a second entry replaces the first.
	/// </summary>
	private GameObject objectToPush;
	PlayerBehaviour plyBh;
	PickableObject po;

	public float forceMultiplierPly = 1;
	public float forceMulitplierBox = 1;
	public float forceMultiplierBalloon = 50;


	private float propellerStartSpeed;


	//put here VFX that should run as turbine
	private GameObject leavesParticles;
	private GameObject windParticles;

	GameObject propeller;
	GameObject deathTouch;
	Rotate3D propellerRotator;
	SwitchActivator leverActivator;

	/// <summary>
	/// FixedUpdate sets the main push only when this is exactly 0 or 180 for horizontal turbines,
	/// or 90 or 270 for vertical ones.
	/// </summary>
	int rotation;

	private bool deactivateLeaves;

	/// <summary>
	/// Static, so it is shared by all turbines, and any turbine's exit clears it.
	/// </summary>
	public static bool insideTurbine;
	private bool soundOnce;



	// Use this for initialization
	void Start () 
	{

		// Visits direct children only. If several children match a tag, the last one wins.
		foreach(Transform part in transform)
		{
			if(part.gameObject.tag == "TurbinePropeller")
			{
				propeller = part.gameObject;
			}

			if (part.gameObject.tag == "TurbineLeaves")
			{
				leavesParticles = part.gameObject;
			}

			if (part.gameObject.tag == "TurbineWind")
			{
				windParticles = part.gameObject;
			}

			if (part.gameObject.GetComponentInChildren<DeathTouch>() != null)
			{
				deathTouch = part.gameObject;
			}



		}

		if(!enabled)
		{
			deathTouch.SetActive(false);
			ToggleParticles(false);
		}

		propellerRotator = propeller.GetComponent<Rotate3D>();
		propellerStartSpeed = propellerRotator.speed;
		if(lever != null)
		{
			leverActivator = lever.GetComponent<SwitchActivator>();
		}
		if(!enabled)
		{
			propellerRotator.speed = 0;
		}
		else{
			CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,"in",GetComponent<AudioSource>()));
		}


		// Rounded to the nearest whole degree, so a z of 89.99 gives 90 and 359.99 gives 0.
		rotation = (int)(transform.eulerAngles.z + 0.5f) % 360;





	}
	
	// Update is called once per frame
	void Update () {


		// With no lever, enabled keeps whatever value it was given and this branch applies it. The
		// return skips the lever sync below.
		if(lever == null || leverActivator == null)
		{
			if(enabled)
			{
				propellerRotator.speed = propellerStartSpeed;
				deathTouch.SetActive(true);
				ToggleParticles(true);
				if(!soundOnce)
				{
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,"in",GetComponent<AudioSource>()));
					soundOnce = true;
				}
			}
			else
			{
				deathTouch.SetActive(false);
				propellerRotator.speed = 0;
				if(soundOnce)
				{
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,"out",GetComponent<AudioSource>()));
					soundOnce = false;
				}
				// Leaves are hidden by making their start color transparent, so particles already
				// emitted can finish. The wind goes off at once, and the leaves object goes off
				// 2.5 seconds later.
				if(leavesParticles.active)
				{
					leavesParticles.GetComponent<ParticleSystem>().startColor = new Color32(0,0,0,0);
					windParticles.SetActive(false);
					// Latch keeps one DeactivateLeaves coroutine per shutdown.
					if(!deactivateLeaves)
					{
						CoroutineManager.Core.startCoroutine(DeactivateLeaves());
						deactivateLeaves = true;
					}

				}

			}

			return;
		}







		// The lever state overwrites enabled every frame, so other writes to it do not last while
		// a lever is assigned.
		if(leverActivator.activated)
		{
			
			enabled = true;
		}
		else
		{
			enabled = false;
		}

		if(enabled)
		{
			propellerRotator.speed = propellerStartSpeed;
			deathTouch.SetActive(true);
			ToggleParticles(true);
			if(!soundOnce)
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,"in",GetComponent<AudioSource>()));
				soundOnce = true;
			}
		}
		else
		{
			deathTouch.SetActive(false);
			propellerRotator.speed = 0;
			if(soundOnce)
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1,"out",GetComponent<AudioSource>()));
				soundOnce = false;
			}
			if(leavesParticles.active)
			{
				leavesParticles.GetComponent<ParticleSystem>().startColor = new Color32(0,0,0,0);
				windParticles.SetActive(false);
				if(!deactivateLeaves)
				{
					CoroutineManager.Core.startCoroutine(DeactivateLeaves());
					deactivateLeaves = true;
				}

			}

		}
			
	}


	void FixedUpdate()
	{
		// Only Update copies the lever state into the flag, so the wind can still push for a physics
		// step after the lever turns off.
		if(enabled == false) return;



		if(objectToPush != null)
		{
			// The collider's transform is this transform, so width and height are its local scale,
			// not the collider's size.
			float widthOfTurbine = GetComponent<BoxCollider2D>().transform.localScale.x;
			float heightOfTurbine = GetComponent<BoxCollider2D>().transform.localScale.y;
			float posObjectX = objectToPush.transform.position.x;
			float posTurbineX = transform.position.x;
			float posObjectY = objectToPush.transform.position.y;
			float posTurbineY = (transform.position.y - (heightOfTurbine * 0.5f));
			float forceX = 0;
			float forceY = 0;

			if(plyBh != null)
			{
				if(Horizontal)
				{
					forceY = 0;
					if(rotation == 0)
					{
						// Force grows as the x distance from center nears 0.8 of the width. With
						// width 5 and distance 3, 1/|4-3| = 1, times 2.5, a deltaTime of 0.02 and
						// a multiplier of 1, gives 0.05. At exactly 4 the division gives infinity
						// and the clamp caps the result at 0.3.
						forceX = Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*2.5f * Time.deltaTime * forceMultiplierPly,-0.3f,0.3f);
					}
					else if(rotation == 180)
					{
						forceX = -Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*2.5f * Time.deltaTime * forceMultiplierPly,-0.3f,0.3f);
					}
				}
				else
				{
					forceX = 0;
					if(rotation == 90)
					{
						forceY = Mathf.Clamp((1/Mathf.Abs((heightOfTurbine * 0.8f) - Mathf.Abs(posObjectY - posTurbineY)))*1.5f * Time.deltaTime * forceMultiplierPly,-0.3f,0.3f);
					}
					else if (rotation == 270)
					{
						forceY = -Mathf.Clamp((1/Mathf.Abs((heightOfTurbine * 0.8f) - Mathf.Abs(posObjectY - posTurbineY)))*1.5f * Time.deltaTime * forceMultiplierPly,-0.3f,0.3f);
					}
				}
			}
			else if(po != null)
			{
				if(Horizontal)
				{
					// Boxes also get a cross-axis lift, not scaled by a multiplier. The x term is
					// divided by |3 - height above the bottom edge|, times 4.85. Width 5, distance
					// 3, height 1: 1/1/2 × 4.85 × 0.02 ≈ 0.049.
					forceY = Mathf.Clamp(((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX))))/ Mathf.Abs(3 -((posObjectY - posTurbineY)))*4.85f * Time.deltaTime ,-0.3f,0.3f);
					if(rotation == 0)
					{
						forceX = Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMulitplierBox,-0.3f,0.3f);
					}
					else if(rotation == 180)
					{
						forceX = -Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMulitplierBox,-0.3f,0.3f);
					}
				}
				else
				{
					forceX = Mathf.Clamp(((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX))))/ Mathf.Abs(3 -((posObjectY - posTurbineY)))*4.85f * Time.deltaTime ,-0.3f,0.3f);
					if(rotation == 90)
					{
						forceY = Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMulitplierBox,-0.3f,0.3f);
					}
					else if(rotation == 270)
					{
						forceY = -Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMulitplierBox,-0.3f,0.3f);
					}
				}
			}
			else
			{
				// Reached by balloons and also by any player or box lacking PlayerBehaviour or
				// PickableObject.
				print("usao balon");
				if(Horizontal)
				{
					forceY = Mathf.Clamp(((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX))))/ Mathf.Abs(3 -((posObjectY - posTurbineY)))*4.85f * Time.deltaTime ,-0.3f,0.3f);
					if(rotation == 0)
					{
						// Same as the box push but scaled by forceMultiplierBalloon, 50 by
						// default, so it reaches the 0.3 clamp much sooner.
						forceX = Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMultiplierBalloon,-0.3f,0.3f);
					}
					else if(rotation == 180)
					{
						forceX = -Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMultiplierBalloon,-0.3f,0.3f);
					}
				}
				else
				{
					forceX = Mathf.Clamp(((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX))))/ Mathf.Abs(3 -((posObjectY - posTurbineY)))*4.85f * Time.deltaTime ,-0.3f,0.3f);
					if(rotation == 90)
					{
						forceY = Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMultiplierBalloon,-0.3f,0.3f);
					}
					else if(rotation == 270)
					{
						forceY = -Mathf.Clamp((1/Mathf.Abs((widthOfTurbine * 0.8f) - Mathf.Abs(posObjectX - posTurbineX)))*0.5f * Time.deltaTime * forceMultiplierBalloon,-0.3f,0.3f);
					}
				}
			}
			objectToPush.GetComponent<Rigidbody2D>().AddForce(new Vector2(forceX,forceY),ForceMode2D.Impulse);
		}

	


	

	
	}


	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "Player" | col.tag == "Box" | col.tag == "Balloon")
		{
			if(col.tag == "Balloon")
			{
				if(col.gameObject.GetComponent<Rigidbody2D>() != null)
				{
					objectToPush = col.gameObject;
				}
				else
				{
					// A balloon collider without its own Rigidbody2D gets its parent pushed
					// instead, so that parent needs one.
					objectToPush = col.gameObject.transform.parent.gameObject;
				}
			}
			else
			{
				objectToPush = col.gameObject;
			}
			if(col.tag == "Player")
			{
				plyBh = objectToPush.GetComponent<PlayerBehaviour>();
				insideTurbine = true;
			}
			if(col.tag == "Box")
			{
				po = objectToPush.GetComponent<PickableObject>();
			}
	
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		// Any object with these tags leaving clears tracking, even if it is not the tracked one.
		if(col.tag == "Player" | col.tag == "Box" | col.tag == "Balloon")
		{


			objectToPush = null;
			plyBh = null;
			po = null;
			insideTurbine = false;


		}
	}




	private void ToggleParticles(bool values)
	{


		if(values) leavesParticles.GetComponent<ParticleSystem>().startColor = new Color32(0,0,0,255);

		windParticles.SetActive(values);
		leavesParticles.SetActive(values);
	}

	IEnumerator DeactivateLeaves()
	{
	
		// Gives leaves emitted before shutdown time to fade before their object turns off.
		yield return new WaitForSeconds(2.5f);

		leavesParticles.SetActive(false);
		deactivateLeaves = false;
	}


	
}
