/*
 * Launches an arrow with one impulse against its local right axis and turns it every physics step
 * to face its velocity. After lifespan it fades the arrow out over half a second, and a second
 * coroutine destroys it.
 */
using UnityEngine;
using System.Collections;

public class ArrowMovement : MonoBehaviour {

	public float speed;
	public float lifespan;

	private Rigidbody2D rb;
	private float angle;

	void Start () 
	{
		rb = GetComponent<Rigidbody2D>();

		rb.AddForce(-transform.right*speed, ForceMode2D.Impulse);

		CoroutineManager.Core.startCoroutine(Die ());
	}	

	void FixedUpdate()
	{
		Vector3 v = rb.velocity;
		// A resting arrow is skipped, since Atan2(0,0) would snap it to angle zero.
		if (v != Vector3.zero)
		{    
			angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}

	IEnumerator Die()
	{
		yield return lifespan;
		
		iTween.ColorTo(gameObject, new Color32(255,255,255,0), 0.5f);

		CoroutineManager.Core.startCoroutine(Delete ());
	}

	IEnumerator Delete()
	{
		// The wait is set just above the 0.5 fade time passed to ColorTo.
		yield return 0.6f;

		Destroy(gameObject);
	}
}
