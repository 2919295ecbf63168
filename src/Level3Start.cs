using UnityEngine;
using UnityEngine.SceneManagement;

public class Level3Start : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Stored as a float, so whatever reads levelToLoad must use GetFloat.
		PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
