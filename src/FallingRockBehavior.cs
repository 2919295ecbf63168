/*
 * Gives each spawned rock a random fall speed, spin speed and size, then moves it down and spins
 * it every frame. It is destroyed on touching a trigger tagged RockDestroyer.
 */
using UnityEngine;


public class FallingRockBehavior : MonoBehaviour {

	float fallSpeed;
	float rotationSpeed;
	Vector3 scale;
	float scaleAmountt;
	Color32[] colorPallete;

	// Use this for initialization
	void Start () {

		colorPallete = new Color32[2];
		


		fallSpeed = Random.Range(10f,20f);
		rotationSpeed = Random.Range(100f,200f);
		scaleAmountt = Random.Range(0.2f,0.65f);
		scale = new Vector3(scaleAmountt,scaleAmountt,1);

		fallSpeed = Random.Range(10f,20f);
		rotationSpeed = Random.Range(100f,200f);
		scaleAmountt = Random.Range(0.2f,0.65f);
		scale = new Vector3(scaleAmountt,scaleAmountt,1);

		colorPallete[0] = hexToColor("1D3C4EFF");
		colorPallete[1] = hexToColor("1D3C4EFF");

		
		 // Random.Range with int bounds excludes the upper bound, so the index is 0 or 1, matching
		 // the array's two slots.
		 GetComponent<SpriteRenderer>().color = colorPallete[Random.Range(0,2)];
		
		 
		 GetComponent<SpriteRenderer>().color = colorPallete[Random.Range(0,2)];
		gameObject.transform.localScale = scale;




		
	}
	
	// Update is called once per frame
	void Update () {


		transform.position -= new Vector3(0,fallSpeed * Time.deltaTime,0);	 
		transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
	
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "RockDestroyer")
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Strips any 0x or # prefix and reads only the first six hex digits as red, green and blue, so
	/// alpha is always 255. Fewer than six digits makes Substring throw.
	/// </summary>
	public Color hexToColor(string hex)
    {
        hex = hex.Replace ("0x", string.Empty);
        hex = hex.Replace ("#", string.Empty);
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
         

        return new Color32(r,g,b,a);
    }


	

	
}
