/*
 * Drifts a cloud right at a random speed with a random transparency, and removes it past x 31.
 */
using UnityEngine;

public class MovingCloudBehaviour : MonoBehaviour {

    private float speed;
    public bool dim;

    private SpriteRenderer sr;

    void Start () {
        sr = GetComponent<SpriteRenderer>();
        speed = Random.Range(0.1f, 0.3f); speed = Random.Range(0.1f, 0.3f);

        if (!dim)
        {
            // The int Range gives alpha 50 to 149 out of 255; dim clouds use a float Range, cast
            // to 20 to 50.
            GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, (byte) Random.Range(50, 150));
        } else
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, (byte)Random.Range(20f, 50f));
        }
    }
	
	void Update () {
        transform.Translate(Vector3.right * Time.deltaTime * speed);
        transform.Rotate(Vector3.right * Time.deltaTime * speed);


        if(transform.position.x >= 31f)
        {
            sr.color = Color.Lerp(sr.color, new Color32(255, 255, 255, 0), Time.deltaTime * 0);
            // A colour's alpha is at most 1, so this holds and the cloud is destroyed on its first
            // frame at x 31 or beyond.
            if (sr.color.a <= 1f)
            {
                Destroy(gameObject);
            }

        }

    }
}
