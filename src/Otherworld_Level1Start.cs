/*
 * Starts the otherworld level intro. It records that the level was started and the build index to
 * reload. If the skip flag is set, the intro object is disabled and only the camera is started.
 * Otherwise the player is frozen until first grounded. At that point control returns, the killer
 * and camera start, and a gradient fades to opaque black.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Level1Start : MonoBehaviour {

    [Header("RADI DEBUGINGA")]
    public bool nePustajIntro;

    public SpriteRenderer gradient;
    private bool showGradient;

    /// <summary>
    /// Starts true, so Update fires on the first grounded frame.
    /// </summary>
    private bool startedTalking = true;
    public GameObject ply;
    public GameObject killer;


	void Start () {

        if (PlayerPrefs.GetFloat("startedOtherworld1") != 1)
        {
            PlayerPrefs.SetFloat("startedOtherworld1", 1);
        }

        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

        if (nePustajIntro)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        }

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") == 1)
        {
            // Disabling the object also stops Update, so in the skip case this script neither
            // activates the killer nor sets moveKiller.
            gameObject.SetActive(false);
            Otherworld_Camera.cameraMove = true;

        } else
        {
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;

            
        }
            
    }

    IEnumerator StartTalking()
    {
        yield return 1.5f;
        startedTalking = true;
        CutsceneDialog.StartTalking();
    } 
	
	void Update () {
	    // The startedTalking reset makes this release run once.
	    if (ply.GetComponent<PlayerBehaviour>().Grounded() && startedTalking)
        {
            startedTalking = false;
            gradient.gameObject.SetActive(true);
            showGradient = true;

            PlayerBehaviour.canPlyMove = true;
            PlayerBehaviour.notMovingButAnimating = false;
            Otherworld_MainKiller.moveKiller = true;
            Otherworld_Camera.cameraMove = true;

            killer.SetActive(true);
        }
	}

    void FixedUpdate ()
    {
        if (showGradient)
        {
            // In FixedUpdate deltaTime is the fixed step, so with a 0.02 step each step closes 8%
            // of the remaining gap to black.
            gradient.color = Color.Lerp(gradient.color, new Color32(0, 0, 0, 255), Time.deltaTime * 4);
        }
    }
}
