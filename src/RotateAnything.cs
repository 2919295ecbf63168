/*
 * Spins the object about z at speed degrees per second; a negative speed reverses the direction.
 */
using UnityEngine;

public class RotateAnything : MonoBehaviour {

    public float speed;

	void Update () {
        transform.Rotate(0, 0, speed * Time.deltaTime);
	}
}
