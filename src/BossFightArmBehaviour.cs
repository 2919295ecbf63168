using GAF.Core;
using GAFInternal.Core;
using UnityEngine;

/// <summary>
/// Marks hit once the arm animation reaches frame 23; hit is never reset.
/// </summary>
public class BossFightArmBehaviour : MonoBehaviour {

    public bool hit;

    private GAFMovieClip clip;

	void Start () {
        clip = GetComponent<GAFMovieClip>();
	}
	
	void Update () {
	    // Frame 23 or later, so a frame drop that skips frame 23 still sets hit.
	    if (clip.currentFrameNumber >= 23)
        {
            hit = true;
        }
	}
}
