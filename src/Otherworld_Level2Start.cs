/*
 * Starts the level-two intro. It saves a start flag and this scene's build index in PlayerPrefs.
 * If a pref equals 1, it skips the intro by starting the camera and deactivating itself. Otherwise
 * it freezes player control, waits 1.5 seconds, and on the first frame the player is grounded it
 * restores control, faces the player left, and releases the killer and the camera.
 */
using UnityEngine;
using System.Collections;

public class Otherworld_Level2Start : MonoBehaviour
{
    bool startedTalking;
    public GameObject killer;
    public GameObject ply;

    void Start() 
    {
        if (PlayerPrefs.GetFloat("startedOtherworld2") != 1) 
        {
            PlayerPrefs.SetFloat("startedOtherworld2", 1);
        }

        PlayerPrefs.SetFloat("levelToLoad", UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") == 1)
        {
            Otherworld_Camera.cameraMove = true;
            // Deactivating also stops Update, so the intro branch never runs.
            gameObject.SetActive(false);
        }
        else
        {
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;

            CoroutineManager.Core.startCoroutine(StartTalking());
        }
    }

    IEnumerator StartTalking() 
    {
        // Under CoroutineManager a float yield waits that many seconds.
        yield return 1.5f;
        startedTalking = true;
    }

    void Update() 
    {
        if (startedTalking && ply.GetComponent<PlayerBehaviour>().Grounded())
        {
            // A sideFacing of -1 turns the player around as control returns.
            ply.GetComponent<PlayerBehaviour>().sideFacing = -1;   
            // Cleared first so this release happens only once.
            startedTalking = false;

            PlayerBehaviour.canPlyMove = true;
            PlayerBehaviour.notMovingButAnimating = false;

            Otherworld_MainKiller.moveKiller = true;
            Otherworld_Camera.cameraMove = true;
            
            killer.SetActive(true);
        }
    }
}
