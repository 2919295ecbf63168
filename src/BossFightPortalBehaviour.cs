/*
 * Runs a portal whose child arm strikes. Fall starts the arm clip after a yield that is longer for
 * special portals. When the arm reports a hit, a special portal raises the static earthquake flag.
 * When the arm clip stops, the particles stop, then Finish marks the parent checker free and
 * destroys the portal.
 */
using System.Collections;
using UnityEngine;

public class BossFightPortalBehaviour : MonoBehaviour {

    public int gravity;
    public bool special;

    private GameObject arm;

    private BossFightArmBehaviour armB;

    private bool once;

    /// <summary>
    /// Static and only ever set to true here, so it stays raised for whatever reads it.
    /// </summary>
    public static bool shouldStartEarthquake;

	void Start () {
        // The arm must be the first child and carry a GAFMovieClip.
        arm = transform.GetChild(0).gameObject;

        arm.GetComponent<GAF.Core.GAFMovieClip>().on_stop_play += DestroyUsCallback;

        armB = GetComponentInChildren<BossFightArmBehaviour>();

        CoroutineManager.Core.startCoroutine(Fall());

        if(gravity == -1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
    }

    IEnumerator Fall()
    {
        if (!special)
        {
            yield return 0.7f;
        } else
        {
            yield return 2.7f;
        }
        arm.GetComponent<GAF.Core.GAFMovieClip>().play();
    }
	
	void Update () {
	    if (armB.hit && !once)
        {
            CoroutineManager.Core.startCoroutine(FallBack());
            once = true;

            // Only special portals raise the earthquake flag, and only on their first hit.
            if (special && !shouldStartEarthquake)
            {
                shouldStartEarthquake = true;
            }
        }
	}

    IEnumerator FallBack()
    {
        yield return 0.3f;

    }

    void DestroyUsCallback(GAFInternal.Core.IGAFMovieClip _clip)
    {
        DestroyUs();
    }

    public void DestroyUs()
    {
        GetComponent<ParticleSystem>().Stop();
        CoroutineManager.Core.startCoroutine(Finish());
    } 

    IEnumerator Finish()
    {
        yield return 0.5f;
        // Requires the portal to sit under a BossFightPlayerChecker, as SpawnPortal arranges.
        GetComponentInParent<BossFightPlayerChecker>().free = true;

        Destroy(gameObject);
    }

}
