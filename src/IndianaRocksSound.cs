/*
 * Plays one random clip from rockSounds when the rock collides while it is not kinematic. After
 * that, no clip plays until CheckToPlay resumes after yielding a third of that clip's length.
 */
using UnityEngine;
using System.Collections;

public class IndianaRocksSound : MonoBehaviour
{
    AudioSource audio;
    Rigidbody2D rb;
    public bool dontPlayAgain;
    bool watchForGround;

    float length;
    bool canPlay;

    public AudioClip[] rockSounds;

	// Use this for initialization
	void Start ()
    {
        canPlay = true;
        audio = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
	}

	void OnCollisionEnter2D(Collision2D col)
    {
            if (!rb.isKinematic && canPlay)
            {
                // The int Random.Range excludes its top, so i is a valid index, but rockSounds
                // must hold at least one clip because index 0 is read even when it is empty.
                int i = Random.Range(0, rockSounds.Length);
                length = rockSounds[i].length;

                // Only the pass where x equals i starts the cooldown, sets the clip and plays it.
                for (int x = 0; x < rockSounds.Length; x++)
                {
                    if (x == i)
                    {
                        CoroutineManager.Core.startCoroutine(CheckToPlay());
                        audio.clip = rockSounds[x];
                        audio.Play();
                        canPlay = false;
                    }
                }
            }
    }

    IEnumerator CheckToPlay()
    {
        yield return length/3;
        canPlay = true;
    }
}
