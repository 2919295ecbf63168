/*
 * Destroys its GameObject time seconds after Start, with the wait started through
 * CoroutineManager.Core.
 */
using UnityEngine;
using System.Collections;

public class SelfDestruct : MonoBehaviour 
{
	public float time;

	void Start () 
	{
		CoroutineManager.Core.startCoroutine(Destruction());
	}
	
	IEnumerator Destruction()
	{
		yield return new WaitForSeconds(time);
		Destroy (this.gameObject);
	}
}
