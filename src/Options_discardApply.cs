using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Options_discardApply : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	private Image image;
	public Image other;

	public bool newGame;

	/// <summary>
	/// Static, so one value is shared by every instance: the new-game dialog reads it to know the
	/// pointer is over one of its buttons. Each button checks for a click only while over itself.
	/// </summary>
	public static bool isOver;
	private bool over;

	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
	}

	public void OnPointerEnter(PointerEventData eventData){
		isOver = true;
		over = true;
		image.enabled = true;
		other.enabled = false;
	}
	
	public void OnPointerExit(PointerEventData eventData){
		isOver = false;
		over = false;
		image.enabled = false;
		other.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		//if over, then we check for click.
		if(over){
			// The new-game buttons take the else branch.
			if(!newGame && (Input.GetMouseButtonDown(0) || Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0))){
				//for the sake of clarity we'll just access this directly.
				GetComponentInParent<LoadCheckpoint_areyousure>().Clicked();
			}
			else if(Input.GetMouseButtonDown(0) || Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0)){
				//only difference is it calls newgame, not load game..
				if(newGame){
					GetComponentInParent<DumbFreakingFade>().Clicked();
				}
			}
		}
	}
}
