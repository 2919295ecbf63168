/*
 * Drives an idle creature with two self-restarting coroutines. One randomly sets the lookup or
 * blink animator flags; the other, when moves is set, gives random sideways nudges. Update darkens
 * the sprite after death or drowning and plays its sound once. Contact with a Player-tagged object
 * sets the scared state, which suppresses the random animations, and leaving contact reverses the
 * transition. The lookup and blink flags stay set until something calls ResetBools.
 */
using UnityEngine;
using System.Collections;

public class FluffballBehaviour : MonoBehaviour 
{
    public bool moves;
    private Animator anim;
    private float dice;
    private bool scared;

    public bool pickedUp;
    public bool dead;
    private Rigidbody2D rb;

    private SpriteRenderer spr;
    public bool drowned;
    /// <summary>
    /// The upward push, the low gravity and the sound are set on the first drowned frame only.
    /// </summary>
    private bool drownOnce = true;

    /// <summary>
    /// Makes the death sound play once; canPlayDeath must also be set from outside before it plays.
    /// </summary>
    private bool playDeathOnce;

    public bool canPlayDeath;

	// Use this for initialization
	private void Start () 
    {
        anim = GetComponent<Animator>();
        CoroutineManager.Core.startCoroutine(RandomBehavior());
        rb = GetComponent<Rigidbody2D>();
        spr = GetComponent<SpriteRenderer>();

        if (moves)
        {
            CoroutineManager.Core.startCoroutine(RandomMove());
        }
    }

    private void Update()
    {
        // dead is checked before drowned, so a dead fluffball fades to black at twice the drowning
        // rate and skips the drowning push.
        if (this.dead)
        {
            this.spr.color = Color.Lerp(this.spr.color, new Color32(0, 0, 0, 255), Time.deltaTime * 4);
            if (playDeathOnce == false && canPlayDeath == true)
            {
                GetComponent<AudioSource>().Play();
                playDeathOnce = true;
            }
        }
        else if (this.drowned)
        {
            this.spr.color = Color.Lerp(this.spr.color, new Color32(0, 0, 0, 255), Time.deltaTime * 2);
            if (drownOnce)
            {
                // One small upward push plus near-zero gravity on the same frame makes the body
                // drift slowly.
                rb.AddForce(Vector2.up * Time.deltaTime * 55,ForceMode2D.Force);
                this.rb.gravityScale = 0.05f;                
                if (canPlayDeath == true)
                {
                    GetComponent<AudioSource>().Play();
                }
                drownOnce = false;
            }            
        }
    }

    private IEnumerator RandomMove()
    {
        // Each wait re-schedules itself, so the loop keeps running forever, even after death;
        // the checks skip only the push.
        yield return new WaitForSecondsRealtime(Random.Range(3f, 7f));
        if (!this.pickedUp && !this.dead)
        {
            // Random.Range with int arguments excludes the maximum, so dice is 0 or 1 and one of
            // the two pushes always runs.
            this.dice = Random.Range(0, 2);

            if (dice == 0)
            {
                rb.AddForce(Vector2.left * Time.deltaTime * 2, ForceMode2D.Impulse);
            }
            else if (dice == 1)
            {
                rb.AddForce(Vector2.right * Time.deltaTime * 2, ForceMode2D.Impulse);
            }
        }
        CoroutineManager.Core.startCoroutine(RandomMove());
    }

    private IEnumerator RandomBehavior()
    {
        yield return new WaitForSecondsRealtime(Random.Range(1f, 3f));
        if (!this.pickedUp && !this.dead && !this.scared)
        {
            // The result is 0, 1 or 2; a 0 leaves the animator unchanged, so about one roll in
            // three does nothing.
            this.dice = Random.Range(0, 3);

            if (dice == 1)
            {
                anim.SetBool("lookup", true);
            }
            else if (dice == 2)
            {
                anim.SetBool("blink", true);
            }
        }
        CoroutineManager.Core.startCoroutine(RandomBehavior());
    }

    public void ResetBools ()
    {
        anim.SetBool("lookup", false);
        anim.SetBool("blink", false);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // scaredTransition is set to 1 here and to -1 on exit, selecting the direction of the
            // scared blend.
            anim.SetFloat("scaredTransition", 1);
            anim.SetBool("scared", true);
            this.scared = true;
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.SetFloat("scaredTransition", -1);
            // scared is cleared at once so the random animations can resume, while the animator's
            // scared flag is cleared 0.2 s of real time later.
            CoroutineManager.Core.startCoroutine(StopBeingScared());
            this.scared = false;
        }
    }

    private IEnumerator StopBeingScared()
    {
        yield return new WaitForSecondsRealtime(0.2f);
        anim.SetBool("scared", false);
    }
}
