/*
 * Slides toward a point yOffset above its start while cpc reports the puzzle completed, and back
 * otherwise. Lerp with deltaTime*2 covers a fraction of the remaining distance each physics step,
 * so the motion eases out.
 */
using UnityEngine;

public class ColorPuzzleDoor : MonoBehaviour
{
	public ColorPuzzleCompleted cpc;
	public float yOffset;
	private Vector3 finalPos;
	private Vector3 originalPos;
	
	// Use this for initialization
	void Start ()
	{
		originalPos = transform.position;
		finalPos = originalPos + new Vector3(0,yOffset,0);
	}
	
	void FixedUpdate()
	{
		if(cpc.completedPuzzle)
		{
			transform.position = Vector3.Lerp(transform.position, finalPos, Time.deltaTime*2);
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, originalPos, Time.deltaTime*2);
		}
	}
}
