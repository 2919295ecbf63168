/*
 * Stores which side of a sideways portal the player entered, based on this object's name ("Left"
 * or "Right"), in a static string that ChangeGravity reads. It calls the parent's ResetValues when
 * the player leaves.
 */
using UnityEngine;

public class LeftOrRightOfPortal : MonoBehaviour
{

    /// <summary>
    /// Static, so every portal shares one value and the last side entered wins.
    /// </summary>
    public static string leftRight;

    private ChangeGravity cg;

    void Start()
    {
        cg = transform.parent.gameObject.GetComponent<ChangeGravity>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player")
        {
            if (gameObject.name == "Left")
            {
                leftRight = "left";
            }
            else if (gameObject.name == "Right")
            {
                leftRight = "right";
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player")
        {
            cg.ResetValues();
        }
    }
}
