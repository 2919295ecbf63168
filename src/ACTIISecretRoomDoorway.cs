using UnityEngine;

public class ACTIISecretRoomDoorway : MonoBehaviour {

	public PushGroundButton pressurePad;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Passable only while the pad is pushed; releasing it restores the collider.
		if(pressurePad.pushed)
		{
			GetComponent<EdgeCollider2D>().enabled = false;
		}
		else
		{
			GetComponent<EdgeCollider2D>().enabled = true;
		}
	}
}
