/*
 * Makes one rotating button the gateway to the options menu and keeps menu visibility in step with
 * the static optionsActive flag. Pointer enter and exit, or MainMenuControls' left and right keys,
 * call IsSelected and IsNotSelected to move focus between this button and the main list. Update
 * opens the options menu on confirm while hovered. Every frame it shows or hides the options menu
 * and the main menu from optionsActive, which other scripts clear to close it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OptionsMenuActivate : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public bool pauseMenu;
	private ConstantlyRotate cr;
	public Color overColor;
	public bool isOver;
	public static bool optionsActive;
	public GameObject optionsMenu;
	public GameObject mainMenuControls;
	public GameObject mainMenu;

	void Start()
	{
		cr = GetComponent<ConstantlyRotate> ();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		IsSelected ();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		IsNotSelected ();
	}

	public void IsSelected()
	{
		cr.left = false;
		cr.speed = 50;
		iTween.ScaleTo (gameObject, new Vector3 (1.2f, 1.2f, 1.2f), 0.3f);
		iTween.ColorTo (gameObject, overColor, 0.3f);
		mainMenuControls.GetComponent<MainMenuControls> ().DeselectAll ();
		// On the pause menu only the component is disabled, so its buttons stay visible; elsewhere
		// the whole object is hidden, though Update reactivates it while options are closed.
		if (pauseMenu)
			mainMenuControls.GetComponent<MainMenuControls> ().enabled = false;
		else
			mainMenuControls.SetActive (false);
		isOver = true;
	}

	public void IsNotSelected()
	{
		cr.left = true;
		cr.speed = 10;
		iTween.ScaleTo (gameObject, new Vector3 (1, 1, 1), 0.3f);
		iTween.ColorTo (gameObject, Color.white, 0.3f);
		mainMenuControls.SetActive (true);
		isOver = false;
	}

	void Update()
	{
		if (isOver)
		{
			if ((Input.GetMouseButtonDown (0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) 
				|| Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton2)) && !optionsActive)
			{
				optionsActive = true;
			}
			else if (Input.GetMouseButtonDown (0) && optionsActive)
			{
				optionsActive = false;
			}
		}
		if (optionsActive)
		{
			optionsMenu.SetActive (true);
			if (pauseMenu)
				mainMenuControls.GetComponent<MainMenuControls> ().enabled = false;
			else
			{
				mainMenuControls.SetActive (false);
				mainMenu.SetActive (false);
			}
			if (Input.GetKeyDown(KeyCode.Escape))
				optionsActive = false;
		}
		else
		{
			optionsMenu.SetActive (false);
			if (pauseMenu)
				mainMenuControls.GetComponent<MainMenuControls> ().enabled = true;
			else
			{
				mainMenu.SetActive (true);
				mainMenuControls.SetActive (true);
			}
		}
	}
}
