/*
 * Wanders an object at random inside the box spanned by min and max. It starts at a random point,
 * and each MoveHope round picks a new destination, a uniform scale between 0.7 and 1, and a
 * facing, then starts another round.
 */
using UnityEngine;
using System.Collections;

public class LoadingHopeRandomMovement : MonoBehaviour {

	public Vector3 min;
	public Vector3 max;

	private Vector3 destination = Vector3.zero;

	void Start() 
	{
		transform.position = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
		CoroutineManager.Core.startCoroutine(MoveHope());
	}

	// Update is called once per frame
	void Update () {
	}

	IEnumerator MoveHope()
	{
		yield return Random.Range(0.8f, 1.5f);
		destination = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
		iTween.MoveTo(gameObject, destination, 30);

		float scale = Random.Range(0.7f, 1f);
		iTween.ScaleTo(gameObject, new Vector3(scale, scale, 1), 2);

		Vector3 diff = destination - transform.position; 
		diff.Normalize();
		float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		// Turns the heading by 180 degrees; a destination straight to the right gives 0 + 180 =
		// 180.
		Vector3 desiredRotation = new Vector3(0, 0, rot_z + 180);

		iTween.RotateTo(gameObject, desiredRotation, 2);

		CoroutineManager.Core.startCoroutine(MoveHope());
	}
}
