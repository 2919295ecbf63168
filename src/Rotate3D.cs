/*
 * Spins the object every physics step about its local x, y or z axis as chosen by axis, at speed
 * degrees per second; any other axis value leaves it still.
 */
using UnityEngine;

public class Rotate3D : MonoBehaviour 
{
	public char axis;
	public float speed;

	void FixedUpdate () 
	{
		if(axis == 'z')
		{
			transform.Rotate(Vector3.forward * Time.deltaTime * speed);		
		}

		if(axis == 'y')
		{
			transform.Rotate(Vector3.up * Time.deltaTime * speed);		
		}

		if(axis == 'x')
		{
			transform.Rotate(Vector3.right * Time.deltaTime * speed);		
		}
	}
}
