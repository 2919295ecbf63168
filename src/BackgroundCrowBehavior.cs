using UnityEngine;
using System.Collections;

/// <summary>
/// Background crow that flies sideways and removes itself after its timer.
/// </summary>
public class BackgroundCrowBehavior : MonoBehaviour {

    private float speed;
    private float randomSize;

	void Start () {
        speed = Random.Range(1f, 2.2f);

        CoroutineManager.Core.startCoroutine(Die());

        randomSize = Random.Range(0.06277751f, 0.11f); randomSize = Random.Range(0.06277751f, 0.11f);
        transform.localScale = new Vector3(randomSize, randomSize, 0);
    }
	
	void Update () {
	    // rotation.y is a quaternion part and never 179, so every crow takes the else branch;
	    // Translate moves in the crow's own space, so a crow the spawner turns 179 degrees flies left.
	    if (transform.rotation.y == 179f)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        } else
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
	}

    IEnumerator Die()
    {
        yield return 45f;
        Destroy(gameObject);
    }
}
