/*
 * Adjusts the saved volume setting, an integer from 0 to 10 kept under the "AudioVolume"
 * PlayerPrefs key and shown in this Text. While omoc reports this row as selected, A/D, the arrow
 * keys or a gamepad stick step it down or up, and every step is saved immediately. Gamepad input
 * becomes one-shot direction flags. A lockout between reads, ended by GamepadDelay, keeps a held
 * stick from stepping every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Options_audio : MonoBehaviour {

    public OptionsMenuOneControl omoc;//only for input disabling
    Text text;
    int currentAudioVolume;
    //gamepad
    bool gamepadUp, gamepadDown, gamepadRight, gamepadLeft;
    bool canPadRegister = true;

    void Start ()
    {
        text = GetComponent<Text>();
        // Defaults to 10 when no value has been saved yet.
        currentAudioVolume = PlayerPrefs.GetInt("AudioVolume", 10);
        text.text = currentAudioVolume.ToString();
    }

    public void VolumeUp()
    {
        currentAudioVolume += 1;
        // Clamps rather than wraps: at 10, VolumeUp makes 11, resets it to 10 and still writes 10
        // back.
        if(currentAudioVolume > 10)
        {
            currentAudioVolume = 10;
        }
        text.text = currentAudioVolume.ToString();
        PlayerPrefs.SetInt("AudioVolume", currentAudioVolume);
    }
    public void VolumeDown()
    {
        currentAudioVolume -= 1;
        if (currentAudioVolume < 0)
        {
            currentAudioVolume = 0;
        }
        text.text = currentAudioVolume.ToString();
        PlayerPrefs.SetInt("AudioVolume", currentAudioVolume);
    }

	// Update is called once per frame
	void Update ()
    {
        GamepadRead();
        // The stick is read even when the row is not selected, but its flags are only consumed
        // here.
        if (omoc.selected)
        {
            // Each flag is cleared right after use, so one stick push gives exactly one step.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
            {
                VolumeDown();
                gamepadLeft = false;
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || gamepadRight)
            {
                VolumeUp();
                gamepadRight = false;
            }
        }
    }

    //Gamepad function READ from OptionsMenu scripts
    void GamepadRead()
    {
        if (canPadRegister && GamepadChecker.GamepadConnected)
        {
            // A vertical push beyond 0.5 clears pending left and right flags, so moving to another
            // row drops a horizontal step not yet applied.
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
        // Reading is re-enabled only after the CoroutineUtilities.WaitForRealTime(0.2f) coroutine
        // completes.
        yield return CoroutineManager.Core.startCoroutine(CoroutineUtilities.WaitForRealTime(0.2f));
        canPadRegister = true;
    }
}
