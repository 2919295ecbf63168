/*
 * Spawns copies of the arrow prefab at this object's position and z rotation in a repeating
 * coroutine, growing each copy from zero scale to its prefab scale over two seconds with iTween.
 * Ordinary arrows play this object's sound and get speed, lifespan and gravity from this
 * component; when bombica is set, the copy gets only a move speed on its BombicaBehaviour.
 */
using UnityEngine;
using System.Collections;

public class ArrowGenerator : MonoBehaviour {

	public GameObject arrow;
	public bool bombica;
	public float delay;
	public float moveSpeed;
	public float arrowLifespan;
	public float arrowGravityScale = 0.2f;
	private float rotationZ;
	private Vector3 arrowOriginalSize;

	// Use this for initialization
	void Start () {
		CoroutineManager.Core.startCoroutine(SpawnArrow ());
		rotationZ = transform.rotation.eulerAngles.z;
	}

	IEnumerator SpawnArrow()
	{
		yield return delay;
		
		GameObject g = Instantiate(arrow, transform.position, Quaternion.Euler(new Vector3(0f, 0f, rotationZ))) as GameObject;
		// The instance's scale is stored before zeroing it, so the tween grows the arrow from
		// nothing to its designed size.
		arrowOriginalSize = g.transform.localScale;
		g.transform.localScale = new Vector3(0f,0f,0f);
		
		iTween.ScaleTo(g,arrowOriginalSize,2f);
		
		if(!bombica)
		{
			GetComponent<AudioSource>().Play();

			// These values are set before the arrow's own Start runs, and that Start uses speed
			// for its launch impulse.
			g.GetComponent<ArrowMovement>().speed = moveSpeed;
			g.GetComponent<ArrowMovement>().lifespan = arrowLifespan;

			g.GetComponent<Rigidbody2D>().gravityScale = arrowGravityScale;
		}
		else
		{
			g.GetComponent<BombicaBehaviour>().moveSpeed = moveSpeed;
		}
		
		// Starting a fresh coroutine of itself makes spawning repeat, with no stop condition in
		// this class.
		CoroutineManager.Core.startCoroutine(SpawnArrow ());
	}
}
