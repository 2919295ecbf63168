/*
 * When an object with a DeathTouch enters this trigger, its DeathTouch is disabled. If the object
 * also has an AudioSource, its IndianaRocksSound is told not to play again. Objects named Big Rock
 * or Medium Rock get a 0.5 fade out, and DisableAudio then turns off the source.
 */
using UnityEngine;
using System.Collections;

public class IndianaDisableDeathTouch : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D col)
    {
		if (col.gameObject.GetComponent<DeathTouch>() != null)
		{
			col.gameObject.GetComponent<DeathTouch>().enabled = false;
			if (col.gameObject.GetComponent<AudioSource>() != null)
			{
				// Any object with an AudioSource must also carry IndianaRocksSound, since this
				// reads it without a null check.
				col.gameObject.GetComponent<IndianaRocksSound>().dontPlayAgain = true;
				if (col.gameObject.name == "Big Rock")
				{
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", col.gameObject.GetComponent<AudioSource>()));
				}
				else if (col.gameObject.name == "Medium Rock")
				{
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", col.gameObject.GetComponent<AudioSource>()));
				}
				CoroutineManager.Core.startCoroutine(DisableAudio(col.gameObject.GetComponent<AudioSource>()));
			}
		}
    }

    IEnumerator DisableAudio(AudioSource audio)
    {
        yield return 0.5f;
        audio.enabled = false;
    }
}
