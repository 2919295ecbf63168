/*
 * Keeps spawning a randomly chosen cloud prefab at this position; each coroutine ends by starting
 * the next one.
 */
using UnityEngine;
using System.Collections;

public class CloudGenerator : MonoBehaviour {

    public GameObject[] clouds;

	void Start () {
        CoroutineManager.Core.startCoroutine(GenerateCloud());
    }
	
	void Update () {
	    
	}

    IEnumerator GenerateCloud ()
    {
        yield return Random.Range(10f, 15f);

        // The int Random.Range excludes its maximum, so the index runs from 0 to Length-1; an
        // empty clouds array throws.
        Instantiate(clouds[Random.Range(0, clouds.Length)], transform.position, Quaternion.identity);

        CoroutineManager.Core.startCoroutine(GenerateCloud());
    }
}
