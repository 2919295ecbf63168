/*
 * Moves the spikes down at speed once start is set. FixedUpdate eases them back under a cap 7.5
 * units above the player. Their sound fades in on the first moving frame and fades out once they
 * reach y = -58, where the component disables itself.
 */
using UnityEngine;

public class BadassKillerSpikes : MonoBehaviour
{

	public bool start;
	public float speed;
	public GameObject ply;
	private float forbidenPos;
	private AudioSource sound;

	private bool once;

	void Start ()
	{
		sound = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update ()
	{
		forbidenPos = ply.transform.position.y+7.5f;

		if (start == true)
		{
			transform.position -= new Vector3(0f, speed * Time.deltaTime, 0f);
			// once limits the fade-in to one start per run, and it is cleared on the way out so
			// the fade-out also runs once.
			if(!once)
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f,"in",sound));
				once = true;
			}
		}

		if (transform.position.y <= -58f)
		{
			if(once)
			{
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f,"out",sound));
				once = false;
			}

			start = false;
			enabled = false;
		}
	}
	
	void FixedUpdate ()
	{
		if (transform.position.y >= forbidenPos) 
		{
			// Lerp with deltaTime*10 pulls the spikes toward the cap gradually rather than
			// clamping them.
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, forbidenPos, transform.position.z), Time.deltaTime*10);
		}
	}	
}
