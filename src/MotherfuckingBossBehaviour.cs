/*
 * Counts stalagmite hits on the boss and drives its GAF animations. Each hit from a stalagmite
 * that can still harm the boss lowers BossHealth.health. Above zero, the boss plays Injured once
 * and an on_stop_play handler returns it to looping Idle. At zero it plays Death, the ending
 * platform is scaled by iTween once, both fight sequences are disabled, a music fade-out starts,
 * and the Death handler destroys the boss object.
 */
using UnityEngine;
using GAF.Core;
using GAF.Objects;
using GAF.Assets;
using GAF.Timeline;
using GAFInternal.Core;

public class MotherfuckingBossBehaviour : MonoBehaviour {

    public static bool canHarm;

    GameObject previousStalagmite;

    public BossFightSequence2 sequence2;
    public BossFightSequence1 sequence1;

    public GameObject endingPlatform;

    bool once;

    public AudioSource bossMusic;

    void Start ()
    {
        canHarm = true;
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Stalagmite" && canHarm && col.gameObject.GetComponent<BossFightStalagmite>().canHarmBoss)
        {
            BossHealth.health--;

            // Compared with != 0, so with health 3 the third hit takes the death branch.
            if (BossHealth.health != 0)
            {
                GetComponent<GAFMovieClip>().setSequence("Injured", true);
                GetComponent<GAFMovieClip>().setAnimationWrapMode(GAFWrapMode.Once);
                GetComponent<GAFMovieClip>().on_stop_play += BackToIdle;

                col.gameObject.GetComponent<GAFMovieClip>().setSequence("Destroy", true);

                // Clearing canHarmBoss stops the same stalagmite from scoring again while its
                // Destroy animation plays.
                col.gameObject.GetComponent<BossFightStalagmite>().canHarmBoss = false;
            }
            else
            {
                GetComponent<GAFMovieClip>().setSequence("Death", true);
                GetComponent<GAFMovieClip>().setAnimationWrapMode(GAFWrapMode.Once);
                GetComponent<GAFMovieClip>().on_stop_play += PwnObdetixBoss;

                if (!once)
                {
                    iTween.ScaleTo(endingPlatform, new Vector3(0.18f, 0.09f, 9.22f), 0.5f);
                    once = true;
                }

                sequence2.enabled = false;
                sequence1.enabled = false;

                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(5f, "out", bossMusic));
            }

        }
    }

    void BackToIdle(IGAFMovieClip _clip)
    {
        GetComponent<GAFMovieClip>().setSequence("Idle", true);
        GetComponent<GAFMovieClip>().setAnimationWrapMode(GAFWrapMode.Loop);
        // Removes itself, so the next clip stop does not return here unless another hit subscribes
        // it again.
        GetComponent<GAFMovieClip>().on_stop_play -= BackToIdle;
    }

    void PwnObdetixBoss(IGAFMovieClip _clip)
    {
        Destroy(this.gameObject);
    }
}
