/*
 * Moves a rigidbody back and forth along X or Y between its start position and start plus offset,
 * at speed units per second, through Rigidbody2D.MovePosition in FixedUpdate. The reachedFinish
 * and reachedStart flags choose the direction of each step.
 */
using UnityEngine;

public class PlatformRandomMovement : MonoBehaviour {

	public bool movingX;
	public bool movingY;
	public float offset;
	public float speed;

	public bool reachedFinish;
	public bool reachedStart;

	private Vector3 targetPos;
	private Vector3 originalPos;
	private Vector3 targetPosStart;
	private Rigidbody2D rb;

	void Start () {
		rb = GetComponent<Rigidbody2D>();
		if (movingX)
		{
			targetPos = transform.position + new Vector3(offset, 0, 0);
			targetPosStart = targetPos;
		}

		if (movingY)
		{
			targetPos = transform.position + new Vector3(0, offset, 0);
			targetPosStart = targetPos;
		}

		originalPos = transform.position;
	}

	void FixedUpdate() 
	{


		// With neither axis set, the body is left alone and targetPos is never applied.
		if (!movingX && !movingY) return;

		if (movingY)
		{
			if (!reachedFinish)
			{
				targetPos = transform.position + new Vector3(0, 1, 0) * Time.deltaTime * speed;
				reachedStart = true;
			} else if (!reachedStart)
			{
				targetPos = transform.position - new Vector3(0, 1, 0) * Time.deltaTime * speed;
				reachedFinish = true;
			}

			// Reversal assumes a positive offset: the far end counts as reached at y >= start +
			// offset and the near end at y <= start. With speed 2 and a 0.02 s fixed step, the
			// body moves 0.04 units per step, so an offset of 1 takes 25 steps each way.
			if (transform.position.y >= targetPosStart.y)
			{
				reachedFinish = true; reachedStart = false;
			}
			if (transform.position.y <= originalPos.y)
			{
				reachedStart = true; reachedFinish = false;
			}


		}

		if (movingX)
		{
			if (!reachedFinish)
			{
				targetPos = transform.position + new Vector3(1, 0, 0) * Time.deltaTime * speed;
				reachedStart = true;
			} else if (!reachedStart)
			{
				targetPos = transform.position - new Vector3(1, 0, 0) * Time.deltaTime * speed;
				reachedFinish = true;
			}

			if (transform.position.x >= targetPosStart.x)
			{
				reachedFinish = true; reachedStart = false;
			}
			if (transform.position.x <= originalPos.x)
			{
				reachedStart = true; reachedFinish = false;
			}
		}

		rb.MovePosition(targetPos);
	}
}
