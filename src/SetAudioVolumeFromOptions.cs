/*
 * Scales this AudioSource by the saved "AudioVolume" setting. The source's starting volume is used
 * for setting 10, and each step of the setting is worth a tenth of it. A per-frame coroutine
 * reapplies the scale whenever the source volume or the setting changes.
 */
using UnityEngine;
using System.Collections;

public class SetAudioVolumeFromOptions : MonoBehaviour {

    public float maxVolume;
    float minVolume;
    AudioSource audio;
    int generalVolumeMultiplier;
    float currentVolume;
    CoroutineNode node;

    void Start ()
    {
        audio = GetComponent<AudioSource>();
        maxVolume = audio.volume;
        // Example: a source volume of 0.8 gives 0.08 per step, so a setting of 6 yields 0.48.
        minVolume = maxVolume / 10;
        Recalculate();
    }
    void OnEnable()
    {
        node = CoroutineManager.Core.startCoroutine(CheckForAudioChange());
    }

    IEnumerator CheckForAudioChange()
    {
        while (true)
        {
            // Any outside change to audio.volume is overwritten by Recalculate on the next check.
            if (currentVolume != audio.volume)
            {
                Recalculate();
            }
            if(generalVolumeMultiplier != PlayerPrefs.GetInt("AudioVolume"))
            {
                Recalculate();
            }
            yield return 0;
        }
    }

    void Recalculate()
    {
        generalVolumeMultiplier = PlayerPrefs.GetInt("AudioVolume", 10);
        audio.volume = minVolume * generalVolumeMultiplier;
        currentVolume = audio.volume;
    }

    void OnDisable()
    {
        // Pauses the node started in OnEnable rather than removing it.
        CoroutineManager.Core.pauseCoroutine(node);
    }
}
