/*
 * Spins the object about its Z axis by speed degrees per second, positive when left is set and
 * negative otherwise, in FixedUpdate. With pauseMenu set, the same rotation is also applied in
 * Update, adding to it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/ConstantlyRotate")]

public class ConstantlyRotate : MonoBehaviour {
	public bool pauseMenu;
	[Header("If not left, it's gonna rotate right")]
	public bool left;
	public float speed;

	void FixedUpdate () {
		if (left) {
			transform.Rotate (Vector3.forward * Time.deltaTime * speed);
		}
		else {
			transform.Rotate (Vector3.back * Time.deltaTime * speed);
		}
	}

	void Update() {
		if (pauseMenu) {
			if (left) {
				transform.Rotate (Vector3.forward * Time.deltaTime * speed);
			}
			else {
				transform.Rotate (Vector3.back * Time.deltaTime * speed);
			}
		}
	}
}
