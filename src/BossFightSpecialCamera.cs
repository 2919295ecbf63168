using UnityEngine;

/// <summary>
/// This script is just what it is called.
/// Camera will focus on a special place on the level and start a cinematic or somethin'.
/// </summary>
public class BossFightSpecialCamera : MonoBehaviour {

	/// <summary>
	/// A bool that solves if the camera can start moving or returning back.
	/// </summary>
	public bool start;
	/// <summary>
	/// The main game camera.
	/// </summary>
	GameObject cam;
	/// <summary>
	/// Destination of the camera.
	/// </summary>
	public Transform whereToMove;
	/// <summary>
	/// The time it takes.
	/// </summary>
	public float time;
	/// <summary>
	/// Camera zoom I guess.
	/// </summary>
	public float ortographicSize;
	private void Start () {
		cam = Camera.main.gameObject;
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			if (start) {
				CameraFollowPlayer.followPlayerStatic = false;
				// Moves the camera to whereToMove over time seconds; camera follow stays off until
				// a trigger with start false turns it back on.
				iTween.MoveTo (cam, iTween.Hash ("position", whereToMove, "time", time, "easetype", iTween.EaseType.easeInOutQuad));
			} else {
				CameraFollowPlayer.followPlayerStatic = true;
				CanvasesController.SetCanvas (2);
			}
		}
	}
	/// <summary>
	/// Nothing shown calls this; it would set orthographicSize directly, with no tween.
	/// </summary>
	void SetValue(float value)
	{
		cam.GetComponent<Camera> ().orthographicSize = value;
	}
}
