/*
 * When the player enters the trigger, it sets the target's rigidbody kinematic or non-kinematic
 * according to mode. It also activates a checkpoint, saves that checkpoint's position and sets a
 * FallenOnlyBigRock flag in PlayerPrefs.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/OnTriggerKinematic")]public class OnTriggerKinematic : MonoBehaviour
{
	[Header("1 = Kinematic on, -1 = Kinematic off on trigger enter")]
	public int mode;

	[Header("The object that is supposed to enter the trigger")]
	public GameObject target;

	public GameObject checkpointToActivate;

	void Start()
	{
		// Only logs the problem. With another mode value the kinematic state is left alone, but
		// the checkpoint block below still runs.
		if (mode != 1 && mode != -1) 
		{
			print ("OnTriggerKinematic: *Mode has to be 1 or -1!");
		}

		if (target == null) 
		{
			print ("OnTriggerKinematic: *Target can't be empty!");
		}
	}

	void OnTriggerEnter2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Player") 
		{
			if (mode == 1) 
			{
				target.GetComponent<Rigidbody2D>().isKinematic = true;
			} else if (mode == -1) {
				target.GetComponent<Rigidbody2D>().isKinematic = false;
			}
		}

		// Runs on every player entry, so the checkpoint is saved again each time.
		if (col.gameObject.tag == "Player") 
		{
			PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
			checkpointToActivate.SetActive(true);
			Checkpoint.SetPositionInPrefs(checkpointToActivate.transform.position.x
			                              , checkpointToActivate.transform.position.y
			                              , checkpointToActivate.transform.position.z);
		}
	}
}
