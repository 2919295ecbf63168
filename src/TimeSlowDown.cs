/*
 * When the player enters the trigger, eases their velocity to zero over one second through
 * ValueCallback. It also plays the optional GAF clip, sets the time-slowed animator flags, sets
 * SetPlyFall.stop and moves to the next canvas. After fixedDuration seconds, FixedDelayEnd clears
 * the stop flag and the time-slowed flag and returns to the previous canvas.
 */
using UnityEngine;
using System.Collections;

public class TimeSlowDown : MonoBehaviour
{
    private Vector2 plyVelocity;
    private GameObject ply;
    private Vector2 actualVelocity;
    private Rigidbody2D plyRB;

    public GAF.Core.GAFMovieClip animation;
    public float fixedDuration;


    void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.tag == "Player") 
        {
            ply = col.gameObject;
            plyRB = ply.GetComponent<Rigidbody2D>();
            plyVelocity = plyRB.GetComponent<Rigidbody2D>().velocity;
            actualVelocity = plyVelocity;


            iTween.ValueTo(col.gameObject, iTween.Hash("from", actualVelocity, "to", Vector2.zero, 
                   "time", 1f, 
                   "onupdate", "ValueCallback", 
                   "onupdatetarget", this.gameObject));

            if (animation != null)
                animation.play();
            // fixedDuration starts counting at entry, alongside the one-second velocity tween.
            CoroutineManager.Core.startCoroutine(FixedDelayEnd());
            ply.GetComponent<Animator>().SetFloat("animDirection", 1);
            ply.GetComponent<Animator>().SetBool("timeSlowed", true);
            SetPlyFall.stop = true;
            CanvasesController.NextCanvas();
        }
    }

    /// <summary>
    /// Target of the "onupdate" name; it writes each interpolated velocity into the player's
    /// rigidbody.
    /// </summary>
    public void ValueCallback(Vector2 a)
    {
        plyRB.velocity = a;
    }

    IEnumerator FixedDelayEnd() 
    {
        // Under CoroutineManager a float yield waits that many seconds.
        yield return fixedDuration;
        SetPlyFall.stop = false;
        ply.GetComponent<Animator>().SetBool("timeSlowed", false);
        CanvasesController.PreviousCanvas();
    }
}
