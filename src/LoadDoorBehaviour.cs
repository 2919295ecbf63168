/*
 * Controls an interactive door. When the player enters the trigger, a prompt fades in unless the
 * door is locked. The interact key then either opens an act's checkpoint menu through the
 * CheckpointController or, for otherworld and interphase doors, shows the yes/no dialog and
 * subscribes the matching loader to ClickedYes. Yes loads the target scene, while No or Escape
 * closes everything and gives movement back through PlayerBehaviour.canPlyMove. Before an
 * otherworld scene loads, PlayerPrefs are wiped and rebuilt to a fixed progress state for that
 * act.
 */
using UnityEngine;

public class LoadDoorBehaviour : MonoBehaviour {

    /// <summary>
    /// Otherworld doors recompute this in Start from PlayerPrefs, and other doors keep the
    /// inspector value. A locked door shows the keyhole and ignores the interact key.
    /// </summary>
    public bool locked = false;

    public GameObject whiteness;
    public GameObject keyhole;

    public GameObject e;
    public bool insideTrigger = false;

    /// <summary>
    /// Stays true while an act menu is open so that Escape can close it. Otherworld and interphase
    /// doors reset it at once, since their dialog handles closing.
    /// </summary>
    private bool activated = false;
    public CheckpointController cc;

    public bool interphase = false;
    public bool otherworld = false;
    /// <summary>
    /// Scene build index 4, 6 or 8, chosen from the door's name; it also selects which
    /// SetBoolsOtherworld method runs.
    /// </summary>
    private int otherworldBuildIndex;

    public LoadCheckpoint_areyousure areyousure;

    public GameObject act1;
    public GameObject act2;
    public GameObject act3;

