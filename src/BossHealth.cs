using UnityEngine;

/// <summary>
/// This script controlls boss's health.
/// </summary>
public class BossHealth : MonoBehaviour {

	/// <summary>
	/// The GAF boss object.
	/// We need it for sequences like idle, sequence 1 and 2.
	/// </summary>
	public GAF.Core.GAFMovieClip boss;
	/// <summary>
	/// The boss's health.
	/// </summary>
	public static int health;
	/// <summary>
	/// list of fire GO.
	/// </summary>
	public GameObject fire1, fire2, fire3, fire4, fire5;
	[Header("For setting up sequence 2")]
	/// <summary>
	/// For setting up sequence 2.
	/// </summary>
	public GameObject transitionPlatform;
	/// <summary>
	/// Edge collider that we want to destroy when sequence changes.
	/// </summary>
	public EdgeCollider2D portalDontFall;
	bool seq2once, seq3once;
	public PickableObject portalHandheld;
	public AudioSource[] ughs;
	bool ughOnce1, ughOnce2, ughOnce3, ughOnce4, ughOnce5;
	/// <summary>
	/// health is static, so every BossHealth shares it, and each Start sets it back to 5.
	/// </summary>
	void Start () {
		health = 5;
	}
	/// <summary>
	/// Only the current value is checked each frame, so if health jumps by more than 1, the fires
	/// and sounds for the skipped values never play.
	/// </summary>
	void Update () {
		if (health == 4) {
			if (!ughOnce1) {
				ughs [0].Play ();
				ughOnce1 = true;
			}
			fire1.SetActive (false);
		} else if (health == 3) {
			if (!ughOnce2) {
				ughs [1].Play ();
				ughOnce2 = true;
			}
			fire2.SetActive (false);
		} else if (health == 2) {
			if (!ughOnce3) {
				ughs [0].Play ();
				ughOnce3 = true;
			}
			fire3.SetActive (false);
		} else if (health == 1) {
			if (!ughOnce4) {
				ughs [1].Play ();
				ughOnce4 = true;
			}
			fire4.SetActive (false);
		} else if (health == 0) {
			if (!ughOnce5) {
				ughs [0].Play ();
				ughOnce5 = true;
			}
			// Die is called on every frame while health stays 0.
			portalHandheld.Die ();
			fire5.SetActive (false);
		}
	}
}
