/*
 * Toggles the pause menu with Escape or joystick button 7. Pausing stops time, pauses audio, shows
 * the cursor and turns on menu controls, and unpausing reverses all of it. Other code can request
 * an unpause through the static unpause flag, which Update handles and then clears.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour 
{
	public GameObject elements;
	public GameObject optionsMenu;

	ButtonControls[] bcArray;

	public static bool paused;
	/// <summary>
	/// Restored on unpause, so a time scale in use before pausing, such as 0.5, returns as it was
	/// instead of being forced back to 1.
	/// </summary>
	float savedTimeScale;

	public static bool unpause;

	bool pressedAnything = false;

	// Use this for initialization
	void Start () 
	{
		AudioListener.pause = false;
		Cursor.visible = false;
		this.GetComponent<MainMenuControls>().enabled = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (this.optionsMenu.activeSelf) 
		{
			// While the options menu is open, Escape is ignored here, so the game cannot unpause
			// underneath it.
			return;
		}

		if (Input.GetKeyDown("escape") || Input.GetKeyDown(KeyCode.JoystickButton7))
		{
			if (!PauseGame.paused)
			{
				// Escape also closes an open note, so it does not pause the game then.
				if (!PaperInteract.noteShown)
				{
					PauseGame.paused = true;
					this.Pause();
				}
			}
			else 
			{
				PauseGame.paused = false;
				this.UnPauseGame();
			}	
		}

		if (PauseGame.unpause) 
		{
			PauseGame.paused = false;
			this.UnPauseGame();
			PauseGame.unpause = false;
		}
	}

	void Pause() 
	{
		Cursor.visible = true;
		this.savedTimeScale = Time.timeScale;
		this.GetComponent<MainMenuControls>().enabled = true;
		Time.timeScale = 0;
		AudioListener.pause = true;

		this.elements.SetActive(true);
	}

	void UnPauseGame()
	{
		Cursor.visible = false;
		Time.timeScale = savedTimeScale;
		this.GetComponent<MainMenuControls>().enabled = false;
		AudioListener.pause = false;

		this.elements.SetActive(false);
		// Also closes the options menu in case unpausing came through the static flag.
		this.optionsMenu.SetActive(false);
	}
}
