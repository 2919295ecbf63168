using UnityEngine;
using System.Collections;

/// <summary>
/// Fires the lasers one by one in array order and wraps around without end.
/// </summary>
public class SequenceLasers : MonoBehaviour
{
    public LaserController[] lasers;

    private int counter;
    private int maxCounter;
    
    public bool loop;
    private float timeElapsed;
    public float delayBetween;

	// Use this for initialization
	void Start () 
    {
        maxCounter = lasers.Length;
        CoroutineManager.Core.startCoroutine(FireLaser());
	}

    /// <summary>
    /// Under CoroutineManager a float yield waits that many seconds, so delayBetween sets the
    /// spacing; an empty lasers array throws on the first Fire.
    /// </summary>
    IEnumerator FireLaser() 
    {
        yield return delayBetween;
        lasers[counter].Fire();
        counter++;
        if (counter >= maxCounter)
            counter = 0;
        // Each call starts the next one, so the chain runs for good, even when loop is false.
        CoroutineManager.Core.startCoroutine(FireLaser());
        
    }
}
