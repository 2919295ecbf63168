/*
 * On player entry, puts a non-moving platform at its start raised by its y offset, and disables
 * the switch.
 */
using UnityEngine;

public class Otherworld3_specialCheckpoint1 : MonoBehaviour {


	public PlatformTweener pt;
	public SwitchActivator swa;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			if(pt.shouldMove == false)
			{
				pt.transform.position = pt.startPosition + new Vector3(0,pt.offset.y,0);
			}
			swa.canUseSwitch = false;
		}
	}

}
