/*
 * Every frame, shows the back sprite while GamepadChecker reports a gamepad and the escape sprite
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeOrBackButton : MonoBehaviour {

	public Sprite escape, back;
	private Image img;

	void Start()
	{
		img = GetComponent<Image>();
	}

	// Update is called once per frame
	void Update () {
		if (GamepadChecker.GamepadConnected) 
		{
			img.sprite = back;
		} else 
		{
			img.sprite = escape;
		}
	}
}
