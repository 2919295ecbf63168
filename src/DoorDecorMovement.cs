/*
 * Gives a decoration idle motion with iTween, set up once in Start. With tweenPosition, the object
 * jumps to a random offset from its placed position and moves back linearly, ping-ponging forever.
 * With tweenScale, it ping-pongs the same way between scaleTo and its editor scale. Both can run
 * together.
 */
using UnityEngine;
using System.Collections;

public class DoorDecorMovement : MonoBehaviour
{

    //movement
    public bool tweenPosition = false;

    public float maximumOffsetX;
    public float minimumOffsetX;

    public float maximumOffsetY;
    public float minimumOffsetY;

    public float positionSpeed;
    Hashtable hashPos;
    private float randomX;
    private float randomY;
    private Vector3 position;

    public bool tweenScale = false;
    public Vector3 scaleTo;
    public float scaleSpeed;
    Hashtable hashScale;

    // Use this for initialization
    void Start ()
    {
        if (tweenPosition == true)
        {
            // Random.Range on floats includes both ends. For example, an X range of -0.5..0.5 and
            // a Y range of 0..1 could give an offset of (0.2, 0.7), with z kept.
            randomX = Random.Range(minimumOffsetX, maximumOffsetX);
            randomY = Random.Range(minimumOffsetY, maximumOffsetY);
            position = new Vector3(transform.position.x + randomX, transform.position.y + randomY, transform.position.z);

            hashPos = new Hashtable();
            hashPos.Add("position", position);
            hashPos.Add("speed", positionSpeed);
            hashPos.Add("looptype", iTween.LoopType.pingPong);
            hashPos.Add("easetype", iTween.EaseType.linear);

            iTween.MoveFrom(gameObject, hashPos);
        }

        if (tweenScale == true)
        {
            hashScale = new Hashtable();
            hashScale.Add("scale", scaleTo);
            hashScale.Add("speed", scaleSpeed);
            hashScale.Add("looptype", iTween.LoopType.pingPong);
            hashScale.Add("easetype", iTween.EaseType.linear);

            iTween.ScaleFrom(gameObject, hashScale);
        }
	}
}
