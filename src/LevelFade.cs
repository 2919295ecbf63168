/*
 * Fades a full-screen image from opaque to transparent when a level starts, then removes the
 * object after 8 s.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class LevelFade : MonoBehaviour 
{
	public Image blackFade;
	
	void Start () 
	{
		this.blackFade.color = new Color32 (255, 255, 255, 255);
		CoroutineManager.Core.startCoroutine(this.DestroySelf());
	}
	
	void Update () 
	{
		// Alpha falls about exponentially at rate 0.9 per second, so after 8 s roughly 0.07% of it
		// remains.
		this.blackFade.color = Color.Lerp(this.blackFade.color, new Color32 (255, 255, 255, 0), Time.deltaTime * 0.9f);
	}
	
	IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds(8.0f);
		Destroy (this.gameObject);
	}
}
