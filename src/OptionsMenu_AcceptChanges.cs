/*
 * Chooses between yes and no by which of two images is enabled, then applies or drops the
 * resolution, fullscreen and display changes. While it is shown, OptionsMainController and the
 * listed rows are disabled. Both outcomes re-enable them before hiding the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/no prompt for display changes; each time it is shown the options list and its entries are
/// disabled.
/// </summary>
public class OptionsMenu_AcceptChanges : MonoBehaviour 
{
	public Image yes, no;
	private OptionsMainController omc;
	public OptionsMenuOneControl[] omoc;
	public Options_resolution resolution;
	public Options_Fullscreen fullscreen;
	public Options_display display;

	// Use this for initialization
	void OnEnable () 
	{
		yes.enabled = true;
		// Yes is the default choice each time the prompt opens.
		no.enabled = false;
		omc = GetComponentInParent<OptionsMainController> ();
		omc.enabled = false;
		for (int i = 0; i < omoc.Length; i++)
		{
			omoc [i].enabled = false;
		}
	}
	
	void Update ()
	{
		// Any horizontal deflection picks a side: positive means no, negative means yes.
		if (Input.GetAxis("Horizontal") > 0)
		{
			yes.enabled = false;
			no.enabled = true;
		}
		if (Input.GetAxis("Horizontal") < 0)
		{
			yes.enabled = true;
			no.enabled = false;
		}
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0)
			|| Input.GetKeyDown(KeyCode.JoystickButton2))
		{
			Clicked ();
		}
	}

	public void Clicked()
	{
		// The enabled image is the only record of the choice.
		if (yes.enabled)
			AcceptChanges ();
		else
			DiscardChanges ();
	}

	private void AcceptChanges()
	{
		resolution.SetCurrentResolution ();
		fullscreen.SetFullscreen ();
		display.SelectDisplay ();
		omc.enabled = true;
		for (int i = 0; i < omoc.Length; i++)
		{
			omoc [i].enabled = true;
		}
		gameObject.SetActive (false);
	}

	private void DiscardChanges()
	{
		omc.enabled = true;
		gameObject.SetActive (false);
		// Clearing the static flag closes the whole options menu, not only the prompt.
		OptionsMenuActivate.optionsActive = false;
		for (int i = 0; i < omoc.Length; i++)
		{
			omoc [i].enabled = true;
		}
	}
}
