/*
 * Plays the opening sequence on a timeline of chained coroutines. Start blacks out the screen,
 * hides both quotes and launches three chains. The fade chain toggles fadeOut, fadeIn1 and
 * fadeIn2, and FixedUpdate eases the background and quote colours toward whichever targets those
 * flags select. Each new fadeOut phase fires one thunder, guarded by thunderOnce, which the
 * fade-in steps reset. Separate chains raise startGame and the player's getUp and swap the player
 * sprites through ThunderBehaviour, while Update advances the shared timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Interphase/General/IntroBehaviour")]
public class IntroBehaviour : MonoBehaviour
{
    public static bool startGame;
    public Image bg;
    public Image quote1, quote2;
    bool fadeOut, fadeIn1, fadeIn2, thunderOnce;
    
    public static float timer;

    void Start ()
    {
        CoroutineManager.Core.startCoroutine(StartFadeouts());
        CoroutineManager.Core.startCoroutine(StartGame());
        CoroutineManager.Core.startCoroutine(ThunderInRoom());
        PlayerBehaviourInterphaseI.canPlyMove = false;
        bg.color = new Color32(0, 0, 0, 255);
        quote1.color = new Color32(255, 255, 255, 0);
        quote2.color = new Color32(255, 255, 255, 0);

        PlayerPrefs.SetFloat("poceo", 1);
        // Saves this scene's build index as the level to load unless PassedInterphase is already
        // 1.
        if (PlayerPrefs.GetFloat("PassedInterphase") != 1)
        {
            PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);
        }

        HopeLightAppear.hopeLightShowUp = false;

        // timer is static and shared, so each Start zeroes it before Update begins counting.
        timer = 0;
    }

    void Update()
    {
        timer += Time.deltaTime;

        // The hope light is called into view on every frame in the 33 to 37 window.
        if(timer >= 33 && timer <= 37)
        {
            HopeLightAppear.hopeLightShowUp = true;
        }
    }

    void FixedUpdate()
    {
        if(fadeOut)
        {
            // Each step covers a fixed share of the remaining gap: with a 0.02 step the background
            // alpha goes from 1 to 0.98, then to 0.9604, so it nears the target without ever quite
            // reaching it.
            bg.color = Color.Lerp(bg.color, new Color32(0, 0, 0, 0), Time.deltaTime);
            quote1.color = Color.Lerp(quote1.color, new Color32(255, 255, 255, 0), Time.deltaTime * 2);
            quote2.color = Color.Lerp(quote2.color, new Color32(255, 255, 255, 0), Time.deltaTime * 2);
            if(!thunderOnce)
            {
                CoroutineManager.Core.startCoroutine(Thunder());
                thunderOnce = true;
            }
        }
        if(fadeIn1)
        {
            bg.color = Color.Lerp(bg.color, new Color32(0, 0, 0, 255), Time.deltaTime);
            quote1.color = Color.Lerp(quote1.color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.7f);
        }
        if(fadeIn2)
        {
            bg.color = Color.Lerp(bg.color, new Color32(0, 0, 0, 255), Time.deltaTime);
            quote2.color = Color.Lerp(quote2.color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.7f);
        }

    }

    IEnumerator StartFadeouts()
    {
        yield return 2f;
        fadeOut = true;
        CoroutineManager.Core.startCoroutine(FadeIn1());
    }
    IEnumerator FadeIn1()
    {
        yield return 4f;
        fadeIn1 = true;
        fadeOut = false;
        // Clearing thunderOnce lets the next fadeOut phase start another thunder.
        thunderOnce = false;
        CoroutineManager.Core.startCoroutine(FadeOut());
        CoroutineManager.Core.startCoroutine(FadeIn2());
    }
    IEnumerator FadeOut()
    {
        yield return 4f;
        fadeOut = true;
        fadeIn1 = false;
        fadeIn2 = false;
    }
    IEnumerator FadeIn2()
    {
        yield return 10f;
        fadeIn2 = true;
        fadeOut = false;
        thunderOnce = false;
        CoroutineManager.Core.startCoroutine(FadeOut());
    }

    IEnumerator Thunder()
    {
        yield return 1.5f;
        ThunderBehaviour.strike = true;
    }
    IEnumerator StartGame()
    {
        yield return 35f;
        startGame = true;
        PlayerBehaviourInterphaseI.getUp = true;
    }

    IEnumerator ThunderInRoom()
    {
        yield return 30f;
        ThunderBehaviour.changeBoyAndPly = true;
        CoroutineManager.Core.startCoroutine(Thunder());
    }
}
