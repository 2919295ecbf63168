/*
 * Labels this GameObject's TextMesh with the translated "Don't feed him" prompt for the language
 * stored in PlayerPrefs, reapplied every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Localization_dontFeedHim : MonoBehaviour
{
    private TextMesh txt;

    // Use this for initialization
    void Start()
    {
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
                // Each "\n" breaks the TextMesh text, so the English label shows as three stacked
                // words.
                txt.text = "Don't\nfeed\nhim";
                break;
            case "Simplified Chinese":
                // There is no "\n" here, so the Chinese label stays on one line.
                txt.text = "不要给他食物。";
                break;
            case "French":
                txt.text = "Ne\npas\nle\nnourrir";
                break;
            case "German":
                txt.text = "Füttere\nihn\nnicht";
                break;
            case "Russian":
                txt.text = "Не\nкормить\nего";
                break;
            case "Spanish":
                txt.text = "No le des\nde comer";
                break;
            default:
                // For an unmatched language, the last label stays and a message is logged each
                // frame.
                print("Problem with language selection");
                break;
        }
    }
}
