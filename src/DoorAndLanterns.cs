/*
 * Moves a door once when a switch's SwitchActivator turns on, using iTween with a bouncing ease,
 * and plays this object's audio with it. Start picks the direction from close: up 1.2 units when
 * false, down 1.2 when true. Once the sound stops playing, the object carrying this component
 * destroys itself, so the move is never repeated.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/DoorAndLanterns")]
public class DoorAndLanterns : MonoBehaviour
{
    public bool close;
    public GameObject door;
    public GameObject switchMechanic;
    SwitchActivator swa;
    Vector3 doorStartPos;
    Vector3 doorEndPos;
    Vector3 smoothDampVel = Vector3.zero;
    AudioSource audio;
    bool once = true;
    public float time;
    Vector3 offset;
    bool waitForAudio;

	// Use this for initialization
	void Start ()
    {
        swa = switchMechanic.GetComponent<SwitchActivator>();
        doorStartPos = door.transform.position;

        if (!close)
        {
            offset = new Vector3(0, 1.2f, 0);
        }
        else
        {
            offset = new Vector3(0, -1.2f, 0);
        }
        doorEndPos = door.transform.position + offset;
        audio = GetComponent<AudioSource>();

        // A time left at 0 in the inspector falls back to a 3 second move.
        if (time == 0)
        {
            time = 3f;
        }
	}	
	// Update is called once per frame
	void Update ()
    {
	    if (swa.activated && once)
        {
            Hashtable arguments = new Hashtable();
            arguments.Add("amount", offset);
            arguments.Add("time", time);
            arguments.Add("easetype", iTween.EaseType.easeOutBounce);
            iTween.MoveBy(door, arguments);

            once = false;
            audio.Play();
            waitForAudio = true;
        }

        // Checked every frame after the move starts, until Destroy in DoorFinished ends it.
        if (waitForAudio)
        {
            if (!audio.isPlaying)
            {
                DoorFinished();
            }
        }
	}

    public void DoorFinished()
    {
        Destroy(gameObject);
    }
}
