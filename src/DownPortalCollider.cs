/*
 * Decides for the parent ChangeGravityUpDown whether gravity flips on entry or after the delay,
 * when the player comes in through this side. Scale 1 sets instantChange true, scale -1 sets it
 * false, and other values leave it unchanged.
 */
using UnityEngine;

public class DownPortalCollider : MonoBehaviour {

    private ChangeGravityUpDown changeGravity;
    private Rigidbody2D rb;
    public bool disabled;
    public UpPortalCollider otherCol;

	void Start ()
    {
        changeGravity = GetComponentInParent<ChangeGravityUpDown>();
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !disabled)
        {
            rb = col.GetComponent<Rigidbody2D>();

            if (rb.gravityScale == 1)
                changeGravity.instantChange = true;
            else if (rb.gravityScale == -1)
                changeGravity.instantChange = false;

            // Disables the opposite collider so it cannot override the choice; that collider
            // clears its own flag when the player leaves it.
            otherCol.disabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && disabled)
        {
            disabled = false;
        }
    }
}
