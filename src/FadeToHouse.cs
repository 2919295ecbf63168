/*
 * Eases the camera on a schedule. After their own delays, it starts moving the orthographic size
 * toward sizeToFadeTo, moving toward posToLerpTo and later switching to secondPosToLerpTo. The
 * three coroutines started in Start only set flags; FixedUpdate does the movement while those
 * flags are on. The Lerp flag selects SmoothDamp and inverseLerp selects a plain Lerp.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Camera/FadeToHouse")]
public class FadeToHouse : MonoBehaviour {

	public float sizeToFadeTo;
	public float sizeLerpSpeed;
	public float sizeLerpDelay;

	public bool Lerp, inverseLerp;
	private Camera cam;

	public bool lerpPosition;
	public Vector3 posToLerpTo;
	public float posLerpDelay;
	public float posLerpSpeed;
	private bool shouldReallyLerpPos;


	private bool shouldReallyLerpSize;


	public bool lerpSecondPosition;
	public Vector3 secondPosToLerpTo;
	public float secondPosLerpDelay;
	public float secondPosLerpSpeed;
	private bool shouldReallyLerpSecondPos;


	private float velocity;
	private Vector3 vectorVelocity = Vector3.zero;

	// Use this for initialization
	void Start () {
	
		// If both are ticked, SmoothDamp mode is kept, so only one size branch applies.
		if (Lerp && inverseLerp) {
			inverseLerp = false;
			Lerp = true;
		}

		cam = GetComponent<Camera>();

		CoroutineManager.Core.startCoroutine(DelayPosLerp());

		CoroutineManager.Core.startCoroutine(DelaySizeLerp());

		CoroutineManager.Core.startCoroutine(DelaySecondPosLerp());
	}

	IEnumerator DelayPosLerp(){
		yield return posLerpDelay;

		if (lerpPosition) {
			shouldReallyLerpPos = true;
		}
	}

	IEnumerator DelaySecondPosLerp(){
		yield return secondPosLerpDelay;

		lerpPosition = false;

		// If lerpSecondPosition is false, the first move keeps running, because
		// shouldReallyLerpPos is only cleared inside this branch.
		if (lerpSecondPosition) {
			shouldReallyLerpPos = false;
			shouldReallyLerpSecondPos = true;
		}
	}

	IEnumerator DelaySizeLerp(){
		yield return sizeLerpDelay;

		shouldReallyLerpSize = true;

		// Canvas scaling starts once, together with the size ease.
		CanvasesController.ScaleCurrentCanvas(sizeToFadeTo, sizeLerpSpeed);
	}

	// Update is called once per frame
	void FixedUpdate () {
		
		if (shouldReallyLerpSize) {
			if (Lerp) {
				// smoothTime here is Time.deltaTime * sizeLerpSpeed, so a larger speed slows the
				// approach (a 0.02 step with speed 50 gives 1 second), while in the Lerp branch a
				// larger speed is faster.
				cam.orthographicSize = Mathf.SmoothDamp (cam.orthographicSize, sizeToFadeTo, ref velocity, Time.deltaTime * sizeLerpSpeed);
			} else if (inverseLerp) {
				cam.orthographicSize = Mathf.Lerp (cam.orthographicSize, sizeToFadeTo, Time.deltaTime * sizeLerpSpeed);
			}
		}

		if (shouldReallyLerpPos) {
			// Both position moves share vectorVelocity, so the second move inherits the velocity
			// of the first.
			transform.position = Vector3.SmoothDamp(transform.position, posToLerpTo, ref vectorVelocity, Time.deltaTime * posLerpSpeed);
		}

		if (shouldReallyLerpSecondPos) {
			transform.position = Vector3.SmoothDamp(transform.position, secondPosToLerpTo, ref vectorVelocity, Time.deltaTime * secondPosLerpSpeed);
		}

	}
}
