/*
 * Hides each thorn at Start by storing its scale and setting it to zero. When the player enters
 * while the failedTests preference equals 1, the thorns grow one at a time. Each ScaleTo's
 * oncomplete calls NextThorn, which advances counter and grows the next thorn until the last.
 */
using UnityEngine;

public class EndingEffectsController : MonoBehaviour 
{
	private int counter;
	public GameObject[] thorns;
	private Vector3[] thornScales;

	// Use this for initialization
	void Start () 
	{
		thornScales = new Vector3[thorns.Length];
		foreach (GameObject go in thorns)
		{
			thornScales[counter] = go.transform.localScale;
			go.transform.localScale = new Vector3(0f,0f,0f);
			counter ++;
		}
		// counter is reused as the index of the thorn currently growing.
		counter = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Each entry starts from the current counter, and after the chain ends counter stays at
		// the last index.
		if(col.gameObject.tag == "Player" && PlayerPrefs.GetInt("failedTests") == 1)
		{
			iTween.ScaleTo(thorns[counter], iTween.Hash("scale", thornScales[counter],
			                                            "time", 1.3f,
			                                            "oncomplete", "NextThorn",
			                                            "oncompletetarget", gameObject));
		}
	}

	void NextThorn()
	{
		// With three thorns, counter goes 0, 1, 2, and the call after thorn 2 stops the chain.
		if(counter < thorns.Length - 1)
		{
			counter++;
			 
			iTween.ScaleTo(thorns[counter], iTween.Hash("scale", thornScales[counter],
			                                            "time", 1.3f,
			                                            "oncomplete", "NextThorn",
			                                            "oncompletetarget", gameObject));
		}
	}
}
