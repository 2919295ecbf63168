/*
 * Runs a one-time earthquake once the player enters this trigger. Each frame it shakes the camera
 * around the player with a decaying strength and fades in the quake audio. After releaseRockTime
 * it frees the five rocks if releaseRocks is set, then releases the IndianaRock. Start disables
 * the component when PlayerPrefs record that rocks already fell, and the audio fades out the first
 * time shake is under 0.025.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/IndianaJones")]

public class IndianaJones : MonoBehaviour
{
    public bool releaseRocks;
    public GameObject IndianaRock;
    bool triggered;
    public GameObject camera;
    bool startEartquake;
    public float shakeAmount;
    public float decreaseFactor;
    public float shake;
    public ParticleSystem earthquakeParticles;
    float earthquakeTimer;
    public float releaseRockTime;

    float IndianaRockTimer;
    public AudioSource earthquakeAudio;
    bool earthquakeStartedAudio;

    bool fadeInCoroutineEQ;
    bool fadeOutCoroutineEQ;

    public GameObject player;
    public GameObject theRockOfNotDeath;
    public GameObject theRockOfNotDeath2;
    public GameObject theRockOfNotDeath3;
    public GameObject theRockOfNotDeath4;
    public GameObject theRockOfNotDeath5;

    public float fadeInSound;
    public float fadeOutSound;

    void Start()
    {
        triggered = false;
        earthquakeStartedAudio = false;
        fadeInCoroutineEQ = false;
        fadeOutCoroutineEQ = false;

        // PlayerPrefs.GetFloat returns 0 for a missing key, so a fresh save runs the whole
        // sequence.
        if (PlayerPrefs.GetFloat("RocksFallenAlready") == 1 ||
        PlayerPrefs.GetFloat("FallenOnlyBigRock") == 1)
        {
            this.enabled = false;
        }
    }

    void Update()
    {
        if (triggered)
        {
            StartEartquake();
            earthquakeTimer += Time.deltaTime;

            // earthquakeStartedAudio limits Play and the fade-in to the first triggered frame.
            if (!earthquakeStartedAudio)
            {
                earthquakeAudio.Play();

                if (!fadeInCoroutineEQ)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(fadeInSound, "in", earthquakeAudio));
                    fadeInCoroutineEQ = true;
                }

                earthquakeStartedAudio = true;
            }
        }

        // Fades out once, the first time shake is under 0.025.
        if (shake < 0.025f && !fadeOutCoroutineEQ)
        {
            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(fadeOutSound, "out", earthquakeAudio));
            fadeOutCoroutineEQ = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && !triggered)
        {
            triggered = true;
            col.GetComponent<AudioSource>().enabled = true;
        }
    }

    void StartEartquake()
    {
        if (shake > 0)
        {
            // The camera goes to the player's position plus a random offset inside a sphere of
            // radius shake, then z is pinned to -10 so only x and y jitter.
            camera.transform.localPosition = player.transform.position + Random.insideUnitSphere * shake;
            camera.transform.localPosition = new Vector3(camera.transform.localPosition.x, camera.transform.localPosition.y, -10f);
            // The decay is linear: with shake 0.5 and decreaseFactor 1, shaking lasts 0.5 seconds
            // of frame time.
            shake -= Time.deltaTime * decreaseFactor;

            // This check passes on every frame from releaseRockTime until shake reaches zero, so
            // the release lines and a new IndianaRockEnable run on each of those frames.
            if (earthquakeTimer >= releaseRockTime)
            {
                if (releaseRocks)
                {
                    theRockOfNotDeath.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath2.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath3.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath4.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath5.GetComponent<Rigidbody2D>().isKinematic = false;
                }
                CoroutineManager.Core.startCoroutine(IndianaRockEnable());
            }
        }
        else
        {
            // A shake that stepped below zero is reset to 0, which also keeps the fade-out check
            // in Update true.
            shake = 0f;
        }
    }

    /// <summary>
    /// After yielding 2f the IndianaRock becomes dynamic, and a follow-up coroutine turns off its
    /// DeathTouch after yielding 6f.
    /// </summary>
    IEnumerator IndianaRockEnable()
    {
        yield return 2f;
        IndianaRock.GetComponent<Rigidbody2D>().isKinematic = false;
        CoroutineManager.Core.startCoroutine(IndianaRockDeathTouchOff());
    }

    IEnumerator IndianaRockDeathTouchOff()
    {
        yield return 6f;
        IndianaRock.GetComponent<DeathTouch>().enabled = false;
    }
}
