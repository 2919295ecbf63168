/*
 * Spawns a rubble prefab at this object's height at repeating intervals, each time at a random x
 * between the object's position and half the width of its BoxCollider2D. Each Generate run starts
 * the next one, so spawning never stops.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/GenerateRubble")]
public class GenerateRubble : MonoBehaviour
{
    public GameObject rubble;
    BoxCollider2D col;
    float width;

	// Use this for initialization
	void Start ()
    {
        col = GetComponent<BoxCollider2D>();
        // For a collider 4 units wide this gives 2, so rubble appears between x and x + 2.
        width = col.bounds.size.x * 0.5f;
        CoroutineManager.Core.startCoroutine(Generate());
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    IEnumerator Generate()
    {
        yield return Random.Range(1f, 2f);
        Instantiate(rubble, new Vector3(Random.Range(transform.position.x, transform.position.x + width), transform.position.y, transform.position.z), Quaternion.identity);
        CoroutineManager.Core.startCoroutine(Generate());
    }
}
