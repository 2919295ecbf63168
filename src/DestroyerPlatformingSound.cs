using UnityEngine;

/// <summary>
/// Plays the attached sound only while the door's x lies inside its travel range and stops it
/// outside that range.
/// </summary>
public class DestroyerPlatformingSound : MonoBehaviour {

    public GameObject buttonDoor;

    private ButtonDoor buttonDoorScript;

    private AudioSource audio;

    private float startX, endX;

    private bool moving;

    private bool once;

	// Use this for initialization
	void Start ()
    {
        audio = GetComponent<AudioSource>();
        buttonDoorScript = buttonDoor.GetComponent<ButtonDoor>();

        // The 0.3 margin at each end keeps the sound silent when the door is resting at either end
        // point. For example, with the door at 10 and offset.x 4, the range is 10.3 to 13.7.
        startX = buttonDoor.transform.position.x + 0.3f;
        endX = buttonDoor.transform.position.x + buttonDoorScript.offset.x - 0.3f;
	}
	
	// Update is called once per frame
	void Update () {

        if (buttonDoor.transform.position.x >= startX && buttonDoor.transform.position.x <= endX)
            moving = true;
        else
            moving = false;

        if (moving && !audio.isPlaying)
            audio.Play();

        if (!moving && audio.isPlaying)
            audio.Stop();


    }
}
