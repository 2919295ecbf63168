/*
 * Gives each non-player body that enters the trigger a single impulse in one direction. The
 * direction is set in the inspector as a word and mapped once in Start.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/Forcefield")]public class Forcefield : MonoBehaviour
{
	[Header("Valid input: up, left, right, down")]
	public string direction;

	public float strength; 

	/// <summary>
	/// Direction code: 1 up, −1 down, 2 right, −2 left. An unrecognised word leaves it at 0, which
	/// matches no case, so no push is applied.
	/// </summary>
	int directionNumber;

	// Use this for initialization
	void Start ()
	{
		if (this.direction.ToLower () == "up") 
		{
			this.directionNumber = 1;
		} else if (this.direction.ToLower () == "down") {
			this.directionNumber = -1;
		} else if (this.direction.ToLower () == "left") {
			this.directionNumber = -2;
		} else if (this.direction.ToLower () == "right") {
			this.directionNumber = 2;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Player") 
		{
			return;
		}

		switch (this.directionNumber) 
		{
			case 1:
				// The push happens once per entry, not every frame. It is scaled by the deltaTime
				// at that moment, so strength 100 with deltaTime 0.02 gives an impulse of 2.
				col.GetComponent<Rigidbody2D>().AddForce(Vector2.up * Time.deltaTime * this.strength, ForceMode2D.Impulse);
				break;

			case -1:
				col.GetComponent<Rigidbody2D>().AddForce(Vector2.down * Time.deltaTime * this.strength, ForceMode2D.Impulse);
				break;

			case 2:
				col.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Time.deltaTime * this.strength, ForceMode2D.Impulse);
				break;

			case -2:
				col.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Time.deltaTime * this.strength, ForceMode2D.Impulse);
				break;
			}
	}
}
