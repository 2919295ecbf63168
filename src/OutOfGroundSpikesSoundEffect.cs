/*
 * Plays this object's AudioSource whenever any PlatformTweener on it or its children raises
 * GoneUp.
 */
using UnityEngine;

public class OutOfGroundSpikesSoundEffect : MonoBehaviour {

    PlatformTweener[] pt;

    void Start()
    {
        pt = GetComponentsInChildren<PlatformTweener>();
        foreach(PlatformTweener pt_ in pt)
        {
            pt_.GoneUp += PlaySound;
        }
    }

    void PlaySound()
    {
        GetComponent<AudioSource>().Play();
    }
	
}
