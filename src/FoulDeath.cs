/*
 * Plays the ending when the player touches this trigger. It fades to black and stops camera
 * follow, then fades the pride song out, moves the camera to a fixed spot and size, and fades back
 * in. After that it starts the credits scroll and fades the end song in. When Steam is initialized
 * it grants EASY_WAY_OUT, and also BREW_FOR_THE_LOYAL if END_OF_THE_LINE and A_JOURNEY_OF_HOPE are
 * both already unlocked.
 */
using UnityEngine;
using System.Collections;

public class FoulDeath : MonoBehaviour {

	public GameObject levelFade;
	public GameObject credits;
	public AudioSource prideSong;
	public AudioSource endSong;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player"){
			// Alpha 1 over 0.3 seconds covers the screen before the camera jumps.
			iTween.FadeTo(levelFade, 1, 0.3f);
			CameraFollowPlayer.followPlayerStatic = false;

			CoroutineManager.Core.startCoroutine(ShowFriend());
		}
	}


	IEnumerator ShowFriend()
	{
		yield return 5f;

		CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", prideSong));
		Camera.main.orthographicSize = 4.12f;
		Camera.main.gameObject.transform.position = new Vector3(416.44f, -109.26f, -10);
		iTween.FadeTo(levelFade, 0, 2);

		yield return 6f;
		credits.GetComponent<RollCredits>().scroll = true;

		yield return 1f;
		CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", endSong));

		if (SteamManager.Initialized)
		{
			bool firstAch;
			Steamworks.SteamUserStats.GetAchievement("END_OF_THE_LINE", out firstAch);

			bool secondAch;
			Steamworks.SteamUserStats.GetAchievement("A_JOURNEY_OF_HOPE", out secondAch);

			if (firstAch && secondAch)
			{
				Steamworks.SteamUserStats.SetAchievement("BREW_FOR_THE_LOYAL");
				Steamworks.SteamUserStats.StoreStats();
			}

			Steamworks.SteamUserStats.SetAchievement("EASY_WAY_OUT");
			Steamworks.SteamUserStats.StoreStats();
		}
	}

}
