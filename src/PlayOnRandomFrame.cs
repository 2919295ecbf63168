/*
 * Starts the GAF movie clip on this object at a random frame, anywhere from zero to its frame
 * count.
 */
using UnityEngine;
using GAF.Core;

public class PlayOnRandomFrame : MonoBehaviour
{
    private GAFMovieClip movieClip;
    private float maxFrame;

    void Start()
    {
        movieClip = GetComponent<GAFMovieClip>();
        maxFrame = movieClip.getFramesCount();

        movieClip.gotoAndPlay((uint)Random.Range(0f, maxFrame));
    }

}
