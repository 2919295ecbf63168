/*
 * Moves one platform around a loop of eight points held by the parent CircleSvastikasBehaviour,
 * using the object's name as its current index. Each step parses the name, advances it modulo 8,
 * renames the object and tweens linearly to that point over 4 seconds. iTween's oncomplete calls
 * MoveNext, which repeats the step, so the loop never ends. A touching player is parented to the
 * platform so it rides along.
 */
using UnityEngine;
using System.Collections;

public class CircleSvastikas : MonoBehaviour
{
	private CircleSvastikasBehaviour csb;
	private int nameNum;
	private Vector3 position;

	// Use this for initialization
	void Start ()
	{
		csb = GetComponentInParent<CircleSvastikasBehaviour>();

		CoroutineManager.Core.startCoroutine(StartMoving());

	}
	
	IEnumerator StartMoving()
	{
		// positions is filled in the parent's Start, which must have run before the lookup below.
		yield return 0.5f;
		
		// The name must be an integer from 0 to 7; for example, "7" becomes 8, wraps to 0, and the
		// object is renamed "0".
		nameNum = int.Parse(name);
		
		nameNum++;
		
		if(nameNum == 8)
		{
			nameNum = 0;
		}
		
		name = nameNum.ToString();
		
		position = csb.positions[nameNum];
		
		iTween.MoveTo (gameObject, iTween.Hash("position", position, "time", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			col.transform.parent = transform;
		}
	}
	
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			col.transform.parent = null;
		}
	}
	
	void MoveNext()
	{
		nameNum = int.Parse(name);

		nameNum++;

		if(nameNum == 8)
		{
			nameNum = 0;
		}

		name = nameNum.ToString();

		position = csb.positions[nameNum];
		
		iTween.MoveTo (gameObject, iTween.Hash("position", position, "time", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
	}
}
