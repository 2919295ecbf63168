/*
 * Kills the player when they leave the camera's trigger while the parent CameraFollowPlayer is not
 * following them.
 */
using UnityEngine;

public class CameraDestroyPlayer : MonoBehaviour {

    void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.tag == "Player" && !transform.parent.GetComponent<CameraFollowPlayer>().followPlayer) {
            PlayerBehaviour.dead = true;
        }
    }
}
