/*
 * Runs an act-based checkpoint picker over the player's scene. Start pairs each picture under
 * act1, act2 or act3 with the position of the same-index child under the matching checkpoints
 * object, and snapshots every picture's anchored position. FadeInMenu shows one act's pictures and
 * hands input to Update, which slides the whole strip 450 units per step with iTween and opens the
 * areYouSure dialog on confirm. The dialog's Yes event marks the chosen CheckpointPositionHolder
 * as selected, and FadeOutMenu undoes the setup once any slide has finished. The static
 * PlayerBehaviour flags are overwritten each frame to freeze the player while the picker or dialog
 * is up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAF;

public class CheckpointController : MonoBehaviour {

	public GameObject ply;
	public GameObject background;
	public GameObject selectArea;
	public GameObject overshadow;
	public GameObject act1;
	public GameObject act2;
	public GameObject act3;
	/// <summary>
	/// Index into the active act's list; Update keeps it between 0 and Count - 1.
	/// </summary>
	int selectedCheckpoint = 0;
	bool activatedMenu = false;
	/// <summary>
	/// Holds 1, 2 or 3 while an act is shown and 0 after fade-out, when no act branch matches.
	/// </summary>
	int activeAct;
	List<GameObject> checkpointACTi = new List<GameObject>();
	List<GameObject> checkpointACTii = new List<GameObject>();
	List<GameObject> checkpointACTiii = new List<GameObject>();
	/// <summary>
	/// False while a slide tween runs and set back by EnableControls, so only one step is taken per
	/// slide.
	/// </summary>
	bool canMove = true;
	bool increaseOnce = false;
	List<GameObject> positionsOfact1 = new List<GameObject>();
	List<GameObject> positionsOfact2 = new List<GameObject>();
	List<GameObject> positionsOfact3 = new List<GameObject>();
	public GameObject act1checkpoints;
	public GameObject act2checkpoints;
	public GameObject act3checkpoints;
	/// <summary>
	/// Anchored positions captured in Start, used to put each strip back at its starting layout.
	/// </summary>
	Vector3[] picPositions1;
	Vector3[] picPositions2;
	Vector3[] picPositions3;
	public LoadCheckpoint_areyousure areYouSure;
	/// <summary>
	/// Cleared for a short delay after each stick reading, so a held stick repeats instead of
	/// firing every frame.
	/// </summary>
	bool canPadRegister = true;
	bool controlsEnabled = false;
	/// <summary>
	/// False from FadeInMenu until SetCanExit runs after fade-out, so Escape cannot leave the scene
	/// while the picker is open.
	/// </summary>
	bool canExit = true;
	bool gamepadLeft = false;
	bool gamepadRight = false;
	// Use this for initialization
	void Start () {
		// Pairing goes by child order: picture i takes the world position of child i under
		// act1checkpoints. That object therefore needs at least as many children as act1, or the
		// indexing below throws.
		foreach (Transform bck in act1.transform) {
			
			
			checkpointACTi.Add(bck.gameObject);
		}
		foreach (Transform checkpointPos in act1checkpoints.transform) {
			positionsOfact1.Add(checkpointPos.gameObject);
		}
		for(int i = 0;i < checkpointACTi.Count;i++) {
			checkpointACTi[i].GetComponent<CheckpointPositionHolder>().position = positionsOfact1[i].transform.position;
			
			
		}
		
		
		foreach (Transform bck in act2.transform) {
			
			
			checkpointACTii.Add(bck.gameObject);
		}
		foreach (Transform checkpointPos in act2checkpoints.transform) {
			positionsOfact2.Add(checkpointPos.gameObject);
		}
		for(int i = 0;i < checkpointACTii.Count;i++) {
			checkpointACTii[i].GetComponent<CheckpointPositionHolder>().position = positionsOfact2[i].transform.position;


		}
		
		foreach (Transform bck in act3.transform) {
			
			
			checkpointACTiii.Add(bck.gameObject);
		}
		foreach (Transform checkpointPos in act3checkpoints.transform) {
			positionsOfact3.Add(checkpointPos.gameObject);
		}
		for(int i = 0;i < checkpointACTiii.Count;i++) {
			checkpointACTiii[i].GetComponent<CheckpointPositionHolder>().position = positionsOfact3[i].transform.position;


		}
		// Snapshots are taken before any slide, so they hold the layout that selectedCheckpoint 0
		// corresponds to.
		picPositions1 = new Vector3[checkpointACTi.Count];
		picPositions2 = new Vector3[checkpointACTii.Count];
		picPositions3 = new Vector3[checkpointACTiii.Count];


		for (int i = 0; i < checkpointACTi.Count; i++) {
			picPositions1[i] = checkpointACTi[i].GetComponent<RectTransform>().anchoredPosition;
		}
		
		for (int i = 0; i < checkpointACTii.Count; i++) {
			picPositions2[i] = checkpointACTii[i].GetComponent<RectTransform>().anchoredPosition;
		}
		
		for (int i = 0; i < checkpointACTiii.Count; i++) {
			picPositions3[i] = checkpointACTiii[i].GetComponent<RectTransform>().anchoredPosition;
		}
		
	}
	// Update is called once per frame
	void Update () {
		// Jumping is blocked on every frame this component updates, menu or not. Movement is
		// blocked only while the picker or the dialog is up.
		PlayerBehaviour.canJump = false;
		if (activatedMenu) {
			PlayerBehaviour.canPlyMove = false;
		} else {
			if(!areYouSure.gameObject.activeSelf)
			{
				PlayerBehaviour.canPlyMove = true;
			}
			else
			{
				PlayerBehaviour.canPlyMove = false;
			}
		}
		// Escape or pad button 1 fades to scene index 2, unless canExit is false or the dialog is
		// showing.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Joystick1Button1)) {
			if (canExit) {
						if(!areYouSure.gameObject.activeSelf)
						{
							AutoFade.LoadLevel (2, 1, 1, Color.black);
						}
			}
		}
		// controlsEnabled gates only navigation. It is off while the dialog is open, so arrow keys
		// cannot change the selection behind it.
		if(controlsEnabled)
		{
				GamepadRead ();
			if (activatedMenu) {
				// Left moves every picture 450 local units to the right, bringing the previous one
				// into view. The target is built in local space and converted with
				// parent.TransformPoint, because iTween's position is in world space. Example:
				// with four pictures at index 2, Left gives index 1; at index 0 it is ignored.
				if (Input.GetKeyDown (KeyCode.A) || Input.GetKeyDown (KeyCode.LeftArrow) || gamepadLeft) {
					if (canMove) {
						if (activeAct == 1) {
							if(selectedCheckpoint != 0)
							{
								foreach (GameObject go in checkpointACTi) {
									RectTransform positionOgThing = go.GetComponent<RectTransform>();
									Vector3 truePositionShit = positionOgThing.parent.TransformPoint(positionOgThing.localPosition + new Vector3(450,0,0));
									// Each tween's oncomplete calls EnableControls, so canMove
									// returns when the first of these parallel 0.1 s tweens ends.
									canMove = false;
									iTween.MoveTo(go, iTween.Hash ("position", truePositionShit, "time", 0.1f,"oncomplete","EnableControls","oncompletetarget", gameObject));
								}
								selectedCheckpoint = selectedCheckpoint - 1;
							}
						}
						if (activeAct == 2) {
							if(selectedCheckpoint != 0)
							{
								foreach (GameObject go in checkpointACTii) {
									RectTransform positionOgThing2 = go.GetComponent<RectTransform>();
									Vector3 truePositionShit2 = positionOgThing2.parent.TransformPoint(positionOgThing2.localPosition + new Vector3(450,0,0));
									canMove = false;
									iTween.MoveTo(go, iTween.Hash ("position", truePositionShit2, "time", 0.1f, "oncomplete","EnableControls","oncompletetarget", gameObject));
								}
								selectedCheckpoint = selectedCheckpoint - 1;
							}
						}
						if (activeAct == 3) {
							if(selectedCheckpoint != 0)
							{
								foreach (GameObject go in checkpointACTiii) {
									RectTransform positionOgThing3 = go.GetComponent<RectTransform>();
									Vector3 truePositionShit3 = positionOgThing3.parent.TransformPoint(positionOgThing3.localPosition + new Vector3(450,0,0));
									canMove = false;
									iTween.MoveTo(go, iTween.Hash ("position", truePositionShit3, "time", 0.1f, "oncomplete","EnableControls","oncompletetarget", gameObject));
								}
								selectedCheckpoint = selectedCheckpoint - 1;
							}
						}
						// Cleared only when a step could be taken, so a stick push during a slide
						// is kept and applied once canMove returns. A key press during a slide is
						// lost, since GetKeyDown lasts one frame.
						gamepadLeft = false;
					}
				}
			}
			
			
			if (activatedMenu) {
				if (Input.GetKeyDown (KeyCode.D) || Input.GetKeyDown (KeyCode.RightArrow) || gamepadRight) {
					if (canMove) {
						if (activeAct == 1) {
							// The last valid index is Count - 1; with four pictures, Right at
							// index 3 does nothing.
							if (selectedCheckpoint != checkpointACTi.Count - 1) {
									foreach (GameObject go in checkpointACTi) {
									RectTransform positionOgThing1 = go.GetComponent<RectTransform>();
									Vector3 truePositionShit = positionOgThing1.parent.TransformPoint(positionOgThing1.localPosition - new Vector3(450,0,0));
										canMove = false;
										iTween.MoveTo (go, iTween.Hash ("position", truePositionShit, "time", 0.1f, "oncomplete","EnableControls","oncompletetarget", gameObject));
									}
									selectedCheckpoint = selectedCheckpoint + 1;
							} 
							
						}
						if (activeAct == 2) {
							if (selectedCheckpoint != checkpointACTii.Count - 1) {
									foreach (GameObject go in checkpointACTii) {
									RectTransform positionOgThing2 = go.GetComponent<RectTransform>();
									Vector3 truePositionShit2 = positionOgThing2.parent.TransformPoint(positionOgThing2.localPosition - new Vector3(450,0,0));
										canMove = false;
										iTween.MoveTo (go, iTween.Hash ("position", truePositionShit2, "time", 0.1f, "oncomplete","EnableControls","oncompletetarget", gameObject));
									}
									selectedCheckpoint = selectedCheckpoint + 1;
							} 
							
						}
						if (activeAct == 3) {
							if (selectedCheckpoint != checkpointACTiii.Count - 1) {
									foreach (GameObject go in checkpointACTiii) {
										RectTransform positionOgThing3 = go.GetComponent<RectTransform>();
									Vector3 truePositionShit3 = positionOgThing3.parent.TransformPoint(positionOgThing3.localPosition - new Vector3(450,0,0));
										canMove = false;
										iTween.MoveTo (go, iTween.Hash ("position", truePositionShit3, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", gameObject));
									}
									selectedCheckpoint = selectedCheckpoint + 1;
							} 
							
						}
						gamepadRight = false;
					}
				}
			}
		}
		if (activatedMenu) {
						// Confirm is not gated by controlsEnabled or canMove, so it also works
						// mid-slide. A locked checkpoint ignores it and the picker stays open.
						if (Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.JoystickButton2)) {
								if (activeAct == 1) {
										if (checkpointACTi [selectedCheckpoint].GetComponent<CheckpointPositionHolder> ().locked == false) {
						areYouSure.gameObject.SetActive(true);
												controlsEnabled = false;
										}
								} else if (activeAct == 2) {
										if (checkpointACTii [selectedCheckpoint].GetComponent<CheckpointPositionHolder> ().locked == false) {
						areYouSure.gameObject.SetActive(true);
												controlsEnabled = false;
										}
								} else if (activeAct == 3) {
										if (checkpointACTiii [selectedCheckpoint].GetComponent<CheckpointPositionHolder> ().locked == false) {
						areYouSure.gameObject.SetActive(true);
												controlsEnabled = false;
										}
								}
						}
				}
	}
	
		/// <summary>
		/// Each call adds one handler per dialog event and FadeOutMenu removes one. The two must
		/// therefore alternate, or a single Yes runs SureToLoadCheckpoint more than once.
		/// </summary>
		public void FadeInMenu(int whichOne){
		areYouSure.ClickedYes += new LoadCheckpoint_areyousure.ClickedButtonYesEventHandler(SureToLoadCheckpoint); 
		areYouSure.ClickedNo += new LoadCheckpoint_areyousure.ClickedButtonNoEventHandler(NotSureToLoadCheckpoint); 
		controlsEnabled = true;
		gamepadLeft = false; 
		gamepadRight = false;
				PlayerBehaviour.canPlyMove = false;
				// Made kinematic so physics cannot move the player while it is frozen under the
				// menu.
				ply.GetComponent<Rigidbody2D> ().isKinematic = true;
				background.SetActive (true);
				selectArea.SetActive (true);
				overshadow.SetActive (true);

				if (whichOne == 1) {
						for (int i = 0; i < checkpointACTi.Count; i++) {
									// Set inside the loop, so an act with no pictures leaves
									// canExit as it was.
									canExit = false;
									checkpointACTi [i].SetActive (true);
									// Restoring the snapshot undoes earlier slides, so the strip
									// matches selectedCheckpoint 0 again.
									checkpointACTi [i].GetComponent<RectTransform> ().anchoredPosition = picPositions1 [i];
						}
				}
				if (whichOne == 2) {
						for (int i = 0; i < checkpointACTii.Count; i++) {
									canExit = false;
									checkpointACTii [i].SetActive (true);
									checkpointACTii [i].GetComponent<RectTransform> ().anchoredPosition = picPositions2 [i];
						}
				}
				if (whichOne == 3) {
						for (int i = 0; i < checkpointACTiii.Count; i++) {
									canExit = false;
									checkpointACTiii [i].SetActive (true);
									checkpointACTiii [i].GetComponent<RectTransform> ().anchoredPosition = picPositions3 [i];
						}
				}
				
				selectedCheckpoint = 0;
				activeAct = whichOne;
				// activatedMenu stays false until the coroutine resumes, so Update takes no
				// navigation or confirm input in the frame the menu opens.
				CoroutineManager.Core.startCoroutine (ActivateMenu ());
		}

	/// <summary>
	/// Turns canExit back on after one yield, which comes after the pictures have been hidden.
	/// </summary>
	IEnumerator SetCanExit()
	{
		yield return 0.1f;
		canExit = true;
	}

	/// <summary>
	/// Removing a delegate built from the same target and method drops one earlier subscription.
	/// NotSureToLoadCheckpoint hides the dialog in case it was open.
	/// </summary>
	public void FadeOutMenu(int whichOne){
		areYouSure.ClickedYes -= new LoadCheckpoint_areyousure.ClickedButtonYesEventHandler(SureToLoadCheckpoint); 
		areYouSure.ClickedNo -= new LoadCheckpoint_areyousure.ClickedButtonNoEventHandler(NotSureToLoadCheckpoint);
		NotSureToLoadCheckpoint ();
		controlsEnabled = true;
				PlayerBehaviour.canPlyMove = true;
				ply.GetComponent<Rigidbody2D> ().isKinematic = false;
				background.SetActive (false);
				selectArea.SetActive (false);
				overshadow.SetActive (false);
				// Pictures are reset only after canMove is back, so a running slide cannot move a
				// picture after its snapshot has been restored.
				CoroutineManager.Core.startCoroutine (FadeOutCoroutine (whichOne));
	}
	IEnumerator FadeOutCoroutine(int whichOne) {
				while (canMove == false) {
						yield return null;
				}
				if (whichOne == 1) {
						for (int i = 0; i < checkpointACTi.Count; i++) {
								checkpointACTi [i].GetComponent<RectTransform> ().anchoredPosition = picPositions1 [i];
								checkpointACTi [i].SetActive (false);
						}
						CoroutineManager.Core.startCoroutine(SetCanExit());
				} else if (whichOne == 2) {
						for (int i = 0; i < checkpointACTii.Count; i++) {
								checkpointACTii [i].GetComponent<RectTransform> ().anchoredPosition = picPositions2 [i];
								checkpointACTii [i].SetActive (false);
						}
						CoroutineManager.Core.startCoroutine(SetCanExit());
				} else if (whichOne == 3) {
						for (int i = 0; i < checkpointACTiii.Count; i++) {
								checkpointACTiii [i].GetComponent<RectTransform> ().anchoredPosition = picPositions3 [i];
								checkpointACTiii [i].SetActive (false);
						}
						CoroutineManager.Core.startCoroutine(SetCanExit());
				}
				// With activeAct at 0 and activatedMenu false, Update ignores navigation and
				// confirm until the next FadeInMenu.
				activeAct = 0;
				activatedMenu = false;

		
		
		}
	/// <summary>
	/// Puts all three strips back to their snapshots, whichever act is active.
	/// </summary>
	void ResetCheckpointPositions()
	{
		
				for (int i = 0; i < checkpointACTi.Count; i++) {
						checkpointACTi [i].GetComponent<RectTransform> ().anchoredPosition = picPositions1 [i];
				}
				
				for (int i = 0; i < checkpointACTii.Count; i++) {
						checkpointACTii [i].GetComponent<RectTransform> ().anchoredPosition = picPositions2 [i];
				}
				
				for (int i = 0; i < checkpointACTiii.Count; i++) {
						checkpointACTiii [i].GetComponent<RectTransform> ().anchoredPosition = picPositions3 [i];
				}
				
		}
				/// <summary>
				/// Named as the oncomplete of every slide tween, with this gameObject as its
				/// target.
				/// </summary>
				void EnableControls()
		{
				canMove = true;
		}
		IEnumerator ActivateMenu() {
				yield return 0.1f;
				activatedMenu = true;
				selectedCheckpoint = 0;
		}

	
	/// <summary>
	/// Clears the existing checkpoints before flagging the chosen one. The dialog and the picker
	/// are left as they are here.
	/// </summary>
	void SureToLoadCheckpoint()
	{
		if (activeAct == 1) {
						CheckpointsGeneral.ClearCheckPoints ();
						checkpointACTi [selectedCheckpoint].GetComponent<CheckpointPositionHolder> ().selected = true;
				}
		if (activeAct == 2) {
						CheckpointsGeneral.ClearCheckPoints();
		checkpointACTii [selectedCheckpoint].GetComponent<CheckpointPositionHolder> ().selected = true;
		}
		if (activeAct == 3) {
						CheckpointsGeneral.ClearCheckPoints();
		checkpointACTiii [selectedCheckpoint].GetComponent<CheckpointPositionHolder> ().selected = true;
		}
	}

	void NotSureToLoadCheckpoint()
	{
		areYouSure.gameObject.SetActive(false);
		controlsEnabled = true;
	}
	/// <summary>
	/// Only the sign of the Horizontal axis matters, and exactly zero sets no flag. A reading
	/// blocks further ones until GamepadDelay finishes.
	/// </summary>
	void GamepadRead()
	{
		if (canPadRegister && GamepadChecker.GamepadConnected) {
			if (Input.GetAxis ("Horizontal") > 0) {
					gamepadRight = true;
					canPadRegister = false;
					CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
			else if (Input.GetAxis ("Horizontal") < 0) {
					gamepadLeft = true;
					canPadRegister = false;
				CoroutineManager.Core.startCoroutine (GamepadDelay ());
			}
		}
	}
	/// <summary>
	/// Waits through WaitForRealTime(0.2) on the coroutine manager before accepting the next stick
	/// reading.
	/// </summary>
	IEnumerator GamepadDelay() {
		yield return CoroutineManager.Core.startCoroutine(CoroutineUtilities.WaitForRealTime(.2F));
		canPadRegister = true;
	}

	}
