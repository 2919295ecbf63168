/*
 * Runs on a box next to its PickableObject and reacts to portal contact from the box's side, with
 * the color restore scheduled through CoroutineManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On entering a "portal"-tagged trigger while not being carried, the box is removed and the
/// portal's particles flash black for 0.4 s.
/// </summary>
[AddComponentMenu("Scripts/ACT II/Level 1/Inverted Gravity/ObjectChangeGravity")]
public class ObjectChangeGravity : MonoBehaviour {

    private Rigidbody2D rb;

    private bool canChangeGravity;

    private PickableObject po;

    private Vector2 velocity;

    private float gravityOnEnter;
    private bool shouldStillChange;

    private bool doPhysicsStuff;

    private ParticleSystem ps;

    void Start ()
    {
        // The trigger handler dereferences po, so it needs a PickableObject on the same object.
        rb = GetComponent<Rigidbody2D>();
        canChangeGravity = true;
        po = GetComponent<PickableObject>();

    }

    void FixedUpdate ()
    {
		
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !po.pickedUp && col.gameObject.tag == "portal")
        {
            po.Die();
            ps = col.gameObject.GetComponentInChildren<ParticleSystem>();
            if (ps.startColor != Color.black)
            {
                // ps is a field, so the restore applies to whichever portal was hit most recently.
                ps.startColor = Color.black;
                CoroutineManager.Core.startCoroutine(ReturnToNormal());
            }
        }
    }

    IEnumerator ChangeGravityToBox() //veza sa box
    {
        yield return 0.3f;
        // Sets the opposite of gravityOnEnter: 1 becomes -1, and -2 becomes 2.
        rb.gravityScale = gravityOnEnter * -1;
        canChangeGravity = true;
    }

    IEnumerator ChangeDelay(float delay)
    {
        // Re-arms after yielding the given delay value to the coroutine runner.
        yield return delay;
        canChangeGravity = true;
    }

    IEnumerator ReturnToNormal()
    {
        yield return 0.4f;
        ps.startColor = Color.white;
    }
}
