/*
 * Once the main camera is at size 4.110188 or smaller and the static shouldFade flag is on, fades
 * this sprite toward opaque white (fadeIn) or toward transparent. At that same point it raises the
 * static silentRain flag.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FadeWall")]
public class FadeWall : MonoBehaviour {

	public Camera mainCam;
	public float fadeSpeed;
	private Color32 spriteColor;
	public bool fadeIn;
	public static bool silentRain;
	private bool disableScript;
	/// <summary>
	/// This flag is shared by every FadeWall; CrowMovement clears it and later sets it.
	/// </summary>
	public static bool shouldFade;
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate(){
		if (mainCam.orthographicSize <= 4.110188f && shouldFade) {
			if (fadeIn) {
				gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(gameObject.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 255), Time.deltaTime * fadeSpeed);
			} else {
				gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(gameObject.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * fadeSpeed);
			}
			silentRain = true;
		}
	}
}
