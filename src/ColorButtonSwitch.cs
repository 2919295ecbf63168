/*
 * Broadcasts its PushGroundButton's overrideColor, read once at Start, through the static
 * SwitchStepped event each time a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class ColorButtonSwitch : MonoBehaviour
{
	private Color color;
	public delegate void SwitchSteppedEventHandler(Color color);
	public static event SwitchSteppedEventHandler SwitchStepped;
	
	// Use this for initialization
	void Start ()
	{
		color = GetComponent<PushGroundButton>().overrideColor;
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			OnSwitchStepped(color);
		}
	}
	
	void OnSwitchStepped(Color color)
	{
		if(SwitchStepped != null)
		{
			SwitchStepped(color);
		}
	}
}
