/*
 * Drives one checkpoint button in a checkpoint-select menu. Start reads PlayerPrefs to decide
 * whether the button is locked, and reads the parent's name to decide which act it belongs to.
 * Once something outside sets selected on an unlocked button, Update does the following in order:
 * it writes the progress flags ticked in the inspector into PlayerPrefs, and it marks the
 * checkpoints up to this one unlocked through UnlockPreviousCPS. It then stores the spawn position
 * and gravity through Checkpoint and loads the act's scene. PlayerPrefs keys named after
 * checkpoint GameObjects are the state shared between buttons.
 */
using UnityEngine;

public class CheckpointPositionHolder : MonoBehaviour {

    /// <summary>
    /// These are parents whose children's names are the PlayerPrefs unlock keys, and
    /// UnlockPreviousCPS sets each child's key to 1.
    /// </summary>
    public GameObject act2cps;
    public GameObject act1cps;
    /// <summary>
    /// Shown instead of the editor sprite when Start finds the checkpoint locked.
    /// </summary>
    public Sprite lockedImage;

    /// <summary>
    /// Start overwrites this from PlayerPrefs, so the inspector value does not survive; while it is
    /// true, Update does nothing.
    /// </summary>
    public bool locked = false;

    [Header("Main Settings")]
    public bool deletePrefs = false;
    public bool canGlide = false;
    
    [Header("Settings - ACT I")]
    public bool disableAnimacijuIskakanja = false;
    public bool disableIntroCveceAnimaciju = false;
    public bool disableOtherworldIntro_actI = false;
    public bool velikiKamenJeVecPao = false;
    public bool velikiIMaliKamenSuPali = false;
    public bool zavrsioOtherworld = false;

    [Header("Settings - ACT II")]
    public bool disableIntroAnimacijuACT2 = false;
    public bool movingWallPomeren = false;
    public bool disableOtherworldIntro_actII = false;
    public bool zavrsioOtherworld2 = false;

    [Header("Settings - ACT III")]
    public bool pratiBalon = false;
    public bool nePratiBalon = false;
    public bool disableOtherworldIntro_actIII = false;
    public bool zavrsioOtherworld3 = false;

    /// <summary>
    /// When ticked, the load sets the loadedFromCP achievement progress to 1.
    /// </summary>
    public bool failedTests = false;

    /// <summary>
    /// Spawn position and gravity, handed to Checkpoint's pref setters just before the scene loads.
    /// </summary>
    public Vector3 position;
    public int gravity;

    /// <summary>
    /// Set from outside to request a load. Update clears it after calling LevelLoader so the load
    /// block runs once.
    /// </summary>
    public bool selected = false;

    /// <summary>
    /// Holds 1, 2 or 3, taken from the parent name. It stays 0 if the parent is none of the ACT
    /// groups, and then no level is loaded.
    /// </summary>
    private int act;
    private bool loadOnce = false;

    public Vector3 cpPosition;

    // Use this for initialization
    void Start ()
    {
        // A checkpoint counts as unlocked when the key named after this GameObject holds 1.
        // actI_cp0 counts as unlocked even with no saved key.
        if (PlayerPrefs.GetFloat(gameObject.name) == 1 || gameObject.name == "actI_cp0")
        {
            locked = false;
        }
        else
        {
            locked = true;
        }

        // Reads transform.parent, so the button must have a parent. A parent name other than
        // ACT_I, ACT_II or ACT_III leaves act at 0.
        if (transform.parent.name == "ACT_I")
        {
            act = 1;
        }
        if (transform.parent.name == "ACT_II")
        {
            act = 2;
        }
        if (transform.parent.name == "ACT_III")
        {
            act = 3;
        }

        if (locked)
        {
            // Needs a UI Image on the same GameObject; unlocked buttons keep their editor sprite.
            GetComponent<UnityEngine.UI.Image>().sprite = lockedImage;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (locked)
        {
            return;
        }

        if (selected)
        {
            // Wiping happens before every write below, so all of those writes survive it.
            if (deletePrefs)
            {
                PlayerPrefs.DeleteAll();
            }

            if (canGlide)
            {
                PlayerBehaviour.canGlide = false;
            }
            else
            {
                PlayerBehaviour.canGlide = true;
            }

            //bool-ovi od automatskog skakanja
            if (disableAnimacijuIskakanja)
            {
                // The read before each write only skips a redundant set, and the key ends at 1
                // either way.
                if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
                {
                    PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
                }
            }

            if (disableIntroCveceAnimaciju)
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
                {
                    PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
                }
            }

            if (disableOtherworldIntro_actI)
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
                {
                    PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
                }
            }

            if (velikiKamenJeVecPao)
            {
                if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1)
                {
                    PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
                }
            }

            if (velikiIMaliKamenSuPali)
            {
                if (PlayerPrefs.GetFloat("RocksFallenAlready") != 1)
                {
                    PlayerPrefs.SetFloat("RocksFallenAlready", 1);
                }
            }

