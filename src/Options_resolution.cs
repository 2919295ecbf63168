/*
 * Browses the resolutions the screen reports and applies the chosen one. OnEnable caches
 * Screen.resolutions and points the index at the last entry, while the label first shows the
 * current resolution. While omoc marks the row selected, A/D, the arrows or the stick step the
 * index with wrap-around. Enter, E, keypad Enter or the static PressedAccept event call
 * SetCurrentResolution, which keeps the current fullscreen state. Here the stick must pass 0.9
 * rather than 0.5, and each push is followed by the GamepadDelay lockout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Options_resolution : MonoBehaviour {

    Resolution[] resolutions;
    Text text;
    /// <summary>
    /// Public, so it shows in the inspector, but OnEnable and Start both overwrite it.
    /// </summary>
    public int currentIndex;
    public OptionsMenuOneControl omoc;

    bool gamepadUp, gamepadDown, gamepadRight, gamepadLeft;
    bool canPadRegister = true;
	
	void Start ()
    {
        text = GetComponent<Text>();
        text.text = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
        // resolutions is only filled in OnEnable, which Unity runs before Start on first
        // activation; Start relies on that order to read its Length.
        currentIndex = resolutions.Length - 1;

        OptionsMenuOneControl.PressedAccept += SetCurrentResolution;
    }

    void OnEnable()
    {
        text = GetComponent<Text>();
        resolutions = Screen.resolutions;
        text.text = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
        // Starting at the last index means the first NextResolution wraps to index 0.
        currentIndex = resolutions.Length - 1;
    }

    void OnDestroy()
    {
        OptionsMenuOneControl.PressedAccept -= SetCurrentResolution;
    }

    public void PreviousResolution()
    {
        currentIndex -= 1;
        // Wrap bounds and the label read Screen.resolutions directly, while SetCurrentResolution
        // indexes the cached array, which is expected to have the same length.
        if(currentIndex < 0)
        {
            currentIndex = Screen.resolutions.Length - 1;
        }
        text.text = Screen.resolutions[currentIndex].width + "x" + Screen.resolutions[currentIndex].height;
    }
    public void NextResolution()
    {
        currentIndex += 1;
        // Example: with 5 resolutions at index 4, NextResolution makes 5, which exceeds 4 and
        // wraps to 0.
        if(currentIndex > Screen.resolutions.Length - 1)
        {
            currentIndex = 0;
        }
        text.text = Screen.resolutions[currentIndex].width + "x" + Screen.resolutions[currentIndex].height;
    }
    public void SetCurrentResolution()
    {
        // Reading Screen.fullScreen first keeps a windowed game windowed when only the size
        // changes.
        bool fullscreenState = Screen.fullScreen;
        Screen.SetResolution(resolutions[currentIndex].width, resolutions[currentIndex].height, fullscreenState);
    }

    void Update()
    {
        GamepadRead();

        if (omoc.selected)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
            {
                // Flags are cleared before stepping here, unlike the other option rows, with the
                // same result.
                gamepadLeft = false;
                PreviousResolution();
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || gamepadRight)
            {
                gamepadRight = false;
                NextResolution();
            }
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                SetCurrentResolution();
            }
        }
    }

    //Gamepad function READ from OptionsMenu scripts
    void GamepadRead()
    {
        if (canPadRegister && GamepadChecker.GamepadConnected)
        {
            // Needs a near-full deflection of 0.9 before a push counts.
            if (Input.GetAxis("Vertical") > 0.9f)
            {
                gamepadUp = true;
                gamepadLeft = false;
                gamepadRight = false;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
            else if (Input.GetAxis("Vertical") < -0.9f)
            {
                gamepadDown = true;
                gamepadLeft = false;
                gamepadRight = false;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
            else if (Input.GetAxis("Horizontal") > 0.9f)
            {
                gamepadRight = true;
                canPadRegister = false;
                CoroutineManager.Core.startCoroutine(GamepadDelay());
            }
            else if (Input.GetAxis("Horizontal") < -0.9f)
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
