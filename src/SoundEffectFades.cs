/*
 * Sets an audio source's volume in steps, based on how far the player stands outside this object's
 * box collider. Start works out the box's world corners once, so later moves of the box are not
 * followed. Each Update measures the gap beyond an edge on each axis and picks a volume band from
 * the nearer gap. The trigger callbacks set insideCollider, which holds full volume while the
 * player is inside the box.
 */
using UnityEngine;

public class SoundEffectFades : MonoBehaviour {

    public GameObject player;
    public AudioSource soundToPlay;
    public float minimalDistance;
    public float distanceStep;
    public float maxVolume;
    public float volumeStep;

    private float playerDistanceX;
    private float playerDistanceY;
    private BoxCollider2D bxCol;
    private Vector3 colLeftBottom, colRightTop;
    private bool insideCollider;

    void Start()
    {
        bxCol = GetComponent<BoxCollider2D>();

        // Each corner is the collider offset plus or minus half its size, mapped through this
        // transform into world space.
        colLeftBottom = transform.TransformPoint(bxCol.offset - bxCol.size * 0.5f);
        colRightTop = transform.TransformPoint(bxCol.offset + bxCol.size * 0.5f);
    }

    void Update()
    {
        // Each axis distance is measured while the player is beyond that edge; between the edges
        // it is endless, so only the other axis can count as near.
        if(player.transform.position.x <= colLeftBottom.x && !insideCollider)
        {
            playerDistanceX = Mathf.Abs(colLeftBottom.x - player.transform.position.x);
        } else if(player.transform.position.x >= colRightTop.x && !insideCollider)
        {
            playerDistanceX = Mathf.Abs(colRightTop.x - player.transform.position.x);
        } else
        {
            playerDistanceX = float.PositiveInfinity;
        }

        if (player.transform.position.y <= colLeftBottom.y && !insideCollider)
        {
            playerDistanceY = Mathf.Abs(colLeftBottom.y - player.transform.position.y);
        }
        else if(player.transform.position.y >= colRightTop.y && !insideCollider)
        {
            playerDistanceY = Mathf.Abs(colRightTop.y - player.transform.position.y);
        }
        else
        {
            playerDistanceY = float.PositiveInfinity;
        }

        // Inside the trigger both distances were set to infinity above and are ignored; volume is
        // held at maxVolume.
        if (insideCollider)
        {
            soundToPlay.volume = maxVolume;
        }
        else
        {
            // The bands widen by distanceStep past minimalDistance, and either axis can qualify.
            // Example: with minimalDistance 2, distanceStep 3, maxVolume 1 and volumeStep 0.2, a
            // gap of 1 gives 1, a gap of 4 gives 0.8, a gap of 10 gives 0.4, and a gap beyond 14
            // gives silence.
            if (playerDistanceX <= minimalDistance || playerDistanceY <= minimalDistance)
            {
                soundToPlay.volume = maxVolume;
            }
            else if (playerDistanceX <= minimalDistance + distanceStep || playerDistanceY <= minimalDistance + distanceStep)
            {
                soundToPlay.volume = maxVolume - volumeStep * 1;
            }
            else if (playerDistanceX <= minimalDistance + distanceStep * 2 || playerDistanceY <= minimalDistance + distanceStep * 2)
            {
                soundToPlay.volume = maxVolume - volumeStep * 2;
            }
            else if (playerDistanceX <= minimalDistance + distanceStep * 3 || playerDistanceY <= minimalDistance + distanceStep * 3)
            {
                soundToPlay.volume = maxVolume - volumeStep * 3;
            }
            else if (playerDistanceX <= minimalDistance + distanceStep * 4 || playerDistanceY <= minimalDistance + distanceStep * 4)
            {
                soundToPlay.volume = maxVolume - volumeStep * 4;
            }
            else
            {
                soundToPlay.volume = 0;
            }
        }
        print(soundToPlay.volume);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            insideCollider = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            insideCollider = false;
        }
    }
}
