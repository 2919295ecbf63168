/*
 * When the player first touches this trigger, it starts the boss fight: it enables
 * BossFightSequence1 on the parent, switches to canvas 2, fades in the boss music and removes
 * itself.
 */
using UnityEngine;

public class ActivateSequences : MonoBehaviour {

    public bool sequence1;
    public bool sequence2;
    public bool sequence3;

    private bool once;

    public AudioSource bossMusic;

    void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (sequence1 && !once)
            {
                GetComponentInParent<BossFightSequence1>().enabled = true;

                once = true;

                CanvasesController.SetCanvas(2);
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(2, "in", bossMusic));

                // Destroying the trigger, together with once, ensures the start sequence runs a
                // single time.
                Destroy(gameObject);
            }
        }
    }
}
