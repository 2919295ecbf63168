/*
 * Sets the Image on this GameObject to one of six sprites chosen by the language stored in
 * PlayerPrefs. The check runs every frame, so a language change shows up on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImgLocalization_QuoteI : MonoBehaviour
{
    public Sprite imgEnglish, imgChinese, imgFrench, imgGerman, imgRussian, imgSpanish;
    private string currentLanguage;
    private Image img;

    // Use this for initialization
    void Start()
    {
        // Requires an Image on this GameObject, or CheckSprites throws when it touches img.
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
                img.sprite = imgEnglish;
                break;
            case "Simplified Chinese":
                img.sprite = imgChinese;
                break;
            case "French":
                img.sprite = imgFrench;
                break;
            case "German":
                img.sprite = imgGerman;
                break;
            case "Russian":
                img.sprite = imgRussian;
                break;
            case "Spanish":
                img.sprite = imgSpanish;
                break;
            default:
                // An unrecognised language keeps the previous sprite and logs this message every
                // frame.
                print("Problem with language selection");
                break;
        }
    }
}
