/*
 * Moves the crow along the "FireFlyPath" path over 30 seconds. When the crow reaches the main
 * camera's trigger, it zooms the camera out to size 6.06 toward whereCamera1 and then in to 2.06
 * toward whereCamera2. The second stage is started by the first tween's oncomplete callback and
 * ends CameraFollowCrow's tracking. Canvas scaling follows each zoom, and FadeWall is switched
 * back on once the size drops to 3 or below.
 */
using UnityEngine;

[AddComponentMenu ("Scripts/ACT I/Interphase/Environment/CrowMovement")]
public class CrowMovement : MonoBehaviour {

	private Camera cam;

	public Transform whereCamera1, whereCamera2;

	// Use this for initialization
	void Start () {
		// Walls stay unfaded until CameraFadeIn sees the zoom-in pass size 3.
		FadeWall.shouldFade = false;
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("FireFlyPath"), "time", 30, "easetype", iTween.EaseType.linear));

		cam = Camera.main;
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "MainCamera") {
			iTween.ValueTo(cam.gameObject, iTween.Hash("name", "PrviTvin", "from", cam.orthographicSize, "to", 6.06f, "speed", 1.0f, "easetype", iTween.EaseType.easeInOutQuad,
				"oncomplete", "Second", "oncompletetarget", gameObject, "onupdate", "CameraFadeOut", "onupdatetarget", gameObject));
			iTween.MoveTo(cam.gameObject, iTween.Hash("name", "PrvaPozicija", "position", whereCamera1.position, "speed", 1.5f, "easetype", iTween.EaseType.easeInOutQuad));
			CanvasesController.ScaleCurrentCanvas(6.06f, 1.0f, iTween.EaseType.easeInOutQuad);
		}

		if (col.gameObject.tag == "Finish") {
		}
	}

	/// <summary>
	/// iTween calls this by name when the first zoom completes, so it starts from the size reached
	/// by that zoom.
	/// </summary>
	void Second(){
		iTween.ValueTo(cam.gameObject, iTween.Hash("from", cam.orthographicSize, "to", 2.06f, "speed", 1.0f, "easetype", iTween.EaseType.easeInOutQuad,
			"onupdate", "CameraFadeIn", "onupdatetarget", gameObject));
		iTween.MoveTo(cam.gameObject, iTween.Hash("position", whereCamera2.position, "speed", 1.5f, "easetype", iTween.EaseType.easeInOutQuad));
		CanvasesController.ScaleCurrentCanvas(2.06f, 1.0f, iTween.EaseType.easeInOutQuad);

		CameraFollowCrow.followCrow = false;
	}

	void CameraFadeOut(float value){
		cam.orthographicSize = value;
	}

	void CameraFadeIn(float value){
		cam.orthographicSize = value;

		// Zooming from 6.06 down to 2.06, fading starts on the first update at or below 3 and
		// stays on.
		if (cam.orthographicSize <= 3) {
			FadeWall.shouldFade = true;
		}
	}
}
