/*
 * Represents one ball of the color puzzle. Every switch press reaches every ball through the
 * static SwitchStepped event, but only the ball whose index equals ColorBallsListener.times tweens
 * to the pressed color and records it. Finishing that tween raises the static FinishedColoring
 * event, and ResetPuzzle tweens the ball back to its starting color.
 */
using UnityEngine;
using System.Collections;

public class ColorBallBehaviour : MonoBehaviour
{

	public int index;
	public delegate void FinishedColoringEventHandler();
	public static FinishedColoringEventHandler FinishedColoring;
	public Color paintedColor;

	private Color startColor;

	// Use this for initialization
	void Start ()
	{
		startColor = GetComponent<SpriteRenderer>().color;

		ColorButtonSwitch.SwitchStepped += ChangeColor;
		ColorBallsListener.ResetPuzzle += ResetColor;
	}

	void ChangeColor(Color color)
	{
		CoroutineManager.Core.startCoroutine(ColorIt(color));
	}

	IEnumerator ColorIt(Color color)
	{
		// times is read after the yield, so the value does not depend on whether IncreaseTimes
		// handled the same press before or after this handler. On the first press times goes from
		// 0 to 1, so the ball with index 1 is colored.
		yield return 0.01f;

		if(ColorBallsListener.times == index)
		{
			iTween.ColorTo(gameObject, iTween.Hash("color", color, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "OnFinishedColoring", "oncompletetarget", gameObject));
			paintedColor = color;
		}
	}

	void ResetColor()
	{
		iTween.ColorTo(gameObject, iTween.Hash("color", startColor, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
		paintedColor = startColor;
	}

	void OnFinishedColoring()
	{
		if(FinishedColoring != null)
		{
			FinishedColoring();
		}
	}

	/// <summary>
	/// Unsubscribing from the static events stops disabled balls from being colored or reset.
	/// </summary>
	void OnDisable()
	{
		ColorButtonSwitch.SwitchStepped -= ChangeColor;
		ColorBallsListener.ResetPuzzle -= ResetColor;
	}
}
