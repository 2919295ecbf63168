/*
 * Picks one of six sprites for this GameObject's SpriteRenderer by the language stored in
 * PlayerPrefs. Start caches the renderer, and Update rereads the language and calls CheckSprites
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImgLocalization_SpriteRenderer : MonoBehaviour
{
    public Sprite english, chinese, french, german, russian, spanish;
    private SpriteRenderer sr;
    private string currentLanguage;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }


    // Update is called once per frame
    void Update()
    {
        // A missing key falls back to "English"; the switch below matches the value exactly and is
        // case-sensitive.
        currentLanguage = PlayerPrefs.GetString("Language", "English");

        CheckSprites();
    }

    void CheckSprites()
    {
        switch (currentLanguage)
        {
            case "English":
                sr.sprite = english;
                break;
            case "Simplified Chinese":
                sr.sprite = chinese;
                break;
            case "French":
                sr.sprite = french;
                break;
            case "German":
                sr.sprite = german;
                break;
            case "Russian":
                sr.sprite = russian;
                break;
            case "Spanish":
                sr.sprite = spanish;
                break;
            default:
                // Any other value leaves sr.sprite untouched and logs this message each frame.
                print("Problem with language selection");
                break;
        }
    }
}
