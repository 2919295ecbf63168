/*
 * Gives a debris piece a random launch impulse, angle and spin when created, then spins it each
 * frame until its first collision. It stays opaque for five seconds, fades after that, and is
 * destroyed at seven. Pieces tagged rockGib get an extra, stronger impulse. Hitting an object
 * tagged RockPinTorns makes the body kinematic, so the piece stays where it struck.
 */
using UnityEngine;

public class GibForce : MonoBehaviour {

    private float rotation;
    private float speed;

    private float lifeTimer;
    private bool notCollided = true;

    void Start()
    {
        if(tag == "rockGib")
        {
            // The integer overload of Random.Range excludes its upper bound, so each axis gets
            // -100 to 99. The z part is dropped when the Vector3 becomes a 2D force.
            GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100)) * Time.deltaTime * 2, ForceMode2D.Impulse);
        }
        GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(0, 10), Random.Range(0, 10), Random.Range(0, 10)) * Time.deltaTime * 2, ForceMode2D.Impulse);
        GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(0, 10), Random.Range(0, 10), Random.Range(0, 10)) * Time.deltaTime * 2, ForceMode2D.Impulse);

        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));

        rotation = Random.Range(0, 360);
        rotation = Random.Range(0, 360);
        rotation = Random.Range(0, 360);

        speed = Random.Range(0.5f, 2f);
        speed = Random.Range(0.5f, 2f);
        speed = Random.Range(0.5f, 2f);
    }

    void Update()
    {
        lifeTimer += Time.deltaTime;

        if (notCollided)
        {
            // The spin rate is rotation (0 to 359) degrees per second times speed (0.5 to 2). It
            // stops for good after any collision.
            transform.Rotate(new Vector3(0, 0, rotation) * Time.deltaTime * speed);
        }

        if (lifeTimer >= 5)
        {
            // Lerp moves a fixed share of the way each frame: about 1.5% at 60 fps. Alpha
            // therefore eases down and is still above zero when the piece is destroyed at seven
            // seconds.
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 0.9f);

        } else
        {
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.9f);
        }

        if (lifeTimer >= 7)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "RockPinTorns")
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
        notCollided = false;
    }
}
