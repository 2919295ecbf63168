/*
 * Clicked acts on whichever image is enabled, so yes.enabled doubles as the selection state and is
 * reset to Yes each time the dialog appears. Yes wipes PlayerPrefs except Language and reloads the
 * current scene index. No re-enables every listed ButtonControls and the MainMenuControls, then
 * hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using GAF;

/// <summary>
/// New game confirmation: turns off the menu buttons each time it is shown and picks yes or no
/// with the horizontal axis.
/// </summary>
public class DumbFreakingFade : MonoBehaviour {
	public Image yes;
	public Image no;
	public ButtonControls[] bc;
	public MainMenuControls mmc;
	
	void OnEnable () {
       		yes.enabled = true;
			no.enabled = false;
			for(int i = 0;i < bc.Length;i++)
			{
				bc[i].enabled = false;
			}
			mmc.enabled = false;
	}

	void Update () {
				// Any positive axis picks No and any negative one picks Yes; zero keeps the
				// current choice.
				if (Input.GetAxis ("Horizontal") > 0) {
			yes.enabled = false;
			no.enabled = true;
				}
				if (Input.GetAxis ("Horizontal") < 0) {
			yes.enabled = true;
			no.enabled = false;
				}
		// A mouse click confirms only while Options_discardApply.isOver; otherwise pad button 2
		// also confirms.
		if (Options_discardApply.isOver) {
			if (Input.GetMouseButtonDown (0) || Input.GetKeyDown (KeyCode.Return) ||Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.JoystickButton0)){
					Clicked();
			}
		} else {
		if (Input.GetKeyDown (KeyCode.Return) ||Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.JoystickButton0) || Input.GetKeyDown (KeyCode.JoystickButton2)){
							Clicked();
				}
		}
	}
	
	public void Clicked () {
				if (yes.enabled == true) {
			string language = PlayerPrefs.GetString ("Language", "English");
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString ("Language", language);
			
						LevelLoader.Load (Application.loadedLevel);
				} else {
						for (int i = 0; i < bc.Length; i++) {		
								bc [i].enabled = true;
						}
						mmc.enabled = true;
			gameObject.SetActive(false);
				}
	}
}
