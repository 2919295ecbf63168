/*
 * A yes/no confirmation dialog driven by keyboard and gamepad. The highlighted answer is stored
 * only in which of the two images is enabled, and OnEnable resets it to No each time the dialog is
 * shown. Update moves the highlight with left/right input. On a confirm key, it raises ClickedYes
 * or ClickedNo for whatever subscribers are attached, such as a door that opened the dialog.
 */
using UnityEngine;
using System.Collections;

public class LoadCheckpoint_areyousure : MonoBehaviour {

    public UnityEngine.UI.Image yes;
    public UnityEngine.UI.Image no;

    bool gamepadRight;
    bool gamepadLeft;

    /// <summary>
    /// False while the 0.2 s gamepad cooldown runs, so a held stick moves the highlight once per
    /// interval instead of every frame.
    /// </summary>
    bool canPadRegister = true;

    public delegate void ClickedButtonNoEventHandler();
    public delegate void ClickedButtonYesEventHandler();

    public event ClickedButtonYesEventHandler ClickedYes;
    public event ClickedButtonNoEventHandler ClickedNo;

    void OnEnable()
    {
        yes.enabled = false;
        no.enabled = true;
    }

    public void Clicked()
    {
        if(yes.enabled) {

            OnClickedYes();

        }

        else if(no.enabled) {

            OnClickedNo();

        }

    }

    void Update()
    {
        GamepadRead();

        // Left selects Yes and right selects No, and each gamepad flag is cleared here once it is
        // consumed.
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || gamepadRight)
        {
            no.enabled = true;
            yes.enabled = false;
            gamepadRight = false;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || gamepadLeft)
        {
            no.enabled = false;
            yes.enabled = true;
            gamepadLeft = false;
        }

        if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton2) || Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            Clicked();
        }
    }

    void OnClickedYes()
    {
        //if there are subscribers to the event, fire it.
        if (ClickedYes != null)
            ClickedYes();
    }

    void OnClickedNo()
    {
        //if there are subscribers to the event, fire it.
        if (ClickedNo != null)
            ClickedNo();
    }

    void GamepadRead()
    {
        if (canPadRegister)
        {
            if (GamepadChecker.GamepadConnected)
            {
                // The sign of the axis picks the direction; a neutral stick sets nothing and
                // starts no cooldown.
                if (Input.GetAxis("Horizontal") > 0)
                {
                    gamepadRight = true;
                    gamepadLeft = false;
                    canPadRegister = false;
                    CoroutineManager.Core.startCoroutine(GamepadDelay());
                }
                else if (Input.GetAxis("Horizontal") < 0)
                {
                    gamepadLeft = true;
                    gamepadRight = false;
                    canPadRegister = false;
                    CoroutineManager.Core.startCoroutine(GamepadDelay());
                }
            }
        }

            
    }

    IEnumerator GamepadDelay()
    {
        // Waits via CoroutineUtilities.WaitForRealTime, and both coroutines are started through
        // CoroutineManager.Core rather than this component.
        yield return CoroutineManager.Core.startCoroutine(CoroutineUtilities.WaitForRealTime(0.2f));
        canPadRegister = true;
    }
}
