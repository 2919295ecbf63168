/*
 * Marks intro sequences as seen. Each checked bool names a PlayerPrefs key, and when a
 * Player-tagged collider enters the trigger, every checked key not already 1 is set to 1.
 * Act1Level1Behaviour, for one, reads its key to skip the intro on later loads. Several bools may
 * be checked on one trigger, and each is handled independently.
 */
using UnityEngine;

public class DisableIntroAnimation : MonoBehaviour
{
    public bool iskakanjeIzPodaAnimacija;
    public bool introAnimacija;
    public bool introAnimacijaLevel2;
    public bool otherworldLevel1Start;
    public bool otherworldLevel2Start;
    public bool otherworldLevel3Start;

    void OnTriggerEnter2D(Collider2D col)
    {
        // The != 1 test means a key that is already set is not written again.
        if (col.tag == "Player" && iskakanjeIzPodaAnimacija && PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
        }

        if (col.tag == "Player" && introAnimacija && PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
        }

        if (col.tag == "Player" && introAnimacijaLevel2 && PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
        }

        if (col.tag == "Player" && otherworldLevel1Start && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        }

        if (col.tag == "Player" && otherworldLevel2Start && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
        }

        if (col.tag == "Player" && otherworldLevel3Start && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
        }

        // Runs on every Player entry, even when no key was written, and turns on checkpoint
        // listening on the player's PlayerBehaviour.
        if (col.tag == "Player")
        {
            col.gameObject.GetComponent<PlayerBehaviour>().listenCheckpoints = true;
        }
    }
}
