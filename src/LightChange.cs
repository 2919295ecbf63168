/*
 * A trigger that flips between two states each time the player enters. One state moves to the next
 * canvas, activates nextCanvasFix and tints the sprites to colorsToColorTo. The other goes back a
 * canvas and restores the colors saved at Start. A 0.33 s cooldown on CoroutineManager ignores
 * re-entries in between.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightChange : MonoBehaviour {
	public GameObject[] spritesToColor;
	public Color[] colorsToColorTo;
	Color[] previousColors;
	bool nextCanvas = true;
	bool canChange = true;
	public GameObject nextCanvasFix, prevCanvasFix;

	// Use this for initialization
	void Start () {
		// Colors are matched by index, so each sprite needs a SpriteRenderer and colorsToColorTo
		// needs at least as many entries.
		previousColors = new Color[spritesToColor.Length];
		for (int i = 0; i < spritesToColor.Length; i++) {
			previousColors [i] = spritesToColor [i].GetComponent<SpriteRenderer> ().color;
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player" && canChange) {
			print ("Current canvas, by canvas controller: " + CanvasesController.currentCanvas);

			if (nextCanvas) {
				nextCanvasFix.SetActive (true);
				prevCanvasFix.SetActive (false);
				CanvasesController.NextCanvas ();
				ColorSprites (colorsToColorTo);
			} else {
				prevCanvasFix.SetActive (true);
				nextCanvasFix.SetActive (false);
				CanvasesController.PreviousCanvas ();
				ColorSprites (previousColors);
			}
		
			nextCanvas = !nextCanvas;
			canChange = false;
			CoroutineManager.Core.startCoroutine (Reset ());
		}
	}

	IEnumerator Reset() {
		yield return 0.33f;
		canChange = true;
	}

	void ColorSprites(Color[] desiredColors) {
		for (int i = 0; i < spritesToColor.Length; i++) {
			CustomLerp lerp = new CustomLerp ();
			lerp.LerpColor (spritesToColor [i], desiredColors [i], 2f);
		}
	}
}