            if (zavrsioOtherworld)
            {
                if (PlayerPrefs.GetFloat("ACTI_otherworldComplete") != 1)
                {
                    PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
                }
            }

            if (disableIntroAnimacijuACT2)
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
                {
                    PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
                }
            }

            if (disableOtherworldIntro_actII)
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
                {
                    PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
                }
            }

            if (movingWallPomeren)
            {
                if (PlayerPrefs.GetFloat("PomeriMovingWall") != 1)
                {
                    PlayerPrefs.SetFloat("PomeriMovingWall", 1);
                }
            }

            if (zavrsioOtherworld2)
            {
                if (PlayerPrefs.GetFloat("ACTII_otherworldComplete") != 1)
                {
                    PlayerPrefs.SetFloat("ACTII_otherworldComplete", 1);
                }
            }

            if (zavrsioOtherworld3)
            {
                if (PlayerPrefs.GetFloat("ACTIII_otherworldComplete") != 1)
                {
                    PlayerPrefs.SetFloat("ACTIII_otherworldComplete", 1);
                }
            }

            if (disableOtherworldIntro_actIII)
            {
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
                {
                    PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
                }
            }

            if (nePratiBalon)
            {
                if (PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 0)
                {
                }
                PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0);
            }

            if (pratiBalon)
            {
                if (PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 1)
                {
                }
                PlayerPrefs.SetFloat("BalloonListensCheckpoints", 1);
            }

            if (failedTests)
            {
                SaveGame.Achievement_SetProgress("loadedFromCP", 1);
            }

            
            // Unlock keys, poceo, and the spawn position and gravity are all written before
            // LevelLoader.Load is called.
            UnlockPreviousCPS();
            PlayerPrefs.SetFloat("poceo",1);
            Checkpoint.SetPositionInPrefs(position.x, position.y, position.z);
            Checkpoint.SetGravityInPrefs(gravity);

            // Build indices 3, 5 and 7 serve acts I, II and III. For example, a button under
            // ACT_II loads index 5.
            if (act == 1)
            {
                LevelLoader.Load(3);
                selected = false;
            }
            if (act == 2)
            {
                LevelLoader.Load(5);
                selected = false;
            }
            if (act == 3)
            {
                LevelLoader.Load(7);
                selected = false;
            }
        }
	}

    /// <summary>
    /// The checks run from actIII down to actI because "actIII" also contains "actII" and "actI";
    /// testing actI first would match every act.
    /// </summary>
    void UnlockPreviousCPS()
    {
        if (gameObject.name.Contains("actIII"))
        {
            foreach (Transform child in act1cps.transform)
            {
                PlayerPrefs.SetFloat(child.gameObject.name, 1);
            }
                
            foreach (Transform child in act2cps.transform)
            {
                PlayerPrefs.SetFloat(child.gameObject.name, 1);
            }

            int num;
            // The number comes from the last two characters if they parse, and from the last one
            // otherwise. For example, "actIII_cp12" gives 12, while "actIII_cp7" yields "p7",
            // fails, and falls back to 7. Keys actIII_cp7 down to actIII_cp1 are then set to 1,
            // and cp0 is never written here. int.Parse throws if the name does not end in a digit.
            if (int.TryParse(name.Substring(name.Length - 2), out num))
            {
                for (int i = num; i > 0; i--)
                {
                    PlayerPrefs.SetFloat("actIII_cp" + i.ToString(), 1);
                }
            }
            else
            {
                num = int.Parse(name.Substring(name.Length - 1));
                for (int i = num; i > 0; i--)
                {
                    PlayerPrefs.SetFloat("actIII_cp" + i.ToString(), 1);
                }
            }
        }
        else if (!gameObject.name.Contains("actIII") && gameObject.name.Contains("actII"))
        {
            // An act II checkpoint unlocks all of act I, then numbers its own act the same way as
            // act III.
            foreach (Transform child in act1cps.transform)
            {
                PlayerPrefs.SetFloat(child.name, 1);
            }

            int num;
            if (int.TryParse(name.Substring(name.Length - 2), out num))
            {
                for (int i = num; i > 0; i--)
                {
                    PlayerPrefs.SetFloat("actII_cp" + i.ToString(), 1);
                }
            }
            else
            {
                num = int.Parse(name.Substring(name.Length - 1));
                for (int i = num; i > 0; i--)
                {
                    PlayerPrefs.SetFloat("actII_cp" + i.ToString(), 1);
                }
            }
        }
        else if (!gameObject.name.Contains("actIII") && !gameObject.name.Contains("actII") && gameObject.name.Contains("actI"))
        {

            int num;
            if (int.TryParse(name.Substring(name.Length - 2), out num))
            {
                
                foreach (Transform child in act1cps.transform)
                {
                    if (child.name != gameObject.name)
                    {
                        PlayerPrefs.SetFloat(child.name, 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                num = int.Parse(name.Substring(name.Length - 1));
                
                foreach (Transform child in act1cps.transform)
                {
                    if (child.name != gameObject.name)
                    {
                        PlayerPrefs.SetFloat(child.name, 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }

        }
    }
}
