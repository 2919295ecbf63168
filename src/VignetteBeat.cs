/*
 * Pulses a vignette on the camera. Beat stores static timing and starts a pair of coroutines that
 * switch beatDown on and off in turn. Update eases the intensity toward three times its start
 * value while beatDown is set, and back to the start value otherwise. The pulse count lives in
 * static fields, so one component drives it.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class VignetteBeat : MonoBehaviour {

    private VignetteAndChromaticAberration vignette;

    private float targetVignetting;
    private float startVignetting;

    private static bool beatUp;
    private static bool beatDown;
    private static int counter;
    private static int maxTimes;

    private static float beatSpeedIn;
    private static float beatSpeedOut;

	void Start () {
        counter = 0;
        vignette = GetComponent<VignetteAndChromaticAberration>();
        startVignetting = vignette.intensity;
	}
	
	void Update () {
        if (beatDown) {
            vignette.intensity = Mathf.Lerp(vignette.intensity, startVignetting * 3, Time.deltaTime * beatSpeedIn);
        } else {
            vignette.intensity = Mathf.Lerp(vignette.intensity, startVignetting, Time.deltaTime * beatSpeedOut);
        }
	}

    public static void Beat(int times, float speedIn, float speedOut) {
        counter = 0;
        maxTimes = times;
        beatSpeedIn = speedIn;
        beatSpeedOut = speedOut;
        CoroutineManager.Core.startCoroutine(BeatDown(0.1f));

        print("Beat init!");
    }

    private static IEnumerator BeatDown(float delay) {
        yield return delay;

        // Each down-and-up pair counts one beat. When counter reaches maxTimes the chain ends with
        // beatDown false, so the intensity settles back. A new Beat resets the counter without
        // stopping a chain already running.
        if (counter < maxTimes) {
            beatDown = true;
            beatUp = false;

            CoroutineManager.Core.startCoroutine(BeatUp(0.5f));
        }
    }

    private static IEnumerator BeatUp(float delay) {
        yield return delay;

        if (counter < maxTimes) {
            beatDown = false;
            beatUp = true;

            CoroutineManager.Core.startCoroutine(BeatDown(1f));

            counter++;
        }
    }
}
