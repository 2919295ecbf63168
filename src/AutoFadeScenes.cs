using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/AutoFadeScenes")]

public class AutoFadeScenes : MonoBehaviour {
	/// <summary>
	/// Static, so every instance shares these flags and the cube template.
	/// </summary>
	public static bool shouldFadeIn, shouldFadeOut;
	public static GameObject cube;
	float fadeInTime, fadeOutTime;
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void LoadScene(int scene, float fadeOutTime, float fadeInTime, Color color) {

		// cube must be assigned before any call.
		Instantiate (cube, Vector3.zero, Quaternion.identity);
		cube.GetComponent<SpriteRenderer> ().color = new Color (color.r, color.g, color.b, color.a);
		shouldFadeIn = true;

	}

	public static void LoadScene(string scene, float fadeOutTime, float fadeInTime, Color color) {
		
	}
}
