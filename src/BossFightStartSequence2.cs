/*
 * When the player enters this trigger, it sets the static flag that BossFightSequence2.Update
 * polls to start spawning arms, then turns off its collider and itself so this runs once.
 */
using UnityEngine;

/// <summary>
/// Starts sequence 2.
/// </summary>
public class BossFightStartSequence2 : MonoBehaviour {

	/// <summary>
	/// Cinematic camera.
	/// </summary>
	public BossFightSpecialCamera cam1;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			BossFightSequence2.continueFight = true;
			GetComponent<BoxCollider2D> ().enabled = false;
			cam1.ortographicSize = 5f;
			enabled = false;
		}
	}
}
