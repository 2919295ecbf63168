/*
 * Sets this GameObject's TextMesh to the "Feed him" prompt in the PlayerPrefs language. The check
 * runs each frame, so a language change applies on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Localization_feedHim : MonoBehaviour
{
    private TextMesh txt;

    // Use this for initialization
    void Start()
    {
        // Cached once; a missing TextMesh makes every later ChangeLanguage call throw.
        txt = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        ChangeLanguage();
    }

    void ChangeLanguage()
    {
        string currentLanguage = PlayerPrefs.GetString("Language", "English");

        switch (currentLanguage)
        {
            case "English":
                txt.text = "Feed\nhim";
                break;
            case "Simplified Chinese":
                txt.text = "给他食物。";
                break;
            case "French":
                txt.text = "Le\nnourrir";
                break;
            case "German":
                txt.text = "Füttere\nihn";
                break;
            case "Russian":
                txt.text = "Покормить\nего";
                break;
            case "Spanish":
                // Example: Spanish gives two lines, "Dale de" and then "comer", because of the
                // "\n".
                txt.text = "Dale de\ncomer";
                break;
            default:
                // For an unknown value, the text is left untouched and a message is logged every
                // frame.
                print("Problem with language selection");
                break;
        }
    }
}
