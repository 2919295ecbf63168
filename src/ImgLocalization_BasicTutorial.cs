/*
 * Keeps the Image on this GameObject showing the right sprite for the saved language and input
 * device. Start caches the Image. Each frame, Update rereads the language from PlayerPrefs and
 * CheckSprites picks one of twelve sprites, also testing GamepadConnected. A language change or a
 * controller being plugged in therefore shows up on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImgLocalization_BasicTutorial : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector, with a keyboard and a joystick variant per language; a field left
    /// empty is assigned as null.
    /// </summary>
    public Sprite english, englishJoystick, chinese, chineseJoystick,
                  french, frenchJoystick, german, germanJoystick,
                  russian, russianJoystick, spanish, spanishJoystick;
    private string currentLanguage;
    private Image img;

    // Use this for initialization
    void Start()
    {
        // Needs an Image on this GameObject; without one, img stays null and CheckSprites throws
        // every frame.
        img = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        currentLanguage = PlayerPrefs.GetString("Language", "English");

        CheckSprites();
    }

    void CheckSprites()
    {
        switch (currentLanguage)
        {
            case "English":
                // Example: "English" with GamepadConnected true gives englishJoystick; with it
                // false, the result is english.
                if (GamepadChecker.GamepadConnected)
                {
                    img.sprite = englishJoystick;
                }
                else
                {
                    img.sprite = english;
                }
                break;
            case "Simplified Chinese":
                if (GamepadChecker.GamepadConnected)
                {
                    img.sprite = chineseJoystick;
                }
                else
                {
                    img.sprite = chinese;
                }
                break;
            case "French":
                if (GamepadChecker.GamepadConnected)
                {
                    img.sprite = frenchJoystick;
                }
                else
                {
                    img.sprite = french;
                }
                break;
            case "German":
                if (GamepadChecker.GamepadConnected)
                {
                    img.sprite = germanJoystick;
                }
                else
                {
                    img.sprite = german;
                }
                break;
            case "Russian":
                if (GamepadChecker.GamepadConnected)
                {
                    img.sprite = russianJoystick;
                }
                else
                {
                    img.sprite = russian;
                }
                break;
            case "Spanish":
                if (GamepadChecker.GamepadConnected)
                {
                    img.sprite = spanishJoystick;
                }
                else
                {
                    img.sprite = spanish;
                }
                break;
            default:
                // An unmatched or differently cased language leaves the sprite as last set, and
                // this message is logged every frame.
                print("Problem with language selection");
                break;
        }
    }
}
