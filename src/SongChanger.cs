/*
 * When the player enters the trigger, it fades out one song and fades in another over the
 * configured times. A null source is skipped.
 */
using UnityEngine;

public class SongChanger : MonoBehaviour 
{
	public AudioSource songToStop;
	public AudioSource nextSong;

	public float fadeOutTime;
	public float fadeInTime;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") 
		{
			// The isPlaying checks make entering again harmless: a song already fading in is not
			// restarted, and a stopped song is not faded again.
			if (songToStop != null && songToStop.isPlaying) 
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(this.fadeOutTime, "out", songToStop));
			}

			if (nextSong != null && !nextSong.isPlaying) 
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(this.fadeInTime, "in", nextSong));
			}
		}
	}
}
