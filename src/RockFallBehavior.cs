/*
 * Drops a hanging object when the player enters the trigger by disabling its hinge joint.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/RockFallBehavior")]
public class RockFallBehavior : MonoBehaviour
{

    bool deadly;
    public GameObject targetObject;
    HingeJoint2D hj;
    Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {
        deadly = true;
        // The hinge is looked up once here, so targetObject must carry a HingeJoint2D when the
        // scene starts.
        hj = targetObject.GetComponent<HingeJoint2D>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            hj.enabled = false;
        }
    }
}
