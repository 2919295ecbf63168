/*
 * Slams a door when the player first enters the trigger. The door eases toward its start position
 * shifted by yOffset, the sound plays, and this object is destroyed 1.5 s later, after which this
 * component no longer moves the door.
 */
using UnityEngine;
using System.Collections;

public class ViolentlyShutDoor : MonoBehaviour 
{
    public GameObject door;
    public float yOffset;
    private bool shouldShut;
    private Vector3 shutPos;
    private AudioSource audio;
    private bool shutOnce;

    private Vector3 smoothDampVel = Vector3.zero;

	// Use this for initialization
	private void Start () 
    {
        // The target is fixed from the door's position at Start, so a negative yOffset sends the
        // door down.
        shutPos = this.door.transform.position + new Vector3(0, yOffset, 0);
        audio = GetComponent<AudioSource>();
	}
	
	private void FixedUpdate () 
    {
        if (this.shouldShut)
        {
            this.door.transform.position = Vector3.SmoothDamp(this.door.transform.position, shutPos, ref smoothDampVel, Time.deltaTime * 2);
        }
    }

    private IEnumerator DestroySelf()
    {
        // This wait uses scaled time, so it lengthens when time is slowed.
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (shutOnce == false)
            {
                this.shouldShut = true;                
                shutOnce = true;
                CoroutineManager.Core.startCoroutine(DestroySelf());
                this.audio.Play();
            }
        }
    }
}
