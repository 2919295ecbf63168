/*
 * Drives a keyboard and gamepad cursor over a vertical list of menu buttons. It shows the
 * highlight by fading each button's Image alpha in or out, and calls ButtonControls.Click on
 * confirm. Each frame Update first turns stick pushes into one-shot flags. On the title screen it
 * then lets left and right move focus to the OptionsMenuActivate button, and stands aside while
 * that button is hovered. The static selectable flag and firstTime decide whether a frame only
 * resets highlights, waits for the first vertical input, or moves the cursor. Hover, UnHover and
 * DeselectAll set a single fade-in index and a single fade-out index, which the end of Update
 * animates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuControls : MonoBehaviour, IMenuControls
{
	/// <summary>
	/// When set, an open options menu suspends all input here, and the first highlight goes to
	/// entry 0 without waiting for input.
	/// </summary>
	public bool pauseMenu;
	public GameObject[] elements;
	public OptionsMenuActivate oma;

	/// <summary>
	/// Parallel to elements: controls[i] and hovers[i] both come from elements[i], so every element
	/// needs a ButtonControls and an Image.
	/// </summary>
	private ButtonControls[] controls;
	private Image[] hovers;
	private bool firstTime;
	private int currentHovered;
	/// <summary>
	/// Entry fading toward opaque; -1 means none, and Update checks for it before indexing.
	/// </summary>
	private int fadeInIndex;
	private int fadeOutIndex;
	/// <summary>
	/// Shared by every instance; while false, the next Update only resets highlights and then sets
	/// it true.
	/// </summary>
	public static bool selectable = false;
	private bool deselectOnce;
	public GameObject optionsMenu;
	/// <summary>
	/// One-shot stick flags, set by GamepadRead and cleared by the code that consumes them.
	/// </summary>
	private bool gamepadUp, gamepadDown, gamepadLeft, gamepadRight;
	private float timeElapsed;
	public GameObject areYouSure;
	private bool canPadRegister = true;

	// Use this for initialization
	void Start ()
	{
		controls = new ButtonControls[elements.Length];
		hovers = new Image[elements.Length];
		for (int i = 0; i < elements.Length; i++)
		{
			controls [i] = elements [i].GetComponent<ButtonControls> ();
			controls [i].selected = false;
			hovers [i] = elements [i].GetComponent<Image> ();
			// Every entry starts fully transparent, that is, unhighlighted.
			hovers [i].color = new Color32 (255, 255, 255, 0);
		}
	}

    // Update is called once per frame
    void Update()
    {
		GamepadRead ();
		#region PAUSE MENU
		if (pauseMenu)
        {
			// Returning before the fade step also freezes any fade in progress while the options
			// menu is open.
			if (optionsMenu.activeSelf)
				return;
        }
		#endregion
		#region TITLE SCREEN
        else
        {
			// While the are-you-sure prompt is visible, left and right no longer move focus to the
			// options button.
			if (!areYouSure.activeSelf)
			{
				#region TITLE SCREEN
				if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || gamepadRight)
				{
					oma.IsSelected();
					gamepadRight = false;
				}
				if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
				{
					oma.IsNotSelected();
					gamepadLeft = false;
				}
				// While the options button has focus, highlights are cleared once per visit rather
				// than every frame, and navigation and fading are skipped; deselectOnce resets as
				// soon as focus returns.
				if (oma.isOver)
				{
					if (!deselectOnce)
					{
						DeselectAll();
						deselectOnce = true;
					}
					return;
				}
				deselectOnce = false;
				#endregion
			}
        }
		#endregion
		#region DEFAULT
		// A false selectable lasts one frame: DeselectAll undoes any navigation done here and
		// clears firstTime, so the cursor restarts from the top.
		if (!selectable)
        {
			
			if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || gamepadDown)
			{
				if (currentHovered != elements.Length - 1)
				{
					Hover (currentHovered + 1);
					UnHover (currentHovered);
				}
				gamepadDown = false;
			}
			if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || gamepadUp)
			{
				if (currentHovered != 0)
				{
					Hover (currentHovered - 1);
					UnHover (currentHovered);
				}
				gamepadUp = false;
			}
			DeselectAll ();
			selectable = true;
			return;
		}
		if (!firstTime)
		{
			// On the title screen the first vertical input only highlights the top entry, or entry
			// 1 when entry 0's object is inactive.
			if (!pauseMenu)
			{
				if (Input.GetAxis ("Vertical") != 0)
				{
					if (elements [0].activeSelf)
						Hover (0);
					else
						Hover (1);
					firstTime = true;
					// The push that highlighted the entry doesn't also move on from it.
					gamepadDown = false;
					gamepadUp = false;
				}
			}
			else
			{
				Hover (0);
				firstTime = true;
			}
		}
		else
		{
			// Gamepad flags are cleared once read, also at either end where the cursor cannot move.
			if (Input.GetKeyDown (KeyCode.S) || Input.GetKeyDown (KeyCode.DownArrow) || gamepadDown)
			{
				if (currentHovered != elements.Length - 1)
				{
					UnHover (currentHovered);
					Hover (currentHovered + 1);
				}
				gamepadDown = false;
			}
			if (Input.GetKeyDown (KeyCode.W) || Input.GetKeyDown (KeyCode.UpArrow) || gamepadUp)
			{
				if (currentHovered != 0)
				{
					UnHover (currentHovered);
					Hover (currentHovered - 1);
				}
				gamepadUp = false;
			}
		}
		// Confirm acts on currentHovered even when nothing is highlighted, since DeselectAll
		// leaves that index unchanged.
		if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton2))
        {
			Select (currentHovered);	
		}
		if (fadeInIndex != -1)
		{
			// Lerp closes a fixed share of the remaining gap each frame. At 60 fps deltaTime is
			// about 0.0167, so t is about 0.05 here and 0.083 for the fade-out: an exponential
			// approach, not a fixed duration.
			hovers [fadeInIndex].color = Color.Lerp (hovers [fadeInIndex].color, new Color32 (255, 255, 255, 255), Time.deltaTime * 3);
		}
		hovers [fadeOutIndex].color = Color.Lerp (hovers [fadeOutIndex].color, new Color32 (255, 255, 255, 0), Time.deltaTime * 5);
		#endregion
	}

	/// <summary>
	/// Marks the entry selected and makes it the fade-in target; any earlier fade-in target stops
	/// animating wherever its alpha is.
	/// </summary>
	public void Hover(int controlIndex)
	{
		fadeInIndex = controlIndex;
		currentHovered = controlIndex;
		controls [controlIndex].selected = true;
	}

	/// <summary>
	/// Only records the fade-out target and clears selected; the alpha changes later, in Update.
	/// </summary>
	public void UnHover(int controlIndex)
	{
		fadeOutIndex = controlIndex;
		controls [controlIndex].selected = false;
	}

	public void Select(int controlIndex)
	{
		controls [controlIndex].Click ();
	}

	public void DeselectAll()
	{
		firstTime = false;
		fadeInIndex = -1;
		// The loop overwrites this and leaves fadeOutIndex at the last element; 0 stands only for
		// an empty list.
		fadeOutIndex = 0;
		for (int i = 0; i < elements.Length; i++)
			UnHover (i);
	}

	void OnDisable()
	{
		// Disabling the component, as OptionsMenuActivate does on the pause menu, leaves every
		// entry deselected.
		DeselectAll ();
	}

	private void GamepadRead()
	{
		// Any nonzero axis counts, with vertical checked before horizontal. Each push starts a
		// lockout, so a held stick repeats only after the delay.
		if (canPadRegister && GamepadChecker.GamepadConnected)
		{
			if (Input.GetAxis ("Vertical") > 0)
			{
				gamepadUp = true;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Vertical") < 0)
			{
				gamepadDown = true;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Horizontal") > 0)
			{
				gamepadRight = true;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Horizontal") < 0)
			{
				gamepadLeft = true;
				canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
		}
	}

	private IEnumerator GamepadDelay()
	{
		// Waits on CoroutineUtilities.WaitForRealTime(0.2f) through CoroutineManager before
		// another push is accepted.
		yield return CoroutineManager.Core.startCoroutine (CoroutineUtilities.WaitForRealTime (0.2f));
		canPadRegister = true;
	}
}
