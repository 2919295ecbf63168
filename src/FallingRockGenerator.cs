using UnityEngine;
using System.Collections;

public class FallingRockGenerator : MonoBehaviour {

	public float minDelay, maxDelay;
	public GameObject rock;

	// Use this for initialization
	void Start () {
	
		CoroutineManager.Core.startCoroutine(SpawnRock());



	}
	
	// Update is called once per frame
	void Update () {
	


	

	
		
	}

	/// <summary>
	/// Each call waits a random delay, spawns one rock, then schedules itself, so spawning never
	/// stops while this object exists, even if it is turned off.
	/// </summary>
	IEnumerator SpawnRock()
	{
		yield return new WaitForSeconds(Random.Range(minDelay,maxDelay));
		Instantiate(rock,transform.position,Quaternion.identity);
		CoroutineManager.Core.startCoroutine(SpawnRock());


	}
}
