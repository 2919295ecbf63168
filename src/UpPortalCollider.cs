/*
 * Mirror of DownPortalCollider with the mapping reversed: a player entering this side with scale 1
 * gets a delayed flip, with scale -1 an instant one, and other scales leave instantChange
 * unchanged.
 */
using UnityEngine;

public class UpPortalCollider : MonoBehaviour {

    private ChangeGravityUpDown changeGravity;
    private Rigidbody2D rb;
    public bool disabled;
    public DownPortalCollider otherCol;

    void Start()
    {
        changeGravity = GetComponentInParent<ChangeGravityUpDown>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !disabled)
        {
            rb = col.GetComponent<Rigidbody2D>();

            if (rb.gravityScale == 1)
                changeGravity.instantChange = false;
            else if (rb.gravityScale == -1)
                changeGravity.instantChange = true;

            // Locks out the down collider until the player exits it, so the first side touched
            // decides.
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
