/*
 * Holds a pending fullscreen choice as the label text and applies it to Screen.fullScreen only on
 * request. Start and OnEnable write the label from the current screen state, so an unapplied
 * toggle is dropped when the object is re-enabled. Toggle flips the label and SetFullscreen reads
 * it back. SetFullscreen runs on the static PressedAccept event, on a confirm key while this row
 * is selected, and from the accept-changes prompt. The language helpers repeat the same read, flip
 * and apply steps with per-language labels chosen by the Language preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Options_Fullscreen : MonoBehaviour 
{
	private Text text;
	/// <summary>
	/// Row whose selected flag gates keyboard and stick input here.
	/// </summary>
	public OptionsMenuOneControl omoc;
	private bool gamepadUp, gamepadDown, gamepadLeft, gamepadRight;
	private bool canPadRegister = true;

	// Use this for initialization
	void Start () 
	{
		text = GetComponent<Text> ();
		if (Screen.fullScreen)
			text.text = "Fullscreen";
		else
			text.text = "Windowed";
		// Subscribed in Start and removed only in OnDestroy, so the handler stays on the static
		// event while the object is disabled.
		OptionsMenuOneControl.PressedAccept += SetFullscreen;
	}

	void OnEnable()
	{
		// OnEnable runs before Start on the first enable, so the Text is fetched here as well.
		text = GetComponent<Text> ();
		if (Screen.fullScreen)
			text.text = "Fullscreen";
		else
			text.text = "Windowed";
	}

	void OnDestroy()
	{
		OptionsMenuOneControl.PressedAccept -= SetFullscreen;
	}

	public void Toggle()
	{
		// Only the English label is matched; any other text flips to "Fullscreen".
		if (text.text == "Fullscreen")
			text.text = "Windowed";
		else
			text.text = "Fullscreen";
	}

	public void SetFullscreen()
	{
		// Any text other than exactly "Fullscreen" applies windowed mode.
		if (text.text == "Fullscreen")
			Screen.fullScreen = true;
		else
			Screen.fullScreen = false;
	}
	void Update()
	{
		GamepadRead ();
		if (omoc.selected)
		{
			// With two states direction doesn't matter: any left or right input flips the label.
			if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.D)
				|| Input.GetKeyDown(KeyCode.RightArrow) || gamepadLeft || gamepadRight)
			{
							Toggle ();
				gamepadLeft = false;
				gamepadRight = false;
			}
			// Enter, E or button 0 applies the label at once; button 2, which the row's own
			// confirm check accepts, is not included here.
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0))
			{
				SetFullscreen ();
			}
		}
	}

	private void GamepadRead()
	{
		if (canPadRegister && GamepadChecker.GamepadConnected)
		{
			// Same reading as the options controller: a 0.5 dead zone, vertical before horizontal,
			// and an up or down push clears pending sideways flags.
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
		// Another push is accepted only after the 0.2 wait finishes.
		yield return CoroutineManager.Core.startCoroutine (CoroutineUtilities.WaitForRealTime (0.2f));
		canPadRegister = true;
	}

	private void SetTextLanguages()
	{
		// A missing preference reads as English; an unrecognised value prints a message and leaves
		// the label unchanged.
		string lang = PlayerPrefs.GetString ("Language", "English");
		switch (lang)
		{
			#region ENGLISH
		case "English":
			if (Screen.fullScreen)
				text.text = "Fullscreen";
			else
				text.text = "Windowed";
			break;
			#endregion
			#region CHINESE
		case "Simplified Chinese":
			if (Screen.fullScreen)
				text.text = "全屏";
			else
				text.text = "窗口化";
			break;
			#endregion
			#region FRENCH
		case "French":
			if (Screen.fullScreen)
				text.text = "Plein écran";
			else
				text.text = "Fenêtré";
			break;
			#endregion
			#region GERMAN
		case "German":
			if (Screen.fullScreen)
				text.text = "Vollbildschirm";
			else
				text.text = "Fensteransicht";
			break;
			#endregion
			#region RUSSIAN
		case "Russian":
			if (Screen.fullScreen)
				text.text = "Полноэкранный";
			else
				text.text = "Оконный";
			break;
			#endregion
		default:
			print ("Problem with language selection");
			break;
		}
	}

	private void ToggleLanguages()
	{
		// Flips between the two labels of the current language; text matching neither becomes that
		// language's fullscreen label.
		string lang = PlayerPrefs.GetString ("Language", "English");
		switch (lang)
		{
			#region ENGLISH
		case "English":
			if (text.text == "Fullscreen")
				text.text = "Windowed";
			else
				text.text = "Fullscreen";
			break;
			#endregion
			#region CHINESE
		case "Simplified Chinese":
			if (text.text == "全屏")
				text.text = "窗口化";
			else
				text.text = "全屏";
			break;
			#endregion
			#region FRENCH
		case "French":
			if (text.text == "Plein écran")
				text.text = "Fenêtré";
			else
				text.text = "Plein écran";
			break;
			#endregion
			#region GERMAN
		case "German":
			if (text.text == "Vollbildschirm")
				text.text = "Fensteransicht";
			else
				text.text = "Vollbildschirm";
			break;
			#endregion
			#region RUSSIAN
		case "Russian":
			if (text.text == "Полноэкранный")
				text.text = "Оконный";
			else
				text.text = "Полноэкранный";
			break;
			#endregion
		default:
			print ("Problem with language selection");
			break;
		}
	}

	private void SetFullscreenLanguages()
	{
		// Applies fullscreen when the label equals the current language's fullscreen word and
		// windowed otherwise, then rewrites the label from Screen.fullScreen.
		string lang = PlayerPrefs.GetString ("Language", "English");
		switch (lang)
		{
			#region ENGLISH
		case "English":
			if (text.text == "Fullscreen")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
			#endregion
			#region CHINESE
		case "Simplified Chinese":
			if (text.text == "全屏")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
			#endregion
			#region FRENCH
		case "French":
			if (text.text == "Plein écran")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
			#endregion
			#region GERMAN
		case "German":
			if (text.text == "Vollbildschirm")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
			#endregion
			#region RUSSIAN
		case "Russian":
			if (text.text == "Полноэкранный")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
			#endregion
		default:
			print ("Problem with language selection");
			break;
		}
		SetTextLanguages ();
	}
}
