/*
 * Spawns a crow at a random height offset between -1 and 1.1, then starts the next spawn
 * coroutine. With side 1 the crow keeps the identity rotation. With any other value it is turned
 * 179 degrees about y, so its local right points almost straight left.
 */
using UnityEngine;
using System.Collections;

public class CrowSpawner : MonoBehaviour {

    public float side;
    public GameObject crowPrefab;

	void Start () {
	    CoroutineManager.Core.startCoroutine(SpawnCrow());
	}
	
	void Update () {
	
	}

    IEnumerator SpawnCrow()
    {
        yield return Random.Range(5f, 10f);

        if (side == 1)
        {
            Instantiate(crowPrefab, transform.position + new Vector3(0, Random.Range(-1f, 1.1f), 0), Quaternion.identity);
        } else
        {
            Instantiate(crowPrefab, transform.position + new Vector3(0, Random.Range(-1f, 1.1f), 0), Quaternion.Euler(new Vector3(0, 179, 0)));
        }

        CoroutineManager.Core.startCoroutine(SpawnCrow());
    }
}
