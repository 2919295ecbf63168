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
	    // This is an exact frame match, so a skipped frame 23 never sets hit.
	    if (clip.currentFrameNumber == 23)
        {
            hit = true;
        }
	}
}
