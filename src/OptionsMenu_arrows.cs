/*
 * Turns a pointer-hovered arrow image into a previous or next step for one option setting. Enter
 * enlarges it to 1.25 and tints it, and exit restores it. A left click while over it calls the
 * matching method on the Options_ component found on this object or its parents, choosing previous
 * or down when left is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OptionsMenu_arrows : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler 
{
	public Color color;
	public bool left;
	private bool isOver;
	public bool resolution;
	public bool fullscreen;
	public bool display;
	public bool audio;
	public bool language;
	public void OnPointerEnter(PointerEventData eventData)
	{
		isOver = true;
		transform.localScale = new Vector3 (1.25f, 1.25f, 1.25f);
		GetComponent<Image>().color = color;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		isOver = false;
		transform.localScale = new Vector3 (1f, 1f, 1f);
		GetComponent<Image>().color = Color.white;
	}

	void Update()
	{
		if (isOver)
			if (Input.GetMouseButtonDown (0))
			{
				// Flags are checked independently, so an arrow with several flags set drives each
				// of those settings.
				if (resolution)
				{
					if (left)
						GetComponentInParent<Options_resolution> ().PreviousResolution ();
					else
						GetComponentInParent<Options_resolution> ().NextResolution ();
				}
				if (fullscreen)
				{
					// Fullscreen has only two states, so both arrows toggle.
					if (left)
						GetComponentInParent<Options_Fullscreen> ().Toggle ();
					else
						GetComponentInParent<Options_Fullscreen> ().Toggle ();
				}
				if (display)
				{
					if (left)
						GetComponentInParent<Options_display> ().PreviousDisplay ();
					else
						GetComponentInParent<Options_display> ().NextDisplay ();
				}
				if (audio)
				{
					if (left)
						GetComponentInParent<Options_audio> ().VolumeDown ();
					else
						GetComponentInParent<Options_audio> ().VolumeUp ();
				}
				if (language)
				{
					if (left)
						GetComponentInParent<Options_language> ().PreviousLanguage ();
					else
						GetComponentInParent<Options_language> ().NextLanguage ();
				}
			}
	}
}
