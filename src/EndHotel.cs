/*
 * When a Player-tagged collider enters, disables pt, the listed sprite renderers and the elevator
 * component, then places the elevator at y = -106, keeping its x and z.
 */
using UnityEngine;

public class EndHotel : MonoBehaviour 
{
	public PrideTest pt;
	public SpriteRenderer[] sr;
	public HotelElevator he;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			pt.enabled = false;
			foreach(SpriteRenderer s in sr)
			{
				s.enabled = false;
			}
			he.enabled = false;
			he.gameObject.transform.position = new Vector3(he.transform.position.x, -106f, he.transform.position.z);
		}
	}
}
