/*
 * While the player stays in this trigger, writes its follow flag into the camera's
 * CameraFollowPlayer on every physics step.
 */
using UnityEngine;

public class SetCameraFollow : MonoBehaviour {

    public bool follow;
    public Camera cam;

    void Start() {

    }

    void Update() {
    
    }

    void OnTriggerStay2D(Collider2D col) {
        if (col.gameObject.tag == "Player") {
            cam.GetComponent<CameraFollowPlayer>().followPlayer = follow;
        }
    }
}
