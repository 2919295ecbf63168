/*
 * Swaps this sprite for an alternate laser sprite while a LaserBlocker-tagged trigger overlaps it.
 * Entry hides this sprite and shows changeLaser after a short yield, and exit restores both at
 * once.
 */
using UnityEngine;
using System.Collections;

public class ChangeLaserBeam : MonoBehaviour
{
	public SpriteRenderer changeLaser;
	private SpriteRenderer mySprite;

	void Start () 
	{
		mySprite = GetComponent<SpriteRenderer>();	
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "LaserBlocker")
		{	
			CoroutineManager.Core.startCoroutine(EnableDisable());
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "LaserBlocker")
		{	
			mySprite.enabled = true;
			// changeLaser is optional; when it is null, only this sprite toggles.
			if(changeLaser != null)
				changeLaser.enabled = false;
		}
	}

	IEnumerator EnableDisable()
	{
		yield return 0.3f;
		mySprite.enabled = false;
		if(changeLaser != null)
			changeLaser.enabled = true;
	}
}
