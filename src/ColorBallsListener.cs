/*
 * Counts switch presses in the static times. On the sixth press it raises FinishedPuzzle so each
 * ColorPuzzleChecker can add to the static finished. It then waits and either raises
 * CompletedPuzzle when finished reached 3, or raises ResetPuzzle and zeroes both counters.
 */
using UnityEngine;
using System.Collections;

public class ColorBallsListener : MonoBehaviour
{
	public static int times = 0;
	public static int finished;
	public delegate void FinishedPuzzleEventHandler();
	public delegate void ResetPuzzleEventHandler();
	public delegate void CompletedPuzzleEventHandler();
	/// <summary>
	/// Unlike the two static events, this is an instance event, so checkers subscribe through the
	/// listener found in their parent.
	/// </summary>
	public event FinishedPuzzleEventHandler FinishedPuzzle;
	public static event ResetPuzzleEventHandler ResetPuzzle;
	public static event CompletedPuzzleEventHandler CompletedPuzzle;

	void Start ()
	{
		ColorButtonSwitch.SwitchStepped += IncreaseTimes;
		times = 0;
		finished = 0;
	}

	void IncreaseTimes(Color color)
	{
		// times stays at 6, and each further press while it is 6 starts another CheckFinished.
		if(times != 6)
			times ++;

		if(times == 6)
		{
			CoroutineManager.Core.startCoroutine(CheckFinished());
		}
	}

	IEnumerator CheckFinished()
	{
		yield return 0.3f;
		OnFinishedPuzzle();
		yield return 0.1f;
		
		// finished is incremented by checkers during FinishedPuzzle, and three passed checks
		// complete the puzzle.
		if(finished == 3)
		{
			OnCompletedPuzzle();
		}
		else
		{
			OnResetPuzzle();
			finished = 0;
			times = 0;
		}
	}

	void OnFinishedPuzzle()
	{
		if(FinishedPuzzle != null)
		{
			FinishedPuzzle();
		}
	}

	void OnResetPuzzle()
	{
		if(ResetPuzzle != null)
		{
			ResetPuzzle();
		}
	}

	void OnCompletedPuzzle()
	{
		if(CompletedPuzzle != null)
		{
			CompletedPuzzle();
		}
	}

	void OnDisable()
	{
		ColorButtonSwitch.SwitchStepped -= IncreaseTimes;
	}
}
