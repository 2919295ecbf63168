using UnityEngine;

/// <summary>
/// Turns a SwitchActivator back off after finishTime seconds, playing a ticking sound meanwhile.
/// </summary>
public class SwitchOnTimer : MonoBehaviour 
{
    private SwitchActivator swa;
    public float finishTime;
    private float timer;
    public AudioSource timerAudio;

	// Use this for initialization
	void Start () 
    {
        swa = GetComponent<SwitchActivator>();
	}
	
	private void FixedUpdate () 
    {
        if (this.swa.activated)
        {
            this.timer += Time.deltaTime;
            if (!this.timerAudio.isPlaying)
            {
                this.timerAudio.Play();
            }
        }

        // Timer is not cleared if the lever is turned off early, so the next activation ends
        // sooner.
        if (this.timer >= this.finishTime)
        {
            this.swa.activated = false;
            this.timer = 0;
            if (this.timerAudio.isPlaying)
            {
                this.timerAudio.Stop();
            }
        }
    }
}
