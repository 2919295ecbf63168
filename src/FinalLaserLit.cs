/*
 * Tints this sprite toward green while finalLaser is shown and back toward white when it is
 * hidden, easing three times faster toward green; LazerDoor reads finalLaser through this
 * component.
 */
using UnityEngine;

public class FinalLaserLit : MonoBehaviour {

	public SpriteRenderer finalLaser;
	private SpriteRenderer mySprite;
	private Color green;

	// Use this for initialization
	void Start () 
	{
		mySprite = GetComponent<SpriteRenderer>();
		green = Color.green;
	}
	
	void FixedUpdate () 
	{
		if(finalLaser.enabled)
		{
			mySprite.color = Color.Lerp(mySprite.color, green, Time.deltaTime*3);
		}
		else
		{
			mySprite.color = Color.Lerp(mySprite.color, Color.white, Time.deltaTime);
		}
	}
}
