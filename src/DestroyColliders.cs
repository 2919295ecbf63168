/*
 * Runs the door the player passes through, with a different path for build index 3 than for other
 * scenes. In level 3, entering the trigger turns off the player's colliders and drops gravity to
 * 0.1, then closes the door, sends a final thunder strike and hands off to LevelLoader. In other
 * scenes, leaving the trigger disables both door colliders, closes the door and destroys the
 * parent. Each later step is a coroutine started through CoroutineManager by the one before it.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/DestroyColliders")]
public class DestroyColliders : MonoBehaviour {

	private GameObject ply;
	private Animator anim;
	private Rigidbody2D plyRB;
	private bool jumpOut;
	public BoxCollider2D leftDoor, rightDoor;

	// Use this for initialization
	void Start () {
		ply = GameObject.Find("Player");
		// The animator sits on the parent, which is the same object DestroyDoor removes.
		anim = transform.parent.GetComponent<Animator>();
		plyRB = ply.GetComponent<Rigidbody2D>();

		if (Application.loadedLevel != 3) {
			jumpOut = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		// Level 3 reacts on entry and other levels react on exit, so only one door path can run in
		// a given scene.
		if (col.gameObject.tag == "Player" && Application.loadedLevel == 3) {
			ply.GetComponent<BoxCollider2D>().enabled = false;
			ply.GetComponent<CircleCollider2D>().enabled = false;
			ply.GetComponent<CircleCollider2D>().enabled = false;
			ply.GetComponentInChildren<Collider2D>().enabled = false;
			plyRB.gravityScale = 0.1f;
			CoroutineManager.Core.startCoroutine(CloseDoor());
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "Player" && Application.loadedLevel != 3) {
			leftDoor.enabled = rightDoor.enabled = false;
			CoroutineManager.Core.startCoroutine(CloseDoor());
		}
	}

	/// <summary>
	/// Closes the door and then branches: index 3 continues to LastThunder and EndLevel, and every
	/// other level goes to DestroyDoor.
	/// </summary>
	IEnumerator CloseDoor(){
		yield return 1.5f;
		anim.SetBool("closeDoor", true);
		if (Application.loadedLevel == 3) 
		{
			CoroutineManager.Core.startCoroutine(LastThunder());
		} 
		else 
		{
			CoroutineManager.Core.startCoroutine(DestroyDoor());
		}
	}

	IEnumerator LastThunder() {

		yield return 1f;

		// Both static flags are read by ThunderBehaviour and are set together for the final
		// strike.
		ThunderBehaviour.changeBoyAndPly = true;
		ThunderBehaviour.strike = true;

		CoroutineManager.Core.startCoroutine(EndLevel());
	}

	IEnumerator EndLevel() {
		yield return 2f;
		// Clears the saved key, then loads the next build index (Load is given the current one).
		PlayerPrefs.DeleteKey("NePustajIskakanjeVise");
		LevelLoader.Load(Application.loadedLevel);
	}

	IEnumerator DestroyDoor(){
		yield return 4f;
		Destroy(transform.parent.gameObject);
	}
}
