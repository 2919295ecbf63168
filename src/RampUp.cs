/*
 * Once anything tagged Player enters the trigger, the ramp glides toward pos. Because goUp is
 * never cleared, it keeps moving after the player leaves.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/RampUp")]
public class RampUp : MonoBehaviour
{
    public GameObject ramp;
    public Vector3 pos;
    public float speed;
    bool goUp;
    Vector3 smoothDampVelocity = Vector3.zero;
	// Use this for initialization
	void Start ()
    {
	    	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(goUp)
        {
            // The smoothing time scales with frame time, here deltaTime times speed.
            ramp.transform.position = Vector3.SmoothDamp(ramp.transform.position, pos, ref smoothDampVelocity, Time.deltaTime * speed);
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            goUp = true;
        }
    }
}
