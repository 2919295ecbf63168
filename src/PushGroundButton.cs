/*
 * A floor button that counts as pushed while a qualifying non-trigger collider overlaps it. While
 * pushed it tints its sprite toward an active colour, and it plays activate and deactivate sounds.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Environment/PushGroundButton")]
public class PushGroundButton : MonoBehaviour {

	/// <summary>
	/// Static, so every button writes the same flag, and the latest enter or exit on any button
	/// decides its value.
	/// </summary>
	public static bool insideMineTrigger;
	public bool pushed;

	private SpriteRenderer sr;
	public Color overrideColor;
	private Color activeColor;

	private AudioSource audio;
	public AudioClip activated;
	public AudioClip deactivated;

	void Start () {
		sr = GetComponent<SpriteRenderer>();
		audio = GetComponent<AudioSource>();

		// An unset overrideColor is transparent black, which selects the built-in active colour;
		// any other value is used as is.
		if (overrideColor == new Color32(0, 0, 0, 0))
		{
			activeColor = new Color32(0, 255, 107, 255);
		} else
		{
			activeColor = overrideColor;
		}

	}

	// Update is called once per frame
	void Update () 
	{
		if (pushed)
		{
			// A lerp factor of 10 × deltaTime closes about 17% of the colour gap per frame at 60
			// fps.
			sr.color = Color.Lerp(sr.color, activeColor, Time.deltaTime * 10);
		} else
		{
			sr.color = Color.Lerp(sr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 10);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.layer != LayerMask.NameToLayer("Animals") && col.gameObject.tag != "Fluffball" && !col.isTrigger) {
			insideMineTrigger = true;
			pushed = true;
			audio.clip = activated;
			audio.volume = 0.8f;
			audio.Play();
		}
	}

	/// <summary>
	/// Sets pushed back to true each physics step, which restores it after one of several
	/// overlapping objects leaves.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.layer != LayerMask.NameToLayer("Animals") && col.gameObject.tag != "Fluffball" && !col.isTrigger) {
			pushed = true;
		}
	}

	void OnTriggerExit2D(Collider2D col) {
        // Any qualifying collider leaving clears pushed. Box-layer objects count here even when
        // they are triggers or tagged Fluffball.
        if ((col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.layer != LayerMask.NameToLayer("Animals") && col.gameObject.tag != "Fluffball" && !col.isTrigger) || (col.gameObject.layer == LayerMask.NameToLayer("Box"))) {
			audio.clip = deactivated;
			audio.volume = 0.2f;
			audio.Play();
			insideMineTrigger = false;
			pushed = false;
		}
	}
}
