/*
 * Cycles through the languages list and saves the chosen one under the "Language" PlayerPrefs key,
 * which defaults to "English". On start and enable the saved name is looked up in the list to set
 * the index. While omoc marks the row selected, A/D, the arrows or a gamepad stick step through
 * the list with wrap-around. Enter, keypad Enter, E or the static PressedAccept event save the
 * choice. Browsing only changes the label; nothing is stored until accept. Stick pushes past 0.5
 * become one-shot flags with a lockout between reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Options_language : MonoBehaviour {

    public OptionsMenuOneControl omoc;//only for input disabling
    Text text;
    /// <summary>
    /// Must hold at least one entry; with an empty array the wrap logic leaves the index out of
    /// range and the label lookup throws.
    /// </summary>
    public string[] languages;
    string currentLanguage;
    int currentIndex;
    //gamepad
    bool gamepadUp, gamepadDown, gamepadLeft, gamepadRight;
    bool canPadRegister = true;

    void Start ()
    {
        text = GetComponent<Text>();
        currentLanguage = PlayerPrefs.GetString("Language", "English");
        // The loop does not stop at a match, so with duplicate names the last one wins. If the
        // saved name is absent, the index keeps its previous value while the label still shows the
        // saved name.
        for(int a = 0; a < languages.Length; a++)
        {
            if(languages[a] == currentLanguage)
            {
                currentIndex = a;
            }
        }
        text.text = currentLanguage;
        
        // Subscribed once here and removed in OnDestroy, because a static event would otherwise
        // keep calling a destroyed component.
        OptionsMenuOneControl.PressedAccept += AcceptLanguage;
    }
    /// <summary>
    /// Repeats Start's lookup so the label matches the saved language each time the menu reopens;
    /// Unity calls OnEnable before Start on first activation.
    /// </summary>
    void OnEnable()
    {
        text = GetComponent<Text>();
        currentLanguage = PlayerPrefs.GetString("Language", "English");
        for (int a = 0; a < languages.Length; a++)
        {
            if (languages[a] == currentLanguage)
            {
                currentIndex = a;
            }
        }
        text.text = currentLanguage;
    }
    void OnDestroy()
    {
        OptionsMenuOneControl.PressedAccept -= AcceptLanguage;
    }

    public void PreviousLanguage()
    {
        currentIndex -= 1;
        if(currentIndex < 0)
        {
            currentIndex = languages.Length - 1;
        }
        // Example: with three languages at index 0, going back wraps to index 2 and shows the
        // third name.
        text.text = languages[currentIndex];
    }
    public void NextLanguage()
    {
        currentIndex += 1;
        if (currentIndex > languages.Length - 1)
        {
            currentIndex = 0;
        }
        text.text = languages[currentIndex];
    }
    void AcceptLanguage()
    {
        // The only place in this row where the choice is written to PlayerPrefs.
        PlayerPrefs.SetString("Language", languages[currentIndex]);
    }

	// Update is called once per frame
	void Update ()
    {
        GamepadRead();

        if (omoc.selected)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
            {
                PreviousLanguage();
                gamepadLeft = false;
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || gamepadRight)
            {
                NextLanguage();
                gamepadRight = false;
            }
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.E))
            {
                AcceptLanguage();
            }
        }
    }

    //Gamepad function READ from OptionsMenu scripts
    void GamepadRead()
    {
        if (canPadRegister && GamepadChecker.GamepadConnected)
        {
            if (Input.GetAxis("Vertical") > 0.5f)
            {
                gamepadUp = true;
                gamepadLeft = false;
                gamepadRight = false;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
            else if (Input.GetAxis("Vertical") < -0.5f)
            {
                gamepadDown = true;
                gamepadLeft = false;
                gamepadRight = false;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
            else if (Input.GetAxis("Horizontal") > 0.5f)
            {
                gamepadRight = true;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
            else if (Input.GetAxis("Horizontal") < -0.5f)
            {
                gamepadLeft = true;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
        }
    }

    IEnumerator GamepadDelay()
    {
        yield return CoroutineManager.Core.startCoroutine(CoroutineUtilities.WaitForRealTime(0.2f));
        canPadRegister = true;
    }
}
