/*
 * Moves a platform by offset and back again with iTween, chaining the two MoveBy tweens through
 * their oncomplete callbacks. It raises the GoneUp and GoneDown events after the configured
 * delays. The Hashtables built once in Start are reused for every tween. Update pauses or resumes
 * this object's move-type tweens from shouldMove, and starts the first tween if Start did not.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformTweener : MonoBehaviour {

	[Header ("BITNO! Koristi ili speed ili time(sekunde)!")]
	public bool moveOnlyOneDirection;
	public Vector3 offset;
	public float speedOne;
	public float speedTwo;
	public float timeOne;
	public float timeTwo;
	public float delayOne;
	public float delayTwo;



	private Vector3 offsetOne;
	private Vector3 offsetTwo;

	private Hashtable goUp = new Hashtable();
	private Hashtable goDown = new Hashtable();

	public bool shouldMove;

	private SpriteRenderer sr;

	private bool startedMoving;

	public bool movePlayerWithIt;

	public Vector3 startPosition;

	[Header("Ako je ovaj bool true koristice easingType")]
	public bool koristiEasing;
	public iTween.EaseType easeType;

    public delegate void GoneUpEventHandler();
    public event GoneUpEventHandler GoneUp;

    public delegate void GoneDownEventHandler();
    public event GoneDownEventHandler GoneDown;



	void Start () {

        startPosition = transform.position;

        sr = GetComponent<SpriteRenderer>();

		offsetOne = offset;
		offsetTwo = -offset;

		goUp.Add("amount", offsetOne);
		goUp.Add("delay", delayOne);
		goUp.Add("oncomplete", "GoUpDone");
		// iTween sends the oncomplete message to this object when each tween ends, which drives
		// the alternation between the two moves.
		goUp.Add("oncompletetarget", this.gameObject);
		goUp.Add("name", "goUp");
		if (koristiEasing)
		{
			goUp.Add("easetype", easeType);
			goDown.Add("easetype", easeType);
		}
		// Only nonzero speed or time values are passed to iTween; leaving both at 0 passes
		// neither.
		if (speedOne != 0)
		{
			goUp.Add("speed", speedOne);
		}
		if (timeOne != 0)
		{
			goUp.Add("time", timeOne);
		}

		goDown.Add("amount", offsetTwo);
		goDown.Add("delay", delayTwo);
		goDown.Add("oncomplete", "GoDownDone");
		goDown.Add("oncompletetarget", this.gameObject);
		goDown.Add("name", "goDown");
		if (speedTwo != 0)
		{
			goDown.Add("speed", speedTwo);
		}
		if (timeTwo != 0)
		{
			goDown.Add("time", timeTwo);
		}

		// Update pauses and resumes the motion by the tweens' type, "move".
		if (shouldMove)
		{
		iTween.MoveBy(this.gameObject, goUp);
			startedMoving = true;
		} else
		{
			startedMoving = false;
		}
		
	}

    /// <summary>
    /// Runs when the offset move ends and starts the return move unless moveOnlyOneDirection is
    /// set, in which case motion stops. Either way GoneDown is raised delayTwo seconds later.
    /// </summary>
    public void GoUpDone()
    {

		if (!moveOnlyOneDirection)
		{
			iTween.MoveBy(gameObject, goDown);
		}


        CoroutineManager.Core.startCoroutine(OnGoneDown());
    }

	/// <summary>
	/// Runs when the return move ends, restarts the offset move and raises GoneUp after delayOne
	/// seconds.
	/// </summary>
	public void GoDownDone()
	{
		iTween.MoveBy(gameObject, goUp);
        CoroutineManager.Core.startCoroutine(OnGoneUp());

    }

    private IEnumerator OnGoneUp()
    {
        yield return new WaitForSeconds(delayOne);
        if (GoneUp != null)
        {
            GoneUp();
        }
    }

    private IEnumerator OnGoneDown()
    {
        yield return new WaitForSeconds(delayTwo);
        if (GoneDown != null)
        {
            GoneDown();
        }

    }

	void Update()
	{

		if (!shouldMove)
		{
			iTween.Pause(this.gameObject, "move");


		} else
		{
			iTween.Resume(this.gameObject, "move");

			// Handles platforms that began with shouldMove false: the first tween starts on the
			// frame shouldMove turns true.
			if (!startedMoving)
			{
				iTween.MoveBy(this.gameObject, goUp);
				startedMoving = true;
			}
		}

	}

	void OnCollisionEnter2D(Collision2D col) {

		if (movePlayerWithIt && col.gameObject.tag == "Player")
		{
			col.gameObject.transform.parent = this.gameObject.transform;
		}

		// Any colliding object, player or not, is parented while movePlayerWithIt is set, so the
		// tween's transform motion carries it.
		if (movePlayerWithIt)
		{
			col.gameObject.transform.parent = this.gameObject.transform;
		}
	}

	void OnCollisionExit2D(Collision2D col) {

		if (movePlayerWithIt && col.gameObject.tag == "Player")
		{
			col.gameObject.transform.parent = null; 
		}

		// Leaving the platform makes the object a root object, whatever its parent was before
		// contact.
		if (movePlayerWithIt)
		{
			col.gameObject.transform.parent = null; 
		}
	}
}
