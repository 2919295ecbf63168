using UnityEngine;

public class SET_NO_BREAKS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Turns off the first-session flag that GITGUD_START sets to 1.
		PlayerPrefs.SetInt("FirstSession", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
