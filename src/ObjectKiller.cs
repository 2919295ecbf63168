/*
 * Destroys carriable boxes and handheld portals that enter its trigger, through their
 * PickableObject Die method.
 */
using UnityEngine;

public class ObjectKiller : MonoBehaviour {

    GameObject obj;

    void OnTriggerEnter2D(Collider2D col) {

        if (col.gameObject.GetComponent<PickableObject>() != null) {

            if (col.gameObject.tag == "Box" || col.gameObject.tag == "PortalHandheld") {

                col.gameObject.GetComponent<PickableObject>().Die();

            }

        }

        // A player who enters while carrying something makes the carried object die as well,
        // whatever its tag. That object must hold a PickableObject.
        if (col.gameObject.tag == "Player") {

            if (PlayerBehaviour.pickedUpObject) {

                obj = PlayerBehaviour.pickedObject;
                obj.GetComponent<PickableObject>().Die();

            }

        }
    }
}
