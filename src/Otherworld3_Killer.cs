using UnityEngine;

/// <summary>
/// Keeps the killer under the player and lets it rise at a fixed step once any key is pressed.
/// </summary>
public class Otherworld3_Killer : MonoBehaviour {

	public static bool moveKiller;
	public float speed;
	public GameObject ply;

	// Use this for initialization
	void Start () {

		// Speed is added per physics step, not per second; 0.03 at 50 steps per second is 1.5
		// units per second.
		if(speed == 0)
		{
			speed = 0.03f;
		}
		transform.position = ply.transform.position - new Vector3(0,5,0);
		moveKiller = false;

		// Killer is used only when the intro has already been skipped; otherwise it disables
		// itself, placed, until Otherworld_Level3Start turns it on.
		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {


		if(Input.anyKeyDown)
		{
			moveKiller = true;
		}

		
	}

	void FixedUpdate()
	{
		if(moveKiller)
		{
			
			transform.position += new Vector3(0,speed,0);
		
		}

		// Horizontal position always follows the camera, even while the killer is not rising.
		transform.position = new Vector3(Camera.main.transform.position.x,transform.position.y,transform.position.z);

	}
}
