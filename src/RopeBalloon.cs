using UnityEngine;
using GAF.Core;

/// <summary>
/// Rope that lets the player release the balloon with E or keypad 0 while standing in its trigger.
/// </summary>
public class RopeBalloon : MonoBehaviour {
	private GameObject usableIcon; // the usable icon is only visible when its close to something that can be used
	public GameObject balloon;
	private Vector3 usableIconSize;
	bool canUse;
	GAFBakedMovieClip clip;
	public AudioSource flightSong;

	// Use this for initialization
	void Start () {
		usableIcon = transform.GetChild (0).gameObject; // defines the GO of the usable icon
		// The icon's full scale is saved before it is shrunk to zero, so it can be scaled back up
		// on entry.
		usableIconSize = usableIcon.transform.localScale; // sets this number to a variable that won't be modified
		clip = GetComponent<GAFBakedMovieClip> ();
		iTween.ScaleTo(usableIcon, new Vector3(0.0f, 0.0f, 0.0f), 1.5f); // hides the usable icon
	}
	
	// Update is called once per frame
	void Update () {
		if (canUse) {
			if (Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.Keypad0)) {
				clip.setSequence ("untied", true);
				balloon.GetComponent<Rigidbody2D> ().isKinematic = false;
				balloon.GetComponent<AirBalloonControls> ().tied = false;
				// Disables this script after the first untie so the input can't fire twice.
				this.GetComponent<RopeBalloon> ().enabled = false;
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "in", flightSong));
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			iTween.ScaleTo (usableIcon, usableIconSize, 0.5f);
			canUse = true;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.tag == "Player") {
			iTween.ScaleTo(usableIcon, new Vector3(0.0f, 0.0f, 0.0f), 0.5f);
			canUse = false;
		}
	}
}
