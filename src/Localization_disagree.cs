/*
 * Puts the negative answer label on this GameObject's TextMesh, choosing one of six strings by the
 * PlayerPrefs language and rewriting it every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Localization_disagree : MonoBehaviour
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
        // With no saved key this gives "English", so "It can't" is shown until a language is
        // stored.
        string currentLanguage = PlayerPrefs.GetString("Language", "English");

        switch (currentLanguage)
        {
            case "English":
                txt.text = "It can't";
                break;
            case "Simplified Chinese":
                txt.text = "它不可以";
                break;
            case "French":
                txt.text = "Ce n’est pas possible";
                break;
            case "German":
                txt.text = "Ich kann nicht";
                break;
            case "Russian":
                txt.text = "Оно не может";
                break;
            case "Spanish":
                txt.text = "No puede";
                break;
            default:
                // Any other stored value leaves txt.text unchanged and logs a message every frame.
                print("Problem with language selection");
                break;
        }
    }
}
