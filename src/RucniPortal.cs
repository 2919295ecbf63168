/*
 * A carried portal that reacts only while activated is true, which PortalHandheld sets. A
 * stalagmite that enters is made a kinematic trigger, and FixedUpdate then slows it toward zero
 * speed and turns it toward the opposite orientation. Any other eligible rigidbody has its
 * gravityScale negated once, and the portal then stays disarmed until an exit starts ResetPortal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RucniPortal : MonoBehaviour
{
    Rigidbody2D objectRB;

    public bool activated;

    private bool canChangeGravity = true;

    private BossFightStalagmite stlgm;

    private bool changeStlgm;

    private bool invertStlgm;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (activated)
        {
            // Stalagmites are checked before the other filters, so they are caught even while
            // canChangeGravity is false.
            if (col.gameObject.tag == "Stalagmite")
            {
                col.GetComponent<Collider2D>().isTrigger = true;
                col.GetComponent<Rigidbody2D>().isKinematic = true;
                stlgm = col.GetComponent<BossFightStalagmite>();
                GetComponent<AudioSource>().Play();
                changeStlgm = true;
            }
            else if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag != "Player" && col.gameObject.tag != "BossArm"
                && canChangeGravity && col.gameObject.tag != "ground" && col.gameObject.GetComponent<Rigidbody2D>() != null && col.gameObject.GetComponentInChildren<ParticleSystem>() != null)
            {
                // Eligible objects need a Rigidbody2D and a child ParticleSystem, and must not be
                // the player, a boss arm, ground or on the IgnoreCollision layer; the portal must
                // also be armed.
                objectRB = col.gameObject.GetComponent<Rigidbody2D>();

                objectRB.gravityScale *= -1;
                GetComponent<AudioSource>().Play();
                col.gameObject.GetComponentInChildren<ParticleSystem>().Emit(100);

                canChangeGravity = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag != "Player" && col.gameObject.tag != "BossArm")
        {
            // Re-arms 1 s later. Any qualifying exit re-arms, not only the object that was
            // flipped.
            CoroutineManager.Core.startCoroutine(ResetPortal());
        }
    }

    IEnumerator ResetPortal()
    {
        yield return 1f;
        canChangeGravity = true;
    }

    void FixedUpdate()
    {
        // A caught stalagmite may be destroyed before its turn is done.
        if (changeStlgm && stlgm != null)
        {
            // Eases speed toward 0 by a fraction of Time.deltaTime * 10 per step. With a 0.02 step
            // that fraction is 0.2, so a speed of 10 becomes 8, then 6.4.
            stlgm.speed = Mathf.Lerp(stlgm.speed, 0, Time.deltaTime * 10);

            // Positive gravity turns it toward z 180; otherwise it turns toward z 0.
            if (stlgm.gravity > 0)
                stlgm.transform.rotation = Quaternion.Lerp(stlgm.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 180)), Time.deltaTime * 10);
            else
                stlgm.transform.rotation = Quaternion.Lerp(stlgm.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 0)), Time.deltaTime * 10);

            // Tests the raw quaternion z component, not the Euler angle; -1 is one encoding of a
            // half turn about z.
            if (stlgm.gameObject.transform.rotation.z == -1)
            {
                changeStlgm = false;
                invertStlgm = true;
            }
        }
    }
}
