/*
 * When the player reaches this trigger, the trigger disables its own collider and smoothly raises
 * nextPlatform to yOffset above this object's height. It keeps the platform there for good.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/RisingPlatform")]
public class RisingPlatform : MonoBehaviour
{
    public GameObject nextPlatform;
    bool bringUp;
    public float yOffset;
    Vector3 smoothDampVelocity = Vector3.zero;

    void Start()
    { }

    void FixedUpdate()
    {
        if (bringUp)
        {
            // Only y changes. The smooth time of Time.deltaTime * 45 is about 0.9 s at a 0.02 s
            // fixed step.
            nextPlatform.transform.position = Vector3.SmoothDamp(nextPlatform.transform.position, 
                new Vector3(nextPlatform.transform.position.x, transform.position.y + yOffset, nextPlatform.transform.position.z), 
                ref smoothDampVelocity, Time.deltaTime * 45f);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            bringUp = true;
            // Turning off the collider makes the trigger fire just once, and bringUp is never
            // cleared.
            GetComponent<Collider2D>().enabled = false;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            bringUp = true;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
