using UnityEngine;

public class ElsaRoLogo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Color colorFrom = new Color32(255, 255, 255, 0);
		// Starts fully transparent and tweens back to the sprite's own colour.
		iTween.ColorFrom(gameObject, colorFrom, 1.5f);
	}
}
