/*
 * Caches the PlatformTweener on Start and offers PlayAudio, which plays this object's AudioSource.
 */
using UnityEngine;

public class KillerPlatformHitGround : MonoBehaviour {

    PlatformTweener pt;

    void Start()
    {
        pt = GetComponent<PlatformTweener>();
    }

    void PlayAudio()
    {
        GetComponent<AudioSource>().Play();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
    }
}
