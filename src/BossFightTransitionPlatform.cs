using UnityEngine;

/// <summary>
/// A platform that is controlled by the switch activator.
/// Once the player steps off the platform when the switch is activated,
/// the platform becomes invisible and the edge collider which is to be destroyed can now fall down.
/// </summary>
public class BossFightTransitionPlatform : MonoBehaviour {

	/// <summary>
	/// Switch activator.
	/// </summary>
	public SwitchActivator swa;
	/// <summary>
	/// Edge collider to be destroyed when switch is activated.
	/// </summary>
	public EdgeCollider2D portalCanFall;
	/// <summary>
	/// To active collider detection in OnCollisionExit2D.
	/// </summary>
	bool canGo;
	/// <summary>
	/// The flag latches once it is set and is never cleared.
	/// </summary>
	void Update () {
		if (swa.activated) {
			canGo = true;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (canGo && col.gameObject.tag == "Player") {
			// Shrinks to zero over 0.5 seconds, then DestroyMe turns off the edge collider so the
			// portal can fall.
			iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "oncomplete", "DestroyMe", "oncompletetarget", gameObject));
		}
	}
	/// <summary>
	/// Method that iTween calls once the platform is fully scaled down.
	/// </summary>
	public void DestroyMe()
	{
		portalCanFall.enabled = false;
		Destroy (gameObject);
	}
}
