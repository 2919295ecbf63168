using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns a random cloud prefab at this position, then schedules the next one.
/// </summary>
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

        // The integer upper bound is exclusive, so the last entry in clouds is never picked.
        Instantiate(clouds[Random.Range(0, clouds.Length - 1)], transform.position, Quaternion.identity);

        CoroutineManager.Core.startCoroutine(GenerateCloud());
    }
}
