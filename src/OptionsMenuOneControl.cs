/*
 * Represents one options row. It tracks the mouse over its rectangle to take the highlight from
 * OptionsMainController, and for rows flagged accept or cancel it turns a click or confirm key
 * into closing the options menu. Accept also raises the static PressedAccept event, so listeners
 * apply their settings before the wait and the close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class OptionsMenuOneControl : MonoBehaviour
{
	public delegate void PressedAcceptEventHandler();
	public static event PressedAcceptEventHandler PressedAccept;
	public bool pauseMenu;
	public bool selected;
	private RectTransform image;
	private OptionsMainController omc;
	/// <summary>
	/// Edge flag, so entering and leaving the rectangle each act once rather than every frame.
	/// </summary>
	private bool once;
	public int index;

	public bool accept, cancel;
	void Start()
	{
		image = GetComponent<RectTransform> ();
		omc = GetComponentInParent<OptionsMainController> ();
	}

	public bool isMouseOver()
	{
		Vector2 mousePos = Input.mousePosition;
		Vector3[] corners = new Vector3[4];
		image.GetWorldCorners (corners);
		// corners[0] is bottom-left and corners[2] is top-right. Left and bottom edges count as
		// inside while right and top don't, and the corners are compared directly with the
		// screen-pixel mouse position.
		if (mousePos.x >= corners [0].x && mousePos.x < corners [2].x && mousePos.y >= corners [0].y && mousePos.y < corners [2].y)
			return true;
		else
			return false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (isMouseOver () && !once)
		{
			omc.selectable = false;
			omc.DeselectAll ();
			omc.Hover (index);
			once = true;
		}
		else if (!isMouseOver () && once)
		{
			omc.selectable = true;
			omc.UnHover (index);
			once = false;
		}
		// cancel takes precedence when both flags are set.
		if (cancel)
		{
			if (isMouseOver () && Input.GetMouseButtonDown (0))
			{
				DiscardChangesFromButton ();
			}
			if (selected)
			{
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0)
					|| Input.GetKeyDown(KeyCode.JoystickButton2))
				{
					DiscardChangesFromButton ();
				}
			}
		}
		else if (accept)
		{
			if (isMouseOver () && Input.GetMouseButtonDown (0))
			{
				CoroutineManager.Core.startCoroutine (OnPressedAccept ());
			}
			if (selected)
			{
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0)
					|| Input.GetKeyDown(KeyCode.JoystickButton2))
				{
					CoroutineManager.Core.startCoroutine (OnPressedAccept ());
				}
			}
		}
	}

	public void DiscardChangesFromButton()
	{
		// Pause menu: disabling the controller's object restores the pause list through its
		// OnDisable. Title screen: OptionsMenuActivate hides the menu on its next Update.
		if (pauseMenu)
			omc.gameObject.SetActive (false);
		else
			OptionsMenuActivate.optionsActive = false;
	}

	void OnDisable()
	{
		omc.UnHover (index);
	}

	public IEnumerator OnPressedAccept()
	{
		// Subscribers run synchronously here, before any wait.
		if (PressedAccept != null)
			PressedAccept ();		
		if (pauseMenu)
		{
			// Real time, since game time stands still while the game is paused.
			yield return new WaitForSecondsRealtime(0.25f);
			omc.gameObject.SetActive (false);
		}
		else
		{
			// Yielding a plain number suspends the coroutine for a frame.
			yield return 0.10f;
			OptionsMenuActivate.optionsActive = false;
		}
	}
}
