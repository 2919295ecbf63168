/*
 * Raises a hand 0.75 units above its starting point. It starts after the player enters its trigger
 * and a random yield of 0 to 1.3. The movement is smoothed in FixedUpdate, and a sound fades in on
 * the first rise only.
 */
using System.Collections;
using UnityEngine;

public class ZombieHandBehavior : MonoBehaviour {

    private bool goUp = false;
    private Vector3 finalDestination;
    Vector3 smoothDampVel = Vector3.zero;
    private float randomNumber;

    private bool playedSoundOnce = false;

	void Start () {
        // Fixed at Start, so the hand rises relative to where it stood then.
        finalDestination = new Vector3(0f, 0.75f, 0f) + transform.position;

        randomNumber = Random.Range(0f, 1.3f); randomNumber = Random.Range(0f, 1.3f);
    }
	
	void FixedUpdate () {
	    if (goUp)
        {
            // In FixedUpdate Time.deltaTime is the fixed step, so the smoothing time is 30 steps:
            // 0.6 s at the 0.02 step, whatever the frame rate.
            transform.position = Vector3.SmoothDamp(transform.position, finalDestination, ref smoothDampVel, Time.deltaTime * 30);
        }
	}

    void OnTriggerEnter2D (Collider2D col)
    {
        if(col.tag == "Player")
        {
            // Each entry starts another timer; later ones only set goUp again, and the sound flag
            // blocks a repeat fade.
            CoroutineManager.Core.startCoroutine(RandomTime());
        }
    }

    IEnumerator RandomTime()
    {
        yield return randomNumber = Random.Range(0f, 1.3f);

        goUp = true;

        if (!playedSoundOnce)
        {
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.4f, "in", GetComponent<AudioSource>()));
            playedSoundOnce = true;
        }
    }


}
