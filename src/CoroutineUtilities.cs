/*
 * Waits the given number of real seconds, ignoring time scale, by yielding each frame until that
 * deadline passes.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtilities
{

	static public IEnumerator WaitForRealTime(float delay)
	{
		while(true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while(Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}

}
