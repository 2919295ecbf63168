/*
 * Once the player enters this trigger, each frame eases the main camera's vignette intensity
 * toward targetIntensity by 0.9 × deltaTime of the remaining gap, and keeps doing so after the
 * player leaves.
 */
using UnityEngine;

public class ChangeVignetting : MonoBehaviour {
	bool lerp;
	public float targetIntensity;
	public GameObject mainCam;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (lerp)
			mainCam.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ().intensity = Mathf.Lerp (mainCam.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ().intensity, targetIntensity, Time.deltaTime * 0.9f);
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
			lerp = true;
		}
	}
}
