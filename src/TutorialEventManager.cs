/*
 * Shows a tutorial image once showTutorial becomes true. At that point it hides pauseObj, enables
 * the image, stops player movement and sound, and saves the time scale. After that, E, Escape or
 * joystick button 2 restores pauseObj, movement, sound and the saved time scale, then deactivates
 * this object. The once flag keeps the showing steps from running again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialEventManager : MonoBehaviour {

    Image imge;
    public bool showTutorial;

    float savedTimeScale;

    bool canDisableForGood;
    bool once;

    public GameObject pauseObj;
    Image img;
    bool gamepadIcon;

    public bool firstTutorial;
    public bool flyingTutorial;
    public bool portalTutorial;


    void Start()
    {
        imge = GetComponent<Image>();
        // imge and img both hold the same Image component from this object.
        img = GetComponent<Image>();
        imge.enabled = false;
    }

    void Update()
    {
        if (showTutorial && !once)
        {
            pauseObj.SetActive(false);
            imge.enabled = true;
            Pause();
            // Key handling starts only after the tutorial has shown, so the keys do nothing before
            // then.
            canDisableForGood = true;
            once = true;
        }

        if (canDisableForGood)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                pauseObj.SetActive(true);
                UnPauseGame();
                gameObject.SetActive(false);
            }
        }
    }

    void Pause()
    {
        // At build index 3 movement and sound are controlled through PlayerBehaviourInterphaseI
        // instead of PlayerBehaviour.
        if(Application.loadedLevel != 3)
        {
            PlayerBehaviour.DisablePlayerSound();
            PlayerBehaviour.canPlyMove = false;
        }
        else
        {
            PlayerBehaviourInterphaseI.DisablePlayerSound();
            PlayerBehaviourInterphaseI.canPlyMove = false;
        }

        // The previous scale is kept for UnPauseGame to restore; while the tutorial shows, time
        // runs at scale 1.
        savedTimeScale = Time.timeScale;
        Time.timeScale = 1f;
    }

    void UnPauseGame()
    {
        // PlayerBehaviour.canPlyMove is set true even at index 3, before the branch runs.
        PlayerBehaviour.canPlyMove = true;
        if(Application.loadedLevel != 3)
        {
            PlayerBehaviour.EnablePlayerSound();
            PlayerBehaviour.canPlyMove = true;
        }
        else
        {
            PlayerBehaviourInterphaseI.EnablePlayerSound();
            PlayerBehaviourInterphaseI.canPlyMove = true;
        }
      
        Time.timeScale = savedTimeScale;
    }

    IEnumerator CheckCorrectIcon()
    {
        yield return new WaitForSeconds(5);
    }
}
