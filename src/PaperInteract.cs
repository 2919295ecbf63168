/*
 * Lets the player read a note in the level. Entering the trigger grows an interact icon, and E or
 * keypad Enter opens the note panel with tweens, freezes the player and records achievement
 * progress. A later key press closes the note. canUse blocks both actions until a tween's
 * oncomplete calls EnableUse. When the closing level fade ends, DisablePaperGUI puts back the
 * panel's saved position, scale and colour for the next reading.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaperInteract : MonoBehaviour {

    public GameObject interactIcon;

    public GameObject paperGUI;
    public GameObject paperGUIText;
    public Image LevelFade;
    public GameObject ply;

    /// <summary>
    /// Cleared on open and on close, and set again only by EnableUse. It starts true so the first
    /// opening works.
    /// </summary>
    private bool canUse = true;

    /// <summary>
    /// True from a note's opening until its close animations end; Escape closes a note, so the
    /// pause menu leaves it alone meanwhile.
    /// </summary>
    public static bool noteShown;

    private Vector3 interactIconOrigScale;
    private bool inRange;
    private bool isReading;
    /// <summary>
    /// Saved in Start so DisablePaperGUI can undo the closing move and shrink.
    /// </summary>
    private Vector3 paperGUIOrigPos, paperGUITextOrigPos, paperGUIOrigScale, paperGUITextOrigScale;

    void Start()
    {
        interactIconOrigScale = interactIcon.transform.localScale;
        // The icon is hidden by zero scale, not by deactivation, and tweens back to this saved
        // scale while the player is in range.
        interactIcon.transform.localScale = new Vector3(0, 0, 0);

        paperGUIOrigPos = paperGUI.transform.position;
        paperGUITextOrigPos = paperGUIText.transform.position;

        paperGUIOrigScale = paperGUI.transform.localScale;
        paperGUITextOrigScale = paperGUIText.transform.localScale;

        GetComponent<LocalisationForNotes>().enabled = false;
    }

    void Update()
    {
        if (inRange)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (!isReading && canUse)
                {
                    GetComponent<LocalisationForNotes>().enabled = true;
                    paperGUI.SetActive(true);
                    paperGUIText.SetActive(true);
                    noteShown = true;
                    PlayerBehaviour.canPlyMove = false;
                    // The movement flag and the kinematic body together hold the player still
                    // while reading; closing undoes both.
                    ply.GetComponent<Rigidbody2D>().isKinematic = true;
                    isReading = true;
                    canUse = false;
                    // Progress is stored under this note's object name before the A_LIFE_STORY
                    // unlock is checked.
                    SaveGame.Achievement_SetProgress(gameObject.name, 1);
                    SaveGame.Achievement_CheckUnlock("A_LIFE_STORY");

                    OpenAnimations();
                }
            }
        }

        // This also runs in the frame the note opens. canUse is already cleared by then, so the
        // opening press cannot close the note at once.
        if (isReading)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.KeypadPeriod))
            {
                if (canUse)
                {
                    GetComponent<LocalisationForNotes>().enabled = false;
                    PlayerBehaviour.canPlyMove = true;
                    ply.GetComponent<Rigidbody2D>().isKinematic = false;
                    isReading = false;
                    canUse = false;

                    CloseAnimations();
                }
            }
        }

    }

    void OpenAnimations()
    {
        iTween.RotateFrom(paperGUI, iTween.Hash("rotation", new Vector3(0, 0, 115), "time", 1.3f, "easetype", iTween.EaseType.easeOutBack));
        iTween.RotateFrom(paperGUIText, iTween.Hash("rotation", new Vector3(0, 0, 115), "time", 1.3f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveFrom(paperGUI, iTween.Hash("position", paperGUIOrigPos + new Vector3(0, 3, 0), "time", 1.3f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveFrom(paperGUIText, iTween.Hash("position", paperGUITextOrigPos + new Vector3(0, 3, 0), "time", 1.3f, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeFrom(paperGUI, iTween.Hash("alpha", 0, "time", 1.3f, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeFrom(paperGUIText, iTween.Hash("alpha", 0, "time", 1.3f, "easetype", iTween.EaseType.easeOutBack));

        // The panel tweens last 1.3 s, but this fade to 0.65 ends after 1 s and calls EnableUse,
        // so closing is allowed before the panel settles.
        iTween.FadeTo(LevelFade.gameObject, iTween.Hash("alpha", 0.65f, "time", 1f, "oncomplete", "EnableUse", "oncompletetarget", gameObject));
    }

    void CloseAnimations()
    {
        // MoveBy and ScaleBy are relative, which is why DisablePaperGUI resets from the saved
        // values rather than from the current ones.
        iTween.MoveBy(paperGUI, iTween.Hash("y", -555f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveBy(paperGUIText, iTween.Hash("y", -555f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeTo(paperGUI, iTween.Hash("alpha", 0, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeTo(paperGUIText, iTween.Hash("alpha", 0, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleBy(paperGUI, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleBy(paperGUIText, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 1f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "EnableUse", "oncompletetarget", gameObject));
        
        iTween.FadeTo(LevelFade.gameObject, iTween.Hash("alpha", 0f, "time", 1f, "oncomplete", "DisablePaperGUI", "oncompletetarget", gameObject));

    }

    void DisablePaperGUI()
    {
        paperGUI.transform.position = paperGUIOrigPos;
        paperGUIText.transform.position = paperGUITextOrigPos;

        paperGUI.transform.localScale = paperGUIOrigScale;
        paperGUIText.transform.localScale = paperGUITextOrigScale;

        paperGUI.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        paperGUIText.GetComponent<Text>().color = new Color32(255, 255, 255, 255);

        paperGUI.SetActive(false);
        paperGUIText.SetActive(false);
        noteShown = false;
    }

    void OnDestroy()
    {
        // The flag is static, so it is cleared here too; otherwise it would stay set if the note
        // were destroyed while shown.
        noteShown = false;
    }

    void EnableUse()
    {
        canUse = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            iTween.ScaleTo(interactIcon, interactIconOrigScale, 1);
            inRange = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            iTween.ScaleTo(interactIcon, new Vector3(0, 0, 0), 1);
            inRange = false;
        }
    }
}
