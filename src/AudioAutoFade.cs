/*
 * Fades an AudioSource between silence and the maxVolume of its SetAudioVolumeFromOptions
 * component. That component is disabled during the fade and re-enabled after it. Fading in starts
 * playback first, and fading out stops playback at the end.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Other/AudioAutoFade")]

public class AudioAutoFade : MonoBehaviour {
	public static IEnumerator FadeAudio(float timer, string fadeType, AudioSource audio) {
		if (fadeType == "in" && !audio.isPlaying)
			audio.Play ();

		float start = fadeType == "in" ? 0.0f : audio.gameObject.GetComponent<SetAudioVolumeFromOptions> ().maxVolume;
		float end = (fadeType == "in") ? audio.gameObject.GetComponent<SetAudioVolumeFromOptions>().maxVolume : 0.0f;
		float i = 0f;
		
		// Fraction of the fade per second: timer 2 gives 0.5, so i passes 1 after about 2 s.
		float step = 1f / timer;

		audio.gameObject.GetComponent<SetAudioVolumeFromOptions> ().enabled = false;
		while (i <= 1f) {
			i += step * Time.deltaTime;
					
			audio.volume = Mathf.Lerp (start,end,i);
			yield return step * Time.deltaTime;
		}

		if (fadeType == "out" && audio.isPlaying)
			audio.Stop ();


		audio.gameObject.GetComponent<SetAudioVolumeFromOptions> ().enabled = true;
	}
}
