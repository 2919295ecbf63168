/*
 * Handles the explosion of a mine or small bomb. Explode hides the sprite and box collider, turns
 * on a circle collider, plays the particle effect and sound, throws four pieces, and has the
 * object destroyed afterwards. Explode is reached from Claymore, from collisions with listed tags,
 * or from any collision when bombica is set. The trigger handler deals with the player, a box or a
 * balloon head on contact.
 */
using UnityEngine;
using System.Collections;

public class ClaymoreBlast : MonoBehaviour {
    private ParticleSystem explosion;
    public AudioSource audio;
    public GameObject clayomrePart;
    private float lastX;

    private bool once;
    public bool bombica;

	// Use this for initialization
	void Start () {
        explosion = transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
        lastX = 0.2f;
	}
	
    public void Explode() {
        // A blast explodes once; later hits before it is destroyed are ignored.
        if (once) {
            return;
        }
        once = true;

        // The sprite and box collider may sit on this object or on its parent, so each is looked
        // up here first and then upward.
        if (GetComponent<SpriteRenderer>() != null) {
            GetComponent<SpriteRenderer>().enabled = false;
        } else {
            GetComponentInParent<SpriteRenderer>().enabled = false;
        }

        if (GetComponent<BoxCollider2D>() != null) {
            GetComponent<BoxCollider2D>().enabled = false;
        } else {
            GetComponentInParent<BoxCollider2D>().enabled = false;
        }

        // A CircleCollider2D must exist on this object, or this call throws before the pieces are
        // spawned.
        GetComponent<CircleCollider2D>().enabled = true;

        if (bombica) {
            // A detached bomb no longer moves with its parent, and the later Destroy removes only
            // this object.
            transform.parent = null;
        }

        if (explosion != null) {
            explosion.Play();
            // The effect is unparented so it survives when this object is destroyed, and it is
            // faded by its own FadeOutAfterTime when present.
            explosion.transform.parent = null;

            if (explosion.GetComponent<FadeOutAfterTime>() != null) {
                explosion.GetComponent<FadeOutAfterTime>().enabled = true;
            }
        }

        if (audio != null) {
            audio.Play();
        }

        for (int i = 0; i < 4; i++) {
            GameObject ClaymorePart = Instantiate(clayomrePart, transform.position, Quaternion.identity) as GameObject;

            if (bombica) {
                ClaymorePart.layer = LayerMask.NameToLayer("Animals");
            }

            // Pieces take inverted gravity when this object's gravity is negative; a Rigidbody2D
            // is needed both here and on the piece prefab.
            if (GetComponent<Rigidbody2D>().gravityScale < 0) {
                ClaymorePart.GetComponent<Rigidbody2D>().gravityScale = -1f;
            }

            // Pieces 0 and 1 fly straight right and left at 20. Pieces 2 and 3 flip the sign of
            // lastX each time, so from 0.2 their x values are -0.2 and then 0.2. Their y is 0.1
            // to 0.3 and the vector is times 20, giving impulses like (-4, 4). lastX carries
            // over between calls.
            if (i > 1) {
                float x = lastX * -1;
                float y = Random.Range(0.1f, 0.3f);

                Vector2 direction = new Vector2(x, y);

                ClaymorePart.GetComponent<Rigidbody2D>().AddForce(direction * 20, ForceMode2D.Impulse);
                lastX = x;
            } else {
                if (i == 0) {
                    ClaymorePart.GetComponent<Rigidbody2D>().AddForce(new Vector2(20, 0), ForceMode2D.Impulse);
                }

                if (i == 1) {
                    ClaymorePart.GetComponent<Rigidbody2D>().AddForce(new Vector2(-20, 0), ForceMode2D.Impulse);
                }
            }
        }

        CoroutineManager.Core.startCoroutine(DestroySelf());
    }

    IEnumerator DestroySelf() {
        if (bombica) {
            yield return 0.05f;
        } else {
            yield return 0.15f;
        }

        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "Player" || 
            col.gameObject.tag == "Box" || 
            col.gameObject.tag == "FallingRock" || 
            col.gameObject.tag == "ClaymorePiece" || 
            col.gameObject.tag == "BalloonHead") {
            Explode();
        }

        // A bomb goes off on any collision at all, not only the listed tags.
        if (bombica) {
            Explode();
        }
    }

    /// <summary>
    /// Trigger contacts kill the player, and a Box or balloon head is handed to its own Die method
    /// before the blast goes off.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player") {
            PlayerBehaviour.dead = true;
        }

        if (col.tag == "Box") {
            col.gameObject.GetComponent<PickableObject>().Die();
            Explode();
        }

        if (col.tag == "BalloonHead") {
            col.gameObject.GetComponentInParent<AirBalloonControls>().Die();
            Explode();
        }
    }
}
