/*
 * Plays the end-of-demo sequence. Entering the trigger deactivates pauseObject and starts easing
 * the image. Two chained coroutines then switch on both text fades and later load "MainMenu" with
 * 3, 3 fade arguments and opaque black. The colour changes happen in Update; the coroutines only
 * flip the flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndOfDemo : MonoBehaviour {

    /// <summary>
    /// Set by the trigger and the coroutines and never cleared, so each fade keeps running until
    /// the scene changes.
    /// </summary>
    bool fadeToBlack;
    bool demoTextFade, soullessTextFade;
    public Image demoBlackImage;
    public Text demoText;
    public Text soullessText;
    public GameObject pauseObject;

	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (fadeToBlack)
        {
            // Lerp with t = deltaTime * 2 closes a fixed share of the remaining gap each frame,
            // about 3.3% at 60 fps, so the colour approaches opaque white with no fixed end time.
            demoBlackImage.color = Color.Lerp(demoBlackImage.color, new Color32(255, 255, 255, 255), Time.deltaTime * 2f);
        }
        if (demoTextFade)
        {
            demoText.color = Color.Lerp(demoText.color, new Color32(255, 255, 255, 255), Time.deltaTime * 2f);
        }
        if (soullessTextFade)
        {
            // The target alpha is 225 rather than 255, so this text stops short of fully opaque.
            soullessText.color = Color.Lerp(soullessText.color, new Color32(255, 255, 255, 225), Time.deltaTime * 2f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            pauseObject.SetActive(false);
            fadeToBlack = true;
            CoroutineManager.Core.startCoroutine(FadeDemoText());
        }
    }

    IEnumerator FadeDemoText()
    {
        yield return 1f;
        demoTextFade = true;
        soullessTextFade = true;
        CoroutineManager.Core.startCoroutine(LoadMainMenu());
    }

    IEnumerator LoadMainMenu()
    {
        yield return 6f;
        AutoFade.LoadLevel("MainMenu", 3, 3, new Color32(0, 0, 0, 255));
    }
}
