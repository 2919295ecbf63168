/*
 * Lifts a platform while its propeller's WindTurbine component is enabled, moving the kinematic
 * body up at speed until it is offset above its start. When the turbine is disabled, the body
 * turns dynamic and physics takes over, so it can fall.
 */
using UnityEngine;

public class LiftablePlatform : MonoBehaviour {

	public GameObject propeller;
	public float offset;
	public float speed;

	private WindTurbine propellerScript;
	private Rigidbody2D rb;
	private Vector3 targetPos;
	private Vector3 targetPosStart;
	private float startY;
	private bool moveUp;

	// Use this for initialization
	void Start () 
	{
		propellerScript = propeller.GetComponent<WindTurbine>();

		rb = GetComponent<Rigidbody2D>();

		targetPos = transform.position + new Vector3(0,offset,0);
		targetPosStart = targetPos;

		startY = transform.position.y;
	}

	void Update()
	{
		if(!propellerScript.enabled)
		{
			rb.isKinematic = false;
			moveUp = false;
		}
		else
		{
			rb.isKinematic = true;
			moveUp = true;
		}
	}
	
	void FixedUpdate () 
	{
		if(moveUp)
		{
			// The height check runs before each step, so the platform can end up to one step above
			// startY + offset.
			if(transform.position.y <= startY + offset)
			{
				targetPos = transform.position + new Vector3(0,1,0)*Time.deltaTime*speed;
				rb.MovePosition(targetPos);
			}
		}

	}
}
