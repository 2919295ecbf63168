/*
 * Repeatedly waits on delay and spawns a box at this position only when the previous box no longer
 * exists, marking each box's PickableObject so it does not respawn itself.
 */
using UnityEngine;
using System.Collections;

public class TimedBoxGeneration : MonoBehaviour 
{
	public float delay;
	public GameObject box;
	private GameObject currentBox;
	
	void Start () 
	{
		CoroutineManager.Core.startCoroutine(Generate ());
	}
	
	IEnumerator Generate()
	{
		yield return delay;

		// Unity's overloaded null check treats a destroyed box as null, so a new one appears after
		// it is destroyed.
		if(currentBox == null)
			currentBox = Instantiate(box, transform.position, box.transform.rotation) as GameObject;
		
		if(currentBox.GetComponent<PickableObject>() != null)
		{
			currentBox.GetComponent<PickableObject>().dontRespawn = true;
		}
		
		CoroutineManager.Core.startCoroutine(Generate ());
	}
}
