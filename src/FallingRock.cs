/*
 * A rock that spins each physics step until its first collision, which plays its sound once. Its
 * first contact with anything other than the player or a vine ends its deadliness, destroys the
 * linked spikeybox and scatters box gibs loaded from Resources at Start. While it is still deadly,
 * touching the player marks the player dead. Hitting a RockPinTorns object freezes the rock and
 * disables the PickableObject in its children.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FallingRock")]
public class FallingRock : MonoBehaviour
{
    Rigidbody2D rb;
    public GameObject spikeybox;

    bool deadly = true;
    bool firstImpact;

    GameObject gib1;
    GameObject gib2;
    GameObject gib3;
    GameObject gib4;

    bool stopAddingForce;

	// Use this for initialization
	void Start ()
    {
        rb = GetComponent<Rigidbody2D>();

        gib1 = Resources.Load("BoxGib1") as GameObject;
        gib2 = Resources.Load("BoxGib2") as GameObject;
        gib3 = Resources.Load("BoxGib3") as GameObject;
        gib4 = Resources.Load("BoxGib4") as GameObject;
    }
	
    IEnumerator AddConstantForce()
    {
        while (!stopAddingForce)
        {
            float rand = Random.Range(-0.9f, 0.9f);
            rb.AddForce(new Vector2(rand, 0), ForceMode2D.Impulse);

            yield return 1f;
        }
    }

	void FixedUpdate ()
    {
        if (!firstImpact)
        {
            transform.Rotate(new Vector3(0, 0, 3.5f));
        }
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        if (!firstImpact)
        {
            GetComponent<AudioSource>().Play();
            firstImpact = true;
            stopAddingForce = true;
        }


       // deadly is cleared here, so the gibs spawn at most once, and a player touched after this
       // is no longer killed.
       if (col.gameObject.tag != "Player" && col.gameObject.tag != "Vine" && deadly)
        {
            deadly = false;
            Destroy(spikeybox);

            // Random.Range with ints excludes its top, so x starts at 4 or 5, and the loop,
            // counting down to 0 inclusive, spawns 5 or 6 gibs.
            for (int x = Random.Range(4, 6); x >= 0; x--)
            {
                // i is 1 to 4, so each pass spawns exactly one of the four gibs with a random z
                // rotation.
                int i = Random.Range(1, 5);
                if (i == 1)
                {
                    Instantiate(gib1, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
                else if (i == 2)
                {
                    Instantiate(gib2, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
                else if (i == 3)
                {
                    Instantiate(gib3, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
                else if (i == 4)
                {
                    Instantiate(gib4, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
            }

            
        } 
        if (col.gameObject.tag == "Player" && deadly)
        {
            PlayerBehaviour.dead = true;
            PlayerBehaviour.chaoticDeath = false;
        }

        if (col.gameObject.tag == "RockPinTorns")
        {
            rb.isKinematic = true;
            transform.GetComponentInChildren<PickableObject>().enabled = false;
        }
    }

}
