/*
 * Handles physics for a box. When the box touches water, a chain of two coroutines emits a
 * particle burst, lets Update fade the sprite to transparent white, and then destroys the object.
 * While the box collides with something it becomes that object's child, so it moves with it, and
 * it is unparented on any collision exit.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Scripts/Global/Environment/BoxCheat")]
public class BoxCheat : MonoBehaviour {
    private Rigidbody2D rb;
    private Collider2D col;
    public ParticleSystem waterDeath;

    private bool startFading;

	void Start () {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();

        
	}
	
	void Update () {
        if (rb != null) {
            if (rb.velocity == Vector2.zero) {
                col.offset += new Vector2(0.1f, 0);
                col.offset -= new Vector2(0.1f, 0);
            }
        }

        if (startFading) {
            // Each frame closes a share of the gap to alpha 0 equal to deltaTime times 10, about a
            // sixth at 60 fps, so the fade eases out rather than running linearly.
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255,255,255,0), Time.deltaTime * 10);
        }
	}

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "water") {
            CoroutineManager.Core.startCoroutine(DieBox());
        }
    }

    void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject != null) {
            transform.SetParent(col.gameObject.transform);
        }
    }

    void OnCollisionExit2D(Collision2D col) {
        // Any exit clears the parent, even while the box still touches another object.
        transform.SetParent(null);
    }

    IEnumerator DieBox() {
        yield return 0.8f;

        waterDeath.Emit(200);
        startFading = true;

        CoroutineManager.Core.startCoroutine(DestroyBox());
    }

    IEnumerator DestroyBox() {
        yield return 2.2f;

        Destroy(gameObject);
    }
}
