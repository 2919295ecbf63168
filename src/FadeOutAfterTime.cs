/*
 * Waits time seconds, optionally tweens the object to transparent over 0.9 s, waits time seconds
 * again, then destroys it. With time = 2, the fade starts at 2 s and the object is removed at 4 s.
 */
using UnityEngine;
using System.Collections;

public class FadeOutAfterTime : MonoBehaviour 
{
	public bool justDestroy;
	public float time;
	
	void Start () 
	{
		CoroutineManager.Core.startCoroutine (this.Fader ());
	}
	
	IEnumerator Fader()
	{
		yield return new WaitForSeconds(this.time);

		if (!this.justDestroy) 
		{
			iTween.ColorTo (this.gameObject, new Color32 (255, 255, 255, 0), 0.9f);
		}

		yield return new WaitForSeconds(this.time);
		Destroy (this.gameObject);
	}
}
