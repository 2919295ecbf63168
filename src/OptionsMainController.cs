/*
 * Runs keyboard and gamepad navigation over the options rows, highlighting one
 * OptionsMenuOneControl at a time by tweening its Image alpha. Enabling the object hides the main
 * menu's elements and restarts the cursor at row 0; disabling it shows them again. A row sets
 * selectable false while the mouse is over it, which suspends keyboard and stick movement here. On
 * the pause menu, Escape or joystick button 7 closes the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionsMainController : MonoBehaviour
{
	public bool pauseMenu;
	public GameObject menuElements;
	public GameObject[] elements;

	private OptionsMenuOneControl[] controls;
	/// <summary>
	/// Cleared by OptionsMenuOneControl while the mouse is over a row, so mouse and keys don't both
	/// move the highlight.
	/// </summary>
	public bool selectable;
	private int currentHovered;
	private bool firstTime;
	private bool gamepadUp, gamepadDown, gamepadLeft, gamepadRight;
	private bool canPadRegister = true;

	void Start()
	{
		controls = new OptionsMenuOneControl[elements.Length];
		for (int i = 0; i < elements.Length; i++)
		{
			controls [i] = elements [i].GetComponent<OptionsMenuOneControl> ();
			controls [i].selected = false;
			// Rows start transparent; the tween in Hover raises alpha to show the highlight.
			elements [i].GetComponent<Image> ().color = new Color32 (255, 255, 255, 0);
		}
		DeselectAll ();
		selectable = true;
	}

	void OnEnable()
	{
		// Reset so that the first Update after every enable highlights row 0.
		firstTime = false;
		selectable = true;
		menuElements.SetActive (false);
	}

	void OnDisable()
	{
		menuElements.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		GamepadRead ();
		if (!selectable)
			return;
		if (!firstTime)
		{
			// Row 0 is highlighted without waiting for input, and no move happens that frame.
			Hover (0);
			firstTime = true;
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || gamepadDown)
			{
				// At either end the cursor stays put, but the flag is still cleared below so it
				// doesn't linger.
				if (currentHovered != elements.Length - 1)
				{
					UnHover (currentHovered);
					Hover (currentHovered + 1);
					gamepadLeft = false;
					gamepadRight = false;
				}
				gamepadDown = false;
			}
			if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || gamepadUp)
			{
				if (currentHovered != 0)
				{
					UnHover (currentHovered);
					Hover (currentHovered - 1);
					gamepadLeft = false;
					gamepadRight = false;
				}
				gamepadUp = false;
			}
		}
		if (pauseMenu)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7))
				gameObject.SetActive (false);
		}
	}

	public void Hover(int controlIndex)
	{
		currentHovered = controlIndex;
		controls [controlIndex].selected = true;
		// Alpha tweens to 1 over 0.02 s with ignoretimescale, so the highlight still animates when
		// Time.timeScale is zero.
		iTween.ColorTo(elements[controlIndex], iTween.Hash("a", 1, "time", 0.02f, "easetype", iTween.EaseType.easeInOutQuad, "ignoretimescale", true));
	}

	public void UnHover(int controlIndex)
	{
		controls [controlIndex].selected = false;
		iTween.ColorTo(elements[controlIndex], iTween.Hash("a", 0, "time", 0.02f, "easetype", iTween.EaseType.easeInOutQuad, "ignoretimescale", true));
	}

	public void DeselectAll()
	{
		for (int i = 0; i < elements.Length; i++)
			UnHover (i);
	}

	private void GamepadRead()
	{
		if (canPadRegister && GamepadChecker.GamepadConnected)
		{
			// The 0.5 dead zone ignores small stick deflection. Up or down also clears pending
			// sideways flags, and the 0.2 wait limits a held stick to about one step per lockout.
			if (Input.GetAxis ("Vertical") > 0.5f)
			{
				gamepadUp = true;
				gamepadLeft = false;
				gamepadRight = false;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Vertical") < -0.5f)
			{
				gamepadDown = true;
				gamepadLeft = false;
				gamepadRight = false;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Horizontal") > 0.5f)
			{
				gamepadRight = true;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Horizontal") < -0.5f)
			{
				gamepadLeft = true;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
		}
	}

	private IEnumerator GamepadDelay()
	{
		yield return CoroutineManager.Core.startCoroutine (CoroutineUtilities.WaitForRealTime (0.2f));
		canPadRegister = true;
	}
}
