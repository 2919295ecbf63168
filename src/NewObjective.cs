/*
 * Shows an objective banner: the static ShowNewObjective sets shared text and a flag. Each frame,
 * Update eases the background to alpha 170 and both texts to full opacity, or back to transparent
 * once the flag clears. CoroutineManager's DisableObjective clears the flag after 5 s of
 * Time.time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewObjective : MonoBehaviour {
	public Image background;
	public Text objectiveText, changeableObjectiveText;
	/// <summary>
	/// Static, so every instance shows the same text and reacts to the same flag, while disableOnce
	/// stays per instance.
	/// </summary>
	static string newText;
	static bool showObjective;
	bool disableOnce;
	AudioSource objectiveSound;

	// Use this for initialization
	void Start () {
		background.color = new Color32 (0, 0, 0, 0);
		objectiveText.color = new Color32 (255, 255, 255, 0);
		changeableObjectiveText.color = new Color32 (255, 255, 255, 0);

		objectiveSound = GetComponent<AudioSource> ();
	}

	public static void ShowNewObjective(string objectiveText) {
		showObjective = true;
		newText = objectiveText;
	}
	
	// Update is called once per frame
	void Update () {
		if (showObjective) {
			changeableObjectiveText.text = newText;

			// Each frame closes 3 × deltaTime of the remaining gap, so the fade slows near its
			// target; alpha 170 of 255 leaves the background partly see-through.
			background.color = Color.Lerp (background.color, new Color32 (0, 0, 0, 170), Time.deltaTime * 3);
			objectiveText.color = Color.Lerp (objectiveText.color, new Color32 (255, 255, 255, 255), Time.deltaTime * 3);
			changeableObjectiveText.color = Color.Lerp (changeableObjectiveText.color, new Color32 (255, 255, 255, 255), Time.deltaTime * 3);
		
			// disableOnce is cleared when the objective hides, so each objective plays the sound and
			// hides 5 s later.
			if (!disableOnce) {
				objectiveSound.Play ();
				CoroutineManager.Core.startCoroutine (DisableObjective ());
				disableOnce = true;
			}
		} else {
			background.color = Color.Lerp (background.color, new Color32 (0, 0, 0, 0), Time.deltaTime * 3);
			objectiveText.color = Color.Lerp (objectiveText.color, new Color32 (255, 255, 255, 0), Time.deltaTime * 3);
			changeableObjectiveText.color = Color.Lerp (changeableObjectiveText.color, new Color32 (255, 255, 255, 0), Time.deltaTime * 3);
		}
	}

	IEnumerator DisableObjective() {
		yield return 5f;
		showObjective = false;
		disableOnce = false;
	}
}
