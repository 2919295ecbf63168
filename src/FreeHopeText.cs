/*
 * Scales a text sprite between its starting size and zero. Update picks growing while the parent
 * FreeHopePiece's showText is set and breakCage's flag is false, and shrinking otherwise;
 * FixedUpdate eases toward that target.
 */
using UnityEngine;

public class FreeHopeText : MonoBehaviour {
	FreeHopePiece fhp;
	private Vector3 smoothVel = Vector3.zero;
	bool textShowUp;
	Vector3 startScale;
	public FreeHopeBreakCage breakCage;
	SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		fhp = GetComponentInParent<FreeHopePiece> ();
		startScale = transform.localScale;
		sr = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!breakCage.breakCage) {
			if (fhp.showText) 
				textShowUp = true;
			else 
				textShowUp = false;
		} else
			textShowUp = false;
	}

	void FixedUpdate() {
		if (textShowUp) {
			// Smooth time is ten fixed steps, for example 0.2 s at a 0.02 s step.
			transform.localScale = Vector3.SmoothDamp (transform.localScale, startScale, ref smoothVel, Time.deltaTime * 10f);
		} else 
			transform.localScale = Vector3.SmoothDamp (transform.localScale, Vector3.zero, ref smoothVel, Time.deltaTime * 10f);
			
	}
}
