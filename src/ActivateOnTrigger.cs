/*
 * When a Player- or Balloon-tagged collider enters this trigger, every assigned target is started.
 * Platform tweens begin moving, the spike and rotator components are enabled, and an audio source
 * fades in through the CoroutineManager. Unassigned single fields and arrays are skipped by the
 * null checks.
 */
using UnityEngine;

public class ActivateOnTrigger : MonoBehaviour {

    [Header("Ako nesto treba da se aktivira, samo dodaj ispod")]
    public PlatformTweener pt;
    public PlatformTweener[] ptArray;

    public BadassKillerSpikes bks;
    public ConstantlyRotate[] cr;
    public AudioSource audio;

	void OnTriggerEnter2D(Collider2D col) {
       if (col.gameObject.tag == "Player" || col.gameObject.tag == "Balloon") {
            if (pt != null) {
                pt.shouldMove = true;
            }

            if (ptArray != null) {
                foreach (PlatformTweener pts in ptArray) {
                    pts.shouldMove = true;
                }
            }

            if (bks != null) {
                bks.enabled = true;
            }

            if (cr != null) {
                foreach (ConstantlyRotate crs in cr) {
                    crs.enabled = true;
                }
            }

            if (audio != null) {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "in", audio));
            }

            if (col.gameObject.tag == "Balloon") {
                // Controls are handed over only when the balloon enters the object with exactly
                // this name, so renaming it in the scene turns this step off.
                if (name == "ActivateOnTriggerEnableControls") {
                    col.gameObject.GetComponent<AirBalloonControls>().AllowControls();
                }
            }
        }
	}
}
