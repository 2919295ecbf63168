/*
 * Reacts to the player leaving a doorway trigger. It fades one set of black cover objects to
 * opaque and the other to transparent over one second, and enterRoom decides which set goes which
 * way. It can also enable the next elevator floor, swap the hotel music for the pride music, and
 * fade out any assigned talking sources when a room is left.
 */
using UnityEngine;

public class RoomFade : MonoBehaviour {

    public bool enterRoom;
    /// <summary>
    /// Made transparent when enterRoom is true and opaque when it is false.
    /// </summary>
    public GameObject[] roomIntoBlacks;
    /// <summary>
    /// The reverse of roomIntoBlacks: opaque when entering and transparent when leaving.
    /// </summary>
    public GameObject[] roomFromBlacks;
    public bool elevator;
    public bool playPrideMusic;
    public AudioSource prideMusic;
    public AudioSource hotelMusic;

    public AudioSource ogryTalking;
    public AudioSource angerTalking;
    public AudioSource glutonnyTalking;
    public AudioSource envyTalking;

    void Start()
    {

    }


    void Update()
    {

    }

    /// <summary>
    /// Uses exit rather than entry, so the change happens only after the player's collider has left
    /// the trigger.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (enterRoom)
            {
                FadeIn(roomFromBlacks);
                FadeOut(roomIntoBlacks);
                // Both branches enable the next elevator floor in the same way.
                if (elevator)
                {
                    HotelElevator.nextFlorEnabled = true;
                }
            }
            else
            {
                FadeIn(roomIntoBlacks);
                FadeOut(roomFromBlacks);
                if (elevator)
                {
                    HotelElevator.nextFlorEnabled = true;
                }
            }

            if(playPrideMusic)
            {
                // Because of the isPlaying check, a second exit does not restart the swap. The
                // hotel track fades out over 1 second while the pride track fades in over 3.
                if(!prideMusic.isPlaying)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", hotelMusic));
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(3f, "in", prideMusic));
                }
            }

            // Talking sources fade only when this trigger marks leaving a room, and each one is
            // optional.
            if (!enterRoom)
            {
                if(ogryTalking != null)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", ogryTalking));
                }

                if (angerTalking != null)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", angerTalking));
                }

                if (glutonnyTalking != null)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", glutonnyTalking));
                }

                if (envyTalking != null)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", envyTalking));
                }
            }
        }
    }

    void FadeIn(GameObject[] array)
    {
        foreach(GameObject go in array)
        {
            // Target alpha 1 over one second makes the cover fully opaque; FadeOut uses alpha 0.
            iTween.FadeTo(go, 1f, 1f);
        }
    }
    
    void FadeOut(GameObject[] array)
    {
        foreach (GameObject go in array)
        {
            iTween.FadeTo(go, 0f, 1f);
        }
    }
}