    // Use this for initialization
    void Start()
    {
        // NotSure stays subscribed until OnDisable. If several doors reference the same dialog,
        // each one's NotSure runs on No.
        areyousure.ClickedNo += NotSure;

        // The near-zero duration hides the prompt practically at once.
        iTween.ColorTo(e, new Color32(255, 255, 255, 0), 0.001f);

        if (name == "Door_OtherWorldACTI" || name == "Door_OtherWorldACTII" || name == "Door_OtherWorldACTIII")
        {
            if (name == "Door_OtherWorldACTI")
            {
                // An otherworld door opens only once its intro key holds 1. For example, with
                // NePustajIntroAnimacijuOtherworldLevel2 unset, Door_OtherWorldACTII starts
                // locked.
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
                {
                    locked = true;
                }
                else
                {
                    locked = false;
                }

                otherworldBuildIndex = 4;
            }
            else if (name == "Door_OtherWorldACTII")
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
                {
                    locked = true;
                }
                else
                {
                    locked = false;
                }

                otherworldBuildIndex = 6;
            }
            else if(name == "Door_OtherWorldACTIII")
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
                {
                    locked = true;
                }
                else
                {
                    locked = false;
                }

                otherworldBuildIndex = 8;
            }
        }

        if (locked)
        {
            // The keyhole is fully opaque on a locked door and fully transparent otherwise.
            keyhole.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            keyhole.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only a Player-tagged collider counts. insideTrigger is set even for a locked door, but
        // Update then ignores the key press.
        if (col.gameObject.tag == "Player")
        {
            insideTrigger = true;
            if (!locked)
            {
                iTween.ColorTo(e, new Color32(255, 255, 255, 255), 0.3f);
            }
        }

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            insideTrigger = false;
            if (!locked)
            {
                iTween.ColorTo(e, new Color32(255, 255, 255, 0), 0.3f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (insideTrigger)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                
                if (!activated)
                {
                    
                    if (!locked)
                    {
                        // Act doors are matched by exact GameObject name; a door with another name
                        // opens no menu but still sets activated.
                        if (gameObject.name == "Door_ACTI")
                        {
                            cc.FadeInMenu(1);
                        }
                        else if (gameObject.name == "Door_ACTII")
                        {
                            cc.FadeInMenu(2);
                        }
                        else if (gameObject.name == "Door_ACTIII")
                        {
                            cc.FadeInMenu(3);
                        }

                        activated = true;
                        
                        if (otherworld)
                        {
                            activated = false;

                            areyousure.gameObject.SetActive(true);
                            // Movement is frozen while the dialog is open, and NotSure gives it
                            // back.
                            PlayerBehaviour.canPlyMove = false;

                            // Removed first, so a press while the dialog is open adds no duplicate
                            // handler that would load twice.
                            areyousure.ClickedYes -= SureToLoadOtherworld;
                            areyousure.ClickedYes += SureToLoadOtherworld;
                        }
                        if (interphase)
                        {
                            activated = false;

                            areyousure.gameObject.SetActive(true);
                            PlayerBehaviour.canPlyMove = false;

                            areyousure.ClickedYes -= SureToLoadInterphase;
                            areyousure.ClickedYes += SureToLoadInterphase;
                        }
                    }
                    // Returning skips the Escape check below on the frame the door is activated.
                    return;
                }

            }
        }
        if (activated)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                // While the dialog is open, Escape does nothing here; the dialog is closed by
                // answering No.
                if (!areyousure.gameObject.activeSelf)
                {
                    if (gameObject.name == "Door_ACTI")
                    {
                        cc.FadeOutMenu(1);
                    }
                    else if (gameObject.name == "Door_ACTII")
                    {
                        cc.FadeOutMenu(2);
                    }
                    else if (gameObject.name == "Door_ACTIII")
                    {
                        cc.FadeOutMenu(3);
                    }

                    activated = false;
                    PlayerBehaviour.canPlyMove = true;
                    // Also hides the dialog and drops any ClickedYes handlers this door added.
                    NotSure();
                }
            }
        }
        
    }

    void SureToLoadOtherworld()
    {
        if (otherworld)
        {
            // Otherworld checkpoints are cleared before the prefs rebuild and the scene load.
            CheckpointsGeneralOtherworld.ClearCheckPointsOtherworld();

            //set level complete
            if (otherworldBuildIndex == 4)
            {
                SetBoolsOtherworldI();
            }

            if (otherworldBuildIndex == 6)
            {
                SetBoolsOtherworldII();
            }

            if (otherworldBuildIndex == 8)
            {
                SetBoolsOtherworldIII();
            }

            LevelLoader.Load(otherworldBuildIndex);
        }
    }

    /// <summary>
    /// Existing PlayerPrefs are kept here; only poceo is written before scene index 2 loads.
    /// </summary>
    void SureToLoadInterphase()
    {
        if (interphase)
        {
            PlayerPrefs.SetFloat("poceo", 1);
            LevelLoader.Load(2);
        }
    }

    void NotSure()
    {
        areyousure.gameObject.SetActive(false);
        // Removing a handler that was never added does nothing for a C# event, so both are removed
        // whatever kind of door this is.
        areyousure.ClickedYes -= SureToLoadInterphase;
        areyousure.ClickedYes -= SureToLoadOtherworld;
        PlayerBehaviour.canPlyMove = true;
    }

    void OnDisable()
    {
        // Detaching here keeps the dialog from calling into a disabled door.
        areyousure.ClickedYes -= SureToLoadInterphase;
        areyousure.ClickedYes -= SureToLoadOtherworld;
        areyousure.ClickedNo -= NotSure;
    }

    void SetBoolsOtherworldI()
    {
        // Wipes every saved key, so each GetFloat check below reads 0 and every listed key is
        // written, giving a fixed save state before scene 4 loads.
        PlayerPrefs.DeleteAll();
        PlayerBehaviour.canGlide = true;

        if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
        }

        //cvetna animacija
        if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
        }

        //samo 1 kamen je pao
        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1)
        {
            PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
        }

        if (PlayerPrefs.GetFloat("RocksFallenAlready") != 1)
        {
            PlayerPrefs.SetFloat("RocksFallenAlready", 1);
        }

        // The counter stops at 14, so only the first 14 children of act1, in hierarchy order, get
        // their unlock key, and any later children are skipped.
        int i = 0;
        foreach (Transform child in act1.transform)
        {
            if (i != 14)
            {
                PlayerPrefs.SetFloat(child.name, 1);
                i++;
            }
        }

        PlayerPrefs.SetFloat("poceo", 1);

    }

    void SetBoolsOtherworldII()
    {
        PlayerPrefs.DeleteAll();
        PlayerBehaviour.canGlide = false;

        if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
        }

        //cvetna animacija
        if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
        }

        //samo 1 kamen je pao
        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1)
        {
            PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
        }

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        }

        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1)
        {
            PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
        }

        if (PlayerPrefs.GetFloat("ACTI_otherworldComplete") != 1)
        {
            PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
        }

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
        }

        if (PlayerPrefs.GetFloat("PomeriMovingWall") != 1)
        {
            PlayerPrefs.SetFloat("PomeriMovingWall", 1);
        }

        // Same cap pattern as act I, with the first 16 children of act2 marked.
        int i = 0;
        foreach (Transform child in act2.transform)
        {
            if (i != 16)
            {
                PlayerPrefs.SetFloat(child.name, 1);
                i++;
            }
        }

        PlayerPrefs.SetFloat("poceo", 1);
    }

    void SetBoolsOtherworldIII()
    {
        PlayerPrefs.DeleteAll();
        PlayerBehaviour.canGlide = true;

        if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
        }

        //cvetna animacija
        if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
        }

        //samo 1 kamen je pao
        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1)
        {
            PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
        }

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        }

        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1)
        {
            PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
        }

        if (PlayerPrefs.GetFloat("ACTI_otherworldComplete") != 1)
        {
            PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
        }

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
        }

        if (PlayerPrefs.GetFloat("PomeriMovingWall") != 1)
        {
            PlayerPrefs.SetFloat("PomeriMovingWall", 1);
        }

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
        }

        if (PlayerPrefs.GetFloat("ACTII_otherworldComplete") != 1)
        {
            PlayerPrefs.SetFloat("ACTII_otherworldComplete", 1);
        }

        if (PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 0)
        {
        }
        // Unlike the other keys in these rebuilds, this one is written as 0.
        PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0);

        int i = 0;
        // The first 18 children of act3 are marked, in hierarchy order.
        foreach (Transform child in act3.transform)
        {
            if (i != 18)
            {
                PlayerPrefs.SetFloat(child.name, 1);
                i++;
            }
        }

        PlayerPrefs.SetFloat("poceo", 1);
    }
}
