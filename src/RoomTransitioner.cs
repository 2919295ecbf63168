/*
 * Crossfades two room sprites as the player passes through a trigger. Each Player entry flips
 * playerEnteredRoomInto, and Update keeps easing the sprite alphas toward that state every frame.
 * Entering makes the into sprite transparent and the from sprite opaque, and fades out the
 * optional rain audio; otherwise the alphas swap back and the rain volume stays where it is.
 */
using UnityEngine;

public class RoomTransitioner : MonoBehaviour 
{
	public float TransitionSpeed;
	public GameObject roomTransitionInto, roomTransitionFrom;
	private SpriteRenderer roomIntoSprite, roomFromSprite;
    /// <summary>
    /// This starts false, so from the first frame the into sprite is eased to opaque and the from
    /// sprite to transparent.
    /// </summary>
    private bool playerEnteredRoomInto;

    public AudioSource rainSong;
	
	// Use this for initialization
	private void Start () 
	{
        roomIntoSprite = roomTransitionInto.GetComponent<SpriteRenderer>();
        roomFromSprite = roomTransitionFrom.GetComponent<SpriteRenderer>();
    }

    private void EnterRoomColorChange()
    {
        // Each frame closes a fraction deltaTime * TransitionSpeed of the gap; with
        // TransitionSpeed 0 the colors stay put.
        roomIntoSprite.color = Color.Lerp(roomIntoSprite.color, new Color32(255, 255, 255, 0), Time.deltaTime * TransitionSpeed);
        roomFromSprite.color = Color.Lerp(roomFromSprite.color, new Color32(255, 255, 255, 255), Time.deltaTime * TransitionSpeed);

        if (rainSong != null)
        {
            rainSong.volume = Mathf.Lerp(rainSong.volume, 0, Time.deltaTime * 0.9f);
        }
    }

    private void ExitRoomColorChange()
    {
        roomIntoSprite.color = Color.Lerp(roomIntoSprite.color, new Color32(255, 255, 255, 255), Time.deltaTime * TransitionSpeed);
        roomFromSprite.color = Color.Lerp(roomFromSprite.color, new Color32(255, 255, 255, 0), Time.deltaTime * TransitionSpeed);
    }
	
	// Update is called once per frame
	private void Update () 
	{
        if (playerEnteredRoomInto)
        {
            EnterRoomColorChange();
        }
        else
        {
            ExitRoomColorChange();
        }  
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only entries are handled, and each one flips the state, so passing through the trigger
        // twice returns to the starting state.
        if (col.gameObject.tag == "Player")
        {
            if (playerEnteredRoomInto)
            {
                playerEnteredRoomInto = false;
            }
            else
            {
                playerEnteredRoomInto = true;
            }
        }
    }
}
