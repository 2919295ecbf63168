/*
 * Writes the affirmative answer label onto the TextMesh on this GameObject in the language stored
 * in PlayerPrefs. It refreshes every frame, so a language change appears on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Localization_agree : MonoBehaviour
{
    private TextMesh txt;

    // Use this for initialization
    void Start()
    {
        // Requires a TextMesh on the same GameObject; without one, ChangeLanguage throws on txt.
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
                txt.text = "It can";
                break;
            case "Simplified Chinese":
                txt.text = "它可以";
                break;
            case "French":
                txt.text = "C’est possible";
                break;
            case "German":
                txt.text = "Ich kann";
                break;
            case "Russian":
                txt.text = "Оно может";
                break;
            case "Spanish":
                txt.text = "Puede";
                break;
            default:
                // An unknown language keeps the last text and logs this message each frame.
                print("Problem with language selection");
                break;
        }
    }
}
