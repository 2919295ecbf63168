/*
 * Destroys the object once its world position crosses a set line on x, y or both, checked every
 * frame. right chooses whether passing worldPosition.x to the right or to the left triggers it.
 * down does the same for dropping below or rising above worldPosition.y.
 */
using UnityEngine;

public class DestroySelfWorldPosition : MonoBehaviour {

    public bool right;
    public bool down;

    /// <summary>
    /// A component left at 0 turns off the check on that axis, so a line at exactly 0 can't be
    /// used. With right false and x at -20, the object goes once its x drops under -20.
    /// </summary>
    [Header("Ukoliko unistavas, ne stavljaj 0 za vrednost!")]
    public Vector3 worldPosition;

    void Update() {

        if (right) {
            if (worldPosition.x != 0) {
                if (transform.position.x > worldPosition.x) {
                    Destroy(gameObject); 
                }
            }
        } else {
            if (worldPosition.x != 0) {
                if (transform.position.x < worldPosition.x) {
                    Destroy(gameObject);
                }
            }
        }

        if (down) {
            if (worldPosition.y != 0) {
                if (transform.position.y < worldPosition.y) {
                    Destroy(gameObject);
                }
            }
        } else {
            if (worldPosition.y != 0) {
                if (transform.position.y > worldPosition.y) {
                    Destroy(gameObject);
                }
            }
        }

    }

}
