using UnityEngine;
using GAF.Core;
using GAFInternal.Core;

/// <summary>
/// This script is for the stalagmites during the boss fight.
/// </summary>
public class BossFightStalagmite : MonoBehaviour {

	/// <summary>
	/// Effects gravity on the stalagmite's rigidbody2D.
	/// If is set to one, then the gravity is 2d default, and if spawned, things will fall to the ground.
	/// If set to minus one, the gravity scale is set to -0.2, and things will fall to the ceiling.
	/// </summary>
	public int gravity;
	/// <summary>
	/// The rigidbody2D.
	/// </summary>
	Rigidbody2D rb;
	/// <summary>
	/// The speed at which the stalagmite will move up or down, when the portal rock touches it.
	/// </summary>
	public float speed;
	/// <summary>
	/// Set when the stalagmite should start moving.
	/// </summary>
	bool moveBySpeed;
	/// <summary>
	/// So the boss can take damage when this is true.
	/// </summary>
	public bool canHarmBoss;
	void Start () {
		canHarmBoss = false;
		rb = GetComponent<Rigidbody2D> ();
		// Any gravity other than -1 keeps the prefab's gravityScale; -1 gives a weak upward pull.
		if(gravity == -1) {
			rb.gravityScale = -0.2f;
		}
	}
	/// <summary>
	/// Destroys the GAF object at the end of animation.
	/// </summary>
	void DestroyStalagmiteCallback(IGAFMovieClip _clip)
	{
		Destroy (gameObject);
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "BossPlatform") { // Destroys him when spawned on the boss's body.
			rb.isKinematic = true;
			// A stalagmite that was already struck by the handheld portal stays when it hits the
			// boss platform; one that was not is destroyed.
			if (!canHarmBoss) {
				canHarmBoss = false;
				GetComponentInChildren<GAF.Core.GAFMovieClip> ().setSequence ("Destroy", true);
				GetComponentInChildren<GAF.Core.GAFMovieClip> ().on_stop_play += DestroyStalagmiteCallback;
			}
		}
		// The hit is ignored while the clip plays sequence index 1.
		if (col.gameObject.tag == "PortalHandheld" && GetComponentInChildren<GAF.Core.GAFMovieClip> ().getCurrentSequenceIndex() != 1) {
			rb.isKinematic = true;
			moveBySpeed = true;
			canHarmBoss = true;
		}
	}
	/// <summary>
	/// Moves the stalagmite with a fixed step according to its position in the gravity field.
	/// </summary>
	void FixedUpdate()
	{
		// Moves 0.08 units per physics step, up when gravity is positive and down when negative,
		// and it never stops.
		if (moveBySpeed && gravity > 0) {
			transform.position += new Vector3 (0f, 0.08f, 0f);
		}
		if (moveBySpeed && gravity < 0) {
			transform.position += new Vector3 (0f, -0.08f, 0f);
		}

	}
}
