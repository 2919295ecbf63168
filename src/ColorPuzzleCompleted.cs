/*
 * On CompletedPuzzle, tweens each direct child to green over one second and sets completedPuzzle,
 * which ColorPuzzleDoor polls.
 */
using UnityEngine;

public class ColorPuzzleCompleted : MonoBehaviour
{
	public bool completedPuzzle;

	// Use this for initialization
	void Start ()
	{
		ColorBallsListener.CompletedPuzzle += ActivateBalls;
	}
	
	void ActivateBalls()
	{
		foreach(Transform child in transform)
		{
			iTween.ColorTo(child.gameObject, iTween.Hash("color", Color.green, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
		}

		completedPuzzle = true;
	}

	void OnDisable()
	{
		ColorBallsListener.CompletedPuzzle -= ActivateBalls;
	}
}
