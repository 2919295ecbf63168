/*
 * Once the player enters this trigger, jump and glide in PlayerBehaviour are forced off again on
 * every frame.
 */
using UnityEngine;

public class DisableJumpAndGlide : MonoBehaviour {
	private bool startedEnd = false;
	
	// Update is called once per frame
	void Update () {
		if (startedEnd) {
			PlayerBehaviour.canJump = false;
			PlayerBehaviour.canGlide = false;
		}
	}

	 void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player") {
			startedEnd = true;
		}
	}
}
