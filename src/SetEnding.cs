/*
 * Plays one of three endings when the player enters this trigger, picked by the killElin and
 * goodEnding flags and the saved "failedTests" pref. The failed branch without killElin blocks
 * left movement, shakes the camera, moves the fire and starts the rock generators, while
 * FixedUpdate pushes the player right. The killElin branch runs BlackPlayer, which chains into
 * BlackEverything to darken the scene in phases and roll the credits. The good branch zooms the
 * camera and runs InstantBlack. Both the failed and good branches set Steam achievements when
 * Steam is initialized.
 */
using UnityEngine;
using System.Collections;
using Steamworks;

public class SetEnding : MonoBehaviour {
	public bool killElin, goodEnding;
	public GameObject ply;
	public GameObject targetCamPosInTheEnd;
	public GameObject[] phaseOneBlacks, phaseTwoBlacks, phaseThreeBlacks, phaseFourBlacks;
	public GameObject[] fallingRockGenerators; // rock generator
	public GameObject fire;
	public ParticleSystem cameraParticles;
	public GAF.Core.GAFBakedMovieClip friend;
	public AudioSource endSong, goodEndingSong;
	public GameObject credits;
	public GameObject levelFade;
	Vector3 someVelocity = Vector3.zero;

	bool ended;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// On each physics step, once the ending has set canMoveLeft false and crawling is still
	/// allowed, the player's velocity is held at 0.25 to the right with no vertical speed. The
	/// killElin branch sets crawlCanMove false, which keeps this from running.
	/// </summary>
	void FixedUpdate(){
		if (PlayerBehaviour.canMoveLeft == false && PlayerBehaviour.crawlCanMove == true) {
			ply.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0.25f, 0.0f);
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player") {
			if (!killElin && PlayerPrefs.GetInt ("failedTests") == 1) {
				PlayerBehaviour.canMoveLeft = false;
				ply.GetComponent<Rigidbody2D> ().isKinematic = true;
				ply.GetComponent<Rigidbody2D> ().isKinematic = false;
				PlayerBehaviour.DisablePlayerSound ();
				ply.GetComponent<Animator> ().SetBool ("theEnd", true);
				ply.GetComponent<PlayerBehaviour> ().moveSpeed = 20;
				ply.GetComponent<PlayerBehaviour> ().enabled = false;
				Camera.main.gameObject.GetComponent<CameraFollowPlayer> ().followSpeed = 0.25f;
				iTween.ShakePosition (Camera.main.gameObject, new Vector3 (0.05f, 0.05f, 0.0f), 14f);
				iTween.MoveTo (fire, new Vector3 (408.9f, -109.16f, 20f), 6f);
				foreach (GameObject go in fallingRockGenerators) {
					go.SetActive (true);
				}
				if (!endSong.isPlaying) {
					endSong.Play ();
				}
				// BREW_FOR_THE_LOYAL is granted only if both other ending achievements are already
				// held. The check runs before END_OF_THE_LINE is set below, so the ending reached
				// in this run does not count toward it.
				if (SteamManager.Initialized) {
					bool achieved;
					SteamUserStats.GetAchievement ("A_JOURNEY_OF_HOPE", out achieved);
					bool achieved2;
					SteamUserStats.GetAchievement ("EASY_WAY_OUT", out achieved2);
					if (achieved && achieved2) {
						SteamUserStats.SetAchievement ("BREW_FOR_THE_LOYAL");
						SteamUserStats.StoreStats ();
					}
					SteamUserStats.SetAchievement ("END_OF_THE_LINE");
					SteamUserStats.StoreStats ();
				}
			} else if (killElin && PlayerPrefs.GetInt ("failedTests") == 1) {
				ply.GetComponent<Animator> ().SetBool ("finalTry", true);
				PlayerBehaviour.canPlyMove = false;
				PlayerBehaviour.crawlCanMove = false;
				PlayerBehaviour.DisablePlayerSound ();
				ply.GetComponent<PlayerBehaviour> ().enabled = false;
				ply.GetComponent<Rigidbody2D> ().velocity = new Vector2(0, 0);
				ply.GetComponent<Rigidbody2D> ().isKinematic = true;
				CoroutineManager.Core.startCoroutine (BlackPlayer());
			} else if (goodEnding && PlayerPrefs.GetInt ("failedTests") != 1) {
				// Tweens the orthographic size from its current value to 2 at speed 0.15. iTween
				// calls SetOrtoCamSize on this object with each step's value, which zooms the
				// camera in.
				iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 2, "speed", 0.15f, "onupdate", "SetOrtoCamSize", "onupdatetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutQuad)); // make the camera go smaller
				if (!goodEndingSong.isPlaying) {
					goodEndingSong.Play ();
				}
				ply.GetComponent<Animator> ().SetBool ("goodEnd", true);
				ply.GetComponent<Rigidbody2D> ().isKinematic = true;
				PlayerBehaviour.DisablePlayerSound ();
				PlayerBehaviour.canPlyMove = false;
				PlayerBehaviour.crawlCanMove = false;
				ply.GetComponent<PlayerBehaviour> ().enabled = false;
				CoroutineManager.Core.startCoroutine (InstantBlack());
				if (SteamManager.Initialized) {
					bool achieved;
					SteamUserStats.GetAchievement ("END_OF_THE_LINE", out achieved);
					bool achieved2;
					SteamUserStats.GetAchievement ("EASY_WAY_OUT", out achieved2);
					if (achieved && achieved2) {
						SteamUserStats.SetAchievement ("BREW_FOR_THE_LOYAL");
						SteamUserStats.StoreStats ();
					}
					SteamUserStats.SetAchievement ("A_JOURNEY_OF_HOPE");
					SteamUserStats.StoreStats ();
				}
			}
		}
	}

	/// <summary>
	/// After 7 seconds the fade object reaches full opacity with zero duration, which blacks the
	/// screen at once, and the credits start scrolling.
	/// </summary>
	IEnumerator InstantBlack(){
		yield return new WaitForSeconds (7f);
		iTween.FadeTo (levelFade, 1.0f, 0.0f);
		credits.GetComponent<RollCredits> ().scroll = true;
	}

	/// <summary>
	/// Waits 12 seconds, then stops the camera following and glides it to the target over 32
	/// seconds. It zooms toward size 4 and starts BlackEverything.
	/// </summary>
	IEnumerator BlackPlayer(){
		yield return new WaitForSeconds (12f);
		Camera.main.GetComponent<CameraFollowPlayer>().followPlayer = false;
		Camera.main.GetComponent<CameraFollowPlayer>().followSpeed = 0.0f;
		iTween.MoveTo (Camera.main.gameObject, targetCamPosInTheEnd.transform.position, 32f);
		CanvasesController.ScaleCurrentCanvas (6f, 1.25f);
		iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 4, "speed", 0.35f, "onupdate", "SetOrtoCamSize", "onupdatetarget", this.gameObject, "easetype", iTween.EaseType.easeInOutQuad)); // make the camera go smaller
		CoroutineManager.Core.startCoroutine (BlackEverything());
	}

	/// <summary>
	/// Counting from the trigger, the rocks stop and phase one turns black at 17 s (12 + 5). Phase
	/// two follows at 19 s and phase three at 22 s. The fade starts at 30 s, and the credits roll
	/// at 30.5 s.
	/// </summary>
	IEnumerator BlackEverything(){
		yield return new WaitForSeconds (5.0f);
		foreach (GameObject go in fallingRockGenerators) {
			go.SetActive (false);
		}
		foreach (GameObject go in phaseOneBlacks) {
			iTween.ColorTo (go, new Color32 (0, 0, 0, 255), 2.0f);
		}
		fire.SetActive (false);
		yield return new WaitForSeconds (2f);
		foreach (GameObject go in phaseTwoBlacks) {
			iTween.ColorTo (go, new Color32 (0, 0, 0, 255), 2.0f);
		}
		cameraParticles.Stop ();
		yield return new WaitForSeconds (3f);
		foreach (GameObject go in phaseThreeBlacks) {
			iTween.ColorTo (go, new Color32 (0, 0, 0, 255), 2.0f);
		}
		yield return new WaitForSeconds (8f);
		iTween.FadeTo (levelFade, 1.0f, 0.4f);
		yield return new WaitForSeconds (0.5f);
		credits.GetComponent<RollCredits> ().scroll = true;
	}

	/// <summary>
	/// Public because iTween calls it by name through the "onupdate" hash entry.
	/// </summary>
	public void SetOrtoCamSize(float value){
		Camera.main.orthographicSize = value;
	}
}
