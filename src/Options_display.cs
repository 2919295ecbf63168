/*
 * Lets the player pick a monitor from Display.displays, shown in this Text as a 1-based label.
 * While omoc marks the row as selected, A/D, the arrows or a gamepad stick cycle the index with
 * wrap-around. Enter, E, keypad Enter or the static OptionsMenuOneControl.PressedAccept event
 * apply the choice. Applying stores the index under "UnitySelectMonitor" in PlayerPrefs and
 * reapplies the current resolution in fullscreen. Stick pushes past 0.5 become one-shot flags with
 * a lockout between reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Options_display : MonoBehaviour {

    Text text;
    public OptionsMenuOneControl omoc;//only for input disabling
    /// <summary>
    /// A snapshot of Display.displays taken on start and enable; its length bounds the index.
    /// </summary>
    Display[] displays;
    int currentIndex;
    //gamepad
    bool gamepadUp, gamepadDown, gamepadRight, gamepadLeft;
    bool canPadRegister = true;

    void Start ()
    {
        currentIndex = 0;
        text = GetComponent<Text>();
        displays = Display.displays;
        text.text = "Display " + (currentIndex + 1);

        // PressedAccept is static, so it is removed in OnDestroy; otherwise the event would keep a
        // reference to this component and call SelectDisplay on it after destruction.
        OptionsMenuOneControl.PressedAccept += SelectDisplay;
    }
    void OnEnable()
    {
        // Each time the menu is re-enabled, the choice resets to the first display rather than the
        // saved one.
        currentIndex = 0;
        text = GetComponent<Text>();
        displays = Display.displays;
        text.text = "Display " + (currentIndex + 1);
    }
    void OnDestroy()
    {
        OptionsMenuOneControl.PressedAccept -= SelectDisplay;
    }

    public void PreviousDisplay()
    {
        currentIndex -= 1;
        // Wraps: with two displays, going back from index 0 gives 1 and the label "Display 2".
        if(currentIndex < 0)
        {
            currentIndex = displays.Length - 1;
        }
        text.text = "Display " + (currentIndex + 1);
    }
    public void NextDisplay()
    {
        currentIndex += 1;
        if(currentIndex > displays.Length - 1)
        {
            currentIndex = 0;
        }
        text.text = "Display " + (currentIndex + 1);
    }
    public void SelectDisplay()
    {
        PlayerPrefs.SetInt("UnitySelectMonitor", currentIndex);
        // Passes Screen.currentResolution, so the size stays the same and only fullscreen is
        // forced on.
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
    }

	// Update is called once per frame
	void Update ()
    {
        GamepadRead();

        if (omoc.selected)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
            {
                PreviousDisplay();
                gamepadLeft = false;
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || gamepadRight)
            {
                NextDisplay();
                gamepadRight = false;
            }
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                SelectDisplay();
            }
        }
    }

    //Gamepad function READ from OptionsMenu scripts
    void GamepadRead()
    {
        if (canPadRegister && GamepadChecker.GamepadConnected)
        {
            // A threshold of 0.5 means a half-deflected stick already counts as a press.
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
