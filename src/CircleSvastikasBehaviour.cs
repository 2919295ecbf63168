/*
 * Caches the world positions of the first eight children as the loop points CircleSvastikas
 * platforms travel between, so at least eight children are required.
 */
using UnityEngine;

public class CircleSvastikasBehaviour : MonoBehaviour
{

	public Vector3[] positions;
	
	// Use this for initialization
	void Start ()
	{
		positions = new Vector3[8];
		
		for(int i = 0; i<8; i++)
		{   
			positions[i] = transform.GetChild(i).transform.position;
		}
	}
}
