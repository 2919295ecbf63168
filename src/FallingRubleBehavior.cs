/*
 * A rubble piece that moves down 0.03 units per physics step while its sprite color is lerped
 * toward a transparent color, and that is destroyed by a coroutine started at Start.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FallingRubleBehavior")]
public class FallingRubleBehavior : MonoBehaviour
{
    float randomRotateSpeed;
    SpriteRenderer spr;

	// Use this for initialization
	void Start ()
    {
        randomRotateSpeed = Random.Range(0, 3);
        randomRotateSpeed = Random.Range(0, 3);
        spr = GetComponent<SpriteRenderer>();
        CoroutineManager.Core.startCoroutine(Destroy());
	}
	
	void FixedUpdate ()
    {
        // Translate works in local space by default, so a rotated piece falls along its own down
        // axis.
        transform.Translate(new Vector3(0, -0.03f, 0));
        spr.color = Color.Lerp(spr.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime * 2f);
    }

    IEnumerator Destroy()
    {
        yield return 3f;
        Destroy(gameObject);
    }
}
