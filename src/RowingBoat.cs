/*
 * Gives the Rigidbody2D a single impulse each time the switch turns on, checked every physics
 * step.
 */
using UnityEngine;

public class RowingBoat : MonoBehaviour {
	
	//A boat that, when toggled, moves by force.

	public SwitchToggler swt;
	public Vector2 force;

	private Rigidbody2D rb;
	private bool forceOnce = false;

	void Start () {
		rb = GetComponent<Rigidbody2D> ();
		
	}
	
	void FixedUpdate () {
		if (swt.activated && forceOnce == false) {
			rb.AddForce (force,ForceMode2D.Impulse);
			forceOnce = true;
		}
		// The push is re-armed only once the switch is off, so a switch left on pushes just once.
		if (swt.activated == false) {
			forceOnce = false;
		}
	}
}
