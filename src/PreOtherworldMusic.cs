/*
 * Fades a pre-Otherworld music source over one second when the player enters the trigger: in when
 * fadeIn is true, out otherwise. Like PortalToOtherworld, it deactivates itself in an act's first
 * level once that act's otherworldComplete flag is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreOtherworldMusic : MonoBehaviour {

    public AudioSource preOtherworldMusic;
    public bool fadeIn;

    void Start()
    {

        if (SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("ACTI_otherworldComplete") == 1)
        {
            gameObject.SetActive(false);
        }

        if (SceneManager.GetActiveScene().name == "ACT II - Level I" && PlayerPrefs.GetFloat("ACTII_otherworldComplete") == 1)
        {
            gameObject.SetActive(false);
        }

        if (SceneManager.GetActiveScene().name == "ACT III - Level I" && PlayerPrefs.GetFloat("ACTIII_otherworldComplete") == 1)
        {
            gameObject.SetActive(false);
        }
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            if(fadeIn)
            {
                // Skipped while the music is already playing, so entering again does not start a
                // second fade-in.
                if(!preOtherworldMusic.isPlaying)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "in", preOtherworldMusic));
                }            
            }

            else
            {
                // A fade-out starts only if the music is actually playing; a silent source is left
                // alone.
                if(preOtherworldMusic.isPlaying)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", preOtherworldMusic));
                }
            }
        }
    }
}
