/*
 * Start records in PlayerPrefs that the level began. If the NePustajIntroAnimacijuOtherworldLevel3
 * key is 1, set here when nePustajIntro is ticked or by an earlier run, it frees the camera and
 * turns itself off. Otherwise it freezes the player and camera until the player touches its
 * trigger. Half a second later it releases them, starts the killer and shows the objective.
 */
using UnityEngine;
using System.Collections;

public class Otherworld_Level3Start : MonoBehaviour {


	[Header("RADI DEBUGINGA")]
	public bool nePustajIntro;


	public GameObject killer;
	// Use this for initialization
	void Start () 
	{
		
		if(PlayerPrefs.GetFloat("startedOtherworld3") != 1)
		{
			PlayerPrefs.SetFloat("startedOtherworld3",1);
		}

		if(nePustajIntro)
		{
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3",1);

		}

		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") == 1)
		{
			Otherworld_Camera.cameraMove = true;
			gameObject.SetActive(false);
			

		}
		else
		{
			Otherworld_Camera.cameraMove = false;
			PlayerBehaviour.canPlyMove = false;
			PlayerBehaviour.notMovingButAnimating = true;
		}



	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			CoroutineManager.Core.startCoroutine(StartOtherworld());
		}
	}

	IEnumerator StartOtherworld()
	{
		yield return new WaitForSeconds(0.5f);
		
		HopeLightAppear.hopeLightShowUp = false;
		PlayerBehaviour.canPlyMove = true;
		PlayerBehaviour.notMovingButAnimating = false;
		PlayerBehaviour.canGlide = true;
		Otherworld3_Killer.moveKiller = true;
		Otherworld_Camera.cameraMove = true;

		NewObjective.ShowNewObjective("Escape Otherworld!");
		killer.SetActive(true);
	}
}
