/*
 * Controls a guiding light that waits off-screen beside the camera and glides in next to it while
 * the static hopeLightShowUp is set. The static flag left chooses the side. Showing it enables its
 * lens flare and fades its voice in once. Three seconds after it hides, the flare is turned off
 * and a still-playing voice fades out.
 */
using UnityEngine;
using System.Collections;

public class HopeLightAppear : MonoBehaviour 
{
	public bool visible;

	public static bool hopeLightShowUp;
	
	public static bool left;

	Camera cam;
	Vector3 plusPos;
	Vector3 posInCamera;
	
	float cameraSize;

	Vector3 vecVel;

	bool resetOnce;

	AudioSource hopeVoice;

	bool playVoiceOnce;

	void Start () 
	{
		cam = Camera.main;

		cameraSize = cam.orthographicSize;
		// Hidden offset is (15,0,0) from the camera; shown offset is (3,0,0).
		plusPos = new Vector3(15, 0, 0);
		posInCamera = new Vector3(3, 0, 0);
		
		hopeLightShowUp = false;
		
		hopeVoice = GetComponent<AudioSource>();
		playVoiceOnce = false;
		
		resetOnce = true;
	}

	void Update () 
	{
		// Keeps the light at z = 7 while visible; hidden, the lines below put it beside the camera,
		// at the camera's z.
		transform.position = new Vector3(transform.position.x, transform.position.y, 7);
		
		if (!visible && !left) 
		{
			transform.position = cam.transform.position + plusPos;
		}
		if (!visible && left) 
		{
			transform.position = cam.transform.position - plusPos;
		}
		if (hopeLightShowUp) 
		{
			visible = true;
			GetComponent<LensFlare>().enabled = true;
			// Arms the reset, so the first FixedUpdate after hopeLightShowUp clears starts
			// ResetValues exactly once.
			resetOnce = false;
				
			if (!playVoiceOnce) 
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio (0.5f, "in", hopeVoice));
				playVoiceOnce = true;
			}
		}
	}
	
	void FixedUpdate()
	{
		if (hopeLightShowUp && !left) 
		{
			// The smoothing time is deltaTime*30, for example 0.6 s at a 0.02 s step.
			transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position + posInCamera, ref vecVel, Time.deltaTime * 30);
		}
		if (hopeLightShowUp && left) 
		{
			transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position - posInCamera, ref vecVel, Time.deltaTime * 30);
		}
		
		if (!hopeLightShowUp) 
		{
			if (!left) 
			{
				// While hiding, the target scales with the camera: orthographic size 5 puts it 15
				// × 2.5 = 37.5 units to the side.
				transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position + plusPos * (cameraSize * 0.5f), ref vecVel, Time.deltaTime * 30);
			} else {
				transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position - plusPos * (cameraSize * 0.5f), ref vecVel, Time.deltaTime * 30);
			}
			
			if (!resetOnce) 
			{
				CoroutineManager.Core.startCoroutine(ResetValues());
				resetOnce = true;
			}
		}
	}
	
	IEnumerator ResetValues() 
	{
		yield return new WaitForSeconds(3.0f);
		GetComponent<LensFlare>().enabled = false;
		visible = false;
		
		if (hopeVoice.isPlaying) 
		{
			CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio (0.2f, "out", hopeVoice));
			// playVoiceOnce is cleared only here, so the voice can play again on the next show
			// only if it was still playing when hidden.
			playVoiceOnce = false;
		}
	}
}
