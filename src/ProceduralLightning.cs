/*
 * Each unpaused frame, one random vertex of the attached LineRenderer jumps to a random height at
 * x equal to its index, while the public flag shows or hides the line.
 */
using UnityEngine;

public class ProceduralLightning : MonoBehaviour {
	
	private LineRenderer lineRenderer = null;
	public bool enabled = false;
    int whichOne = 0;
    float yDistance = 0.0f;
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
	}

	void Update () {
        if (PauseGame.paused == true) { return ;}		
        // Integer Random.Range excludes its maximum, so indices run 1 to 8 and vertex 0 stays
        // fixed.
        whichOne = Random.Range(1, 9);
        yDistance = Random.Range(-5.5f, 5.5f);
        if (enabled == true)
        {
            lineRenderer.enabled = true;
            lineRenderer.SetPosition(whichOne, new Vector3(whichOne, yDistance, 0));
        }
        else
        {
            lineRenderer.enabled = false;
        }
	}
}
