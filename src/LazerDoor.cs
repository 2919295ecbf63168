/*
 * Raises toward yOffset above its start while the final laser sprite referenced by fll is enabled,
 * and returns otherwise, covering a deltaTime*2 fraction of the remaining gap each physics step.
 */
using UnityEngine;

public class LazerDoor : MonoBehaviour 
{
	public FinalLaserLit fll;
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
		if(fll.finalLaser.enabled)
		{
			transform.position = Vector3.Lerp(transform.position, finalPos, Time.deltaTime*2);
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, originalPos, Time.deltaTime*2);
		}
	}
}
