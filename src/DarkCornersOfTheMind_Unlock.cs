using UnityEngine;

public class DarkCornersOfTheMind_Unlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player"){
			// StoreStats sends the unlock to Steam; SetAchievement alone only changes local state.
			Steamworks.SteamUserStats.SetAchievement("DARK_CORNERS_OF_THE_MIND");
			Steamworks.SteamUserStats.StoreStats();
		}		
	}
}
