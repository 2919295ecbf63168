using UnityEngine;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/Global/Other/AutoFade")]

public class AutoFade : MonoBehaviour {
	/// <summary>
	/// Static, so every caller shares these flags and the one fade cube on screen.
	/// </summary>
	public static bool shouldFadeIn, shouldFadeOut;
	public static GameObject cube;
	float fadeInTime, fadeOutTime;
	int sceneIndex;
	string sceneName;

	// Update is called once per frame
	void Update () {
		// Unscaled, so a fade started from the pause menu still ends.
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		Color color = sprite.color;

		if (shouldFadeOut) {
			color.a = fadeOutTime > 0 ? Mathf.Clamp01 (color.a + Time.unscaledDeltaTime / fadeOutTime) : 1f;
			if (color.a >= 1f) {
				shouldFadeOut = false;
				shouldFadeIn = true;
				if (sceneName != null) {
					SceneManager.LoadScene (sceneName);
				} else {
					SceneManager.LoadScene (sceneIndex);
				}
			}
		} else if (shouldFadeIn) {
			color.a = fadeInTime > 0 ? Mathf.Clamp01 (color.a - Time.unscaledDeltaTime / fadeInTime) : 0f;
			if (color.a <= 0f) {
				shouldFadeIn = false;
				Destroy (cube);
			}
		}

		sprite.color = color;
	}

	public static void LoadLevel(int scene, float fadeOutTime, float fadeInTime, Color color) {

		if (StartFade (fadeOutTime, fadeInTime, color)) {
			cube.GetComponent<AutoFade> ().sceneIndex = scene;
		}

	}

	public static void LoadLevel(string scene, float fadeOutTime, float fadeInTime, Color color) {

		if (StartFade (fadeOutTime, fadeInTime, color)) {
			cube.GetComponent<AutoFade> ().sceneName = scene;
		}

	}

	/// <summary>
	/// A call made while a fade runs is ignored. The cube is a blank full-screen sprite that
	/// outlives the scene load; only its alpha changes.
	/// </summary>
	static bool StartFade(float fadeOutTime, float fadeInTime, Color color) {
		if (cube != null) {
			return false;
		}

		cube = new GameObject ("AutoFade");
		DontDestroyOnLoad (cube);
		cube.AddComponent<SpriteRenderer> ().color = new Color (color.r, color.g, color.b, 0f);
		AutoFade fade = cube.AddComponent<AutoFade> ();
		fade.fadeOutTime = fadeOutTime;
		fade.fadeInTime = fadeInTime;
		shouldFadeOut = true;
		shouldFadeIn = false;
		return true;
	}
}
