/*
 * When a FallingRock enters, marks the linked portal pickup not to respawn and then calls Die on
 * it.
 */
using UnityEngine;

public class MinesPuzzle_destroyHandheldPortal : MonoBehaviour {

	public GameObject destroyPortal;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "FallingRock") {
			destroyPortal.GetComponent<PickableObject>().dontRespawn = true;
			destroyPortal.GetComponent<PickableObject>().Die();
		}
	}
}
