using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Camera/CameraFollowCrow")]
public class CameraFollowCrow : MonoBehaviour {

	public static bool followCrow;

	public CameraFollowPlayer followPlayer;
	public FadeToHouse fadeHouse;

	public GameObject Crow;

	private float followSpeed;



	// Use this for initialization
	void Start () {
		transform.position = new Vector3(Crow.transform.position.x, Crow.transform.position.y, -10);
		followPlayer = GetComponent<CameraFollowPlayer>();
		fadeHouse = GetComponent<FadeToHouse>();

		followSpeed = 3;
		// CrowMovement clears this as the camera starts zooming back in.
		followCrow = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!followCrow) {
			return;
		}

		followPlayer.followPlayer = false;



		// Only x follows the crow; y and z hold. A factor of deltaTime*3 closes 5% of the gap per
		// frame at 60 fps.
		transform.position = Vector3.Lerp(transform.position, new Vector3(Crow.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime * followSpeed);


	}
}
