using UnityEngine;

/// <summary>
/// A talking character's prompt: grows in while showText is true and shrinks away while it is
/// false. Every child of a talking character carries one.
/// </summary>
public class AnimalsShowText : MonoBehaviour {
	public bool showText;
	private Vector3 smoothVel = Vector3.zero;
	Vector3 startScale;

	void Start () {
		startScale = transform.localScale;
	}

	void FixedUpdate() {
		// Same ten-physics-step smoothing as FreeHopeText.
		if (showText) {
			transform.localScale = Vector3.SmoothDamp (transform.localScale, startScale, ref smoothVel, Time.deltaTime * 10f);
		} else 
			transform.localScale = Vector3.SmoothDamp (transform.localScale, Vector3.zero, ref smoothVel, Time.deltaTime * 10f);
	}
}
