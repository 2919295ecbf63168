/*
 * Restores rocks on load from PlayerPrefs flags. When RocksFallenAlready is 1 every rock moves,
 * and when FallenOnlyBigRock is 1 only the ones named Big Rock or Small Rock move. Each moved rock
 * is parked at (84, 15, 0) as kinematic. The linked checkpoint stays active only when
 * FallenOnlyBigRock is 1.
 */
using UnityEngine;

public class IndianaJonesRemoveRocks : MonoBehaviour {

    Rigidbody2D rb;
    public GameObject checkpointToActivate;

	// Use this for initialization
	void Start ()
    {
	    rb = GetComponent<Rigidbody2D>();

        if (PlayerPrefs.GetFloat("RocksFallenAlready") == 1)
        {
            transform.position = new Vector3(84, 15, 0);
            rb.isKinematic = true;
        }

        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") == 1)
        {
            if (gameObject.name == "Big Rock" || gameObject.name == "Small Rock")
            {
                transform.position = new Vector3(84, 15, 0);
                rb.isKinematic = true;
            }
        }

        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1 && checkpointToActivate != null)
        {
            checkpointToActivate.SetActive(false);
        }
	}
}
