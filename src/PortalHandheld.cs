/*
 * Each frame, copies pickedUp onto the child RucniPortal's activated flag, and turns this object's
 * box collider off while held and back on when dropped.
 */
using UnityEngine;

public class PortalHandheld : MonoBehaviour {

    public bool pickedUp;

    private RucniPortal rucniScript;
    private BoxCollider2D boxCol;

	void Start ()
    {
        rucniScript = GetComponentInChildren<RucniPortal>();
        boxCol = GetComponent<BoxCollider2D>();
	}
	
	void Update ()
    {
		if (pickedUp)
        {
            rucniScript.activated = true;
            boxCol.enabled = false;
        }
        else
        {
            rucniScript.activated = false;
            boxCol.enabled = true;
        }
	}
}
