/*
 * Moves an elevator up one floor per ride. While the player, when not on the IgnoreCollision
 * layer, stands in its trigger and a ride is allowed, prompt texts show, and E or joystick button
 * 2 starts an iTween move to the next floor, fades the audio in and shows the moving animation and
 * doors. When the move ends, iTween calls SetCanGoNextFloor by name, which ends the ride and
 * clears the static permission.
 */
using UnityEngine;

public class HotelElevator : MonoBehaviour {

	public bool canGoToNextFloor;
	public Transform[] text;
	public GameObject[] floors;
	private bool inTrigger;
	private int currentFloor;
	private AudioSource audio;
	/// <summary>
	/// Static and set false after any ride, so no further ride is allowed until a Start, or the player
	/// leaving a RoomFade marked elevator, sets it again.
	/// </summary>
	public static bool nextFlorEnabled;
	private bool moving;
	public GameObject elevatorDoors;



	// Use this for initialization
	void Start () {
	
		audio = GetComponent<AudioSource>();
		nextFlorEnabled = true;
		elevatorDoors.SetActive(false);


	}
	
	// Update is called once per frame
	void Update () 
	{

		if(inTrigger)
		{
			if(Input.GetKeyDown(KeyCode.E) | Input.GetKeyDown(KeyCode.JoystickButton2))
			{
				if(canGoToNextFloor == true && nextFlorEnabled)
				{
					// currentFloor starts at 0 and is incremented before indexing, so the first
					// ride goes to floors[1]. Each ride needs one more entry in floors.
					currentFloor++;
					iTween.MoveTo(gameObject,iTween.Hash("position",floors[currentFloor].transform.position,"speed",0.7f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","SetCanGoNextFloor","oncompletetarget", gameObject));
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f,"in",audio));
					canGoToNextFloor = false;
					moving = true;
					GetComponent<GAF.Core.GAFMovieClip>().setSequence("Moving",true);
					elevatorDoors.SetActive(true);



				}
			}
		}
	

	
	}

	/// <summary>
	/// Called only through the oncomplete name string in the move, so renaming it stops rides from
	/// ending.
	/// </summary>
	void SetCanGoNextFloor()
	{
		
		canGoToNextFloor = true;
		nextFlorEnabled = false;
		moving = false;
		CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f,"out",audio));
		GetComponent<GAF.Core.GAFMovieClip>().setSequence("Stopping",true);
		elevatorDoors.SetActive(false);




	}

	void OnTriggerStay2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			if(col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
			{
			 if(canGoToNextFloor == true && moving == false && nextFlorEnabled)
				{


					


					foreach(Transform txt in text)
					{
						txt.GetComponent<AnimalsShowText>().showText = true;
					}
					inTrigger = true;
				}
			}
		}
		
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			if(col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
			{
				foreach(Transform txt in text)
				{
					txt.GetComponent<AnimalsShowText>().showText = false;
				}
				inTrigger = false;
			
			}
		}

	}
}
