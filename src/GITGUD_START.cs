using UnityEngine;

public class GITGUD_START : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clears the death flag and marks a first session; SET_NO_BREAKS sets it back to 0.
		PlayerPrefs.SetInt("PlayerDied", 0);
		PlayerPrefs.SetInt("FirstSession", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
