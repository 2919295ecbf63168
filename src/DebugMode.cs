/*
 * Developer shortcuts driven by inspector flags and function keys. On Start each enabled flag
 * stores 1 under its own PlayerPrefs float key, and skips the write when the key already holds 1.
 * Every frame, F1 to F6 load build scenes 3 to 8 through AutoFade with the same fade arguments and
 * black, and Delete erases all saved preferences.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour
{
    [Header("Na tab preskaces checkpoint")]
    [Header("Od F1 - pa nadalje menjas scene")]
    [Header("Ovo ce setovati kljucne bool-ove u gameplayu")]
    [Header("Na delete brises sve iz prefsa")]
    public bool actI_nePustajIskakanje;
    public bool actI_nePustajIntro;
    public bool actII_nePustajIntro;
    public bool otherworld_actI_nePustajIntro;
    public bool otherworld_actII_nePustajIntro;
    public bool otherworld_actIII_nePustajIntro;
    

    // Use this for initialization
    void Start()
    {
        // Runs once when this component starts, so after a Delete the keys stay cleared until the
        // component starts again.
        if (actI_nePustajIskakanje && PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
        }
        if (actI_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
        }
        if (actII_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
        }
//Otherworld level 1
        if (otherworld_actI_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        }
//Otherworld level 2
        if (otherworld_actII_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
        }
//Otherworld level 3
        if (otherworld_actIII_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // GetKey is true on every frame the key is held, so a held F key calls AutoFade.LoadLevel
        // repeatedly until the scene changes.
        if (Input.GetKey(KeyCode.F1))
        {
            AutoFade.LoadLevel(3, 1, 1, Color.black);
        }
        if (Input.GetKey(KeyCode.F2))
        {
            AutoFade.LoadLevel(4, 1, 1, Color.black);
        }
        if (Input.GetKey(KeyCode.F3))
        {
            AutoFade.LoadLevel(5, 1, 1, Color.black);
        }
        if (Input.GetKey(KeyCode.F4))
        {
            AutoFade.LoadLevel(6, 1, 1, Color.black);
        }
        if (Input.GetKey(KeyCode.F5))
        {
            AutoFade.LoadLevel(7, 1, 1, Color.black);
        }
        if (Input.GetKey(KeyCode.F6))
        {
            AutoFade.LoadLevel(8, 1, 1, Color.black);
        }


        if (Input.GetKey(KeyCode.Delete))
        {
            // Removes the keys written in Start as well as every other saved value, including the
            // "AudioVolume" and "Language" settings used by the options rows.
            PlayerPrefs.DeleteAll();
        }
    }
}
