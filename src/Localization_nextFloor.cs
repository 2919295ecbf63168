/*
 * Shows a "Next Floor" label on this GameObject's TextMesh in the language from PlayerPrefs,
 * rewritten every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Localization_nextFloor : MonoBehaviour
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
        // A missing key defaults to "English"; matching below is exact and case-sensitive.
        string currentLanguage = PlayerPrefs.GetString("Language", "English");

        switch (currentLanguage)
        {
            case "English":
                // None of the strings in this switch contain "\n", so each language renders on a
                // single line.
                txt.text = "Next Floor";
                break;
            case "Simplified Chinese":
                txt.text = "下一楼。";
                break;
            case "French":
                txt.text = "Étage suivant";
                break;
            case "German":
                txt.text = "Nächste Ebene";
                break;
            case "Russian":
                txt.text = "Следующий этаж";
                break;
            case "Spanish":
                txt.text = "Próximo piso";
                break;
            default:
                // Other values leave the label as it was and log this message each frame.
                print("Problem with language selection");
                break;
        }
    }
}
