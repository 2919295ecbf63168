/*
 * Marks a spot in the boss arena. It tracks whether the player is standing in its trigger and
 * spawns a portal or a stalagmite there. Gravity 1 spawns the object upright, and any other value
 * turns it 180 degrees about z. A portal is parented to this checker and clears free. The portal's
 * own clean-up sets free back to true.
 */
using UnityEngine;

public class BossFightPlayerChecker : MonoBehaviour {

    public GameObject blackPortal;
    public GameObject stalagmite;

    public bool here;

    /// <summary>
    /// True while no portal occupies the spot; SpawnPortal clears it.
    /// </summary>
    public bool free;

    void Start () {
        free = true;
        here = false;
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            here = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            here = false;
        }
    }

    public void SpawnPortal(bool special, int gravity)
    {
        Quaternion portalRot;

        if (gravity == 1)
        {
            portalRot = Quaternion.identity;
        }

        else
        {
            portalRot = Quaternion.Euler(0f, 0f, 180f);
        }

        // The prefab must carry BossFightPortalBehaviour, or the next line throws.
        var obj = Instantiate(blackPortal, transform.position, portalRot) as GameObject;
        obj.GetComponent<BossFightPortalBehaviour>().special = special;
        free = false;
        // Parenting lets the portal find this checker through GetComponentInParent when it
        // finishes.
        obj.transform.parent = transform;
    }

    public void SpawnStalagmite(int gravity)
    {
        Quaternion stalagmiteRot;

        if (gravity == 1)
        {
            stalagmiteRot = Quaternion.identity;
        }
        else
        {
            stalagmiteRot = Quaternion.Euler(0f, 0f, 180f);
        }

        // The stalagmite is not parented and does not change free, so stalagmites can pile up on
        // one spot.
        var obj = Instantiate(stalagmite, transform.position, stalagmiteRot) as GameObject;
        obj.GetComponent<BossFightStalagmite>().gravity = gravity;
    }
}
