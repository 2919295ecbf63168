/*
 * In each act's first level, deactivates itself once that act's otherworldComplete flag is 1. On
 * player entry it freezes control, sound, physics and camera follow, and chooses an animation
 * based on whether the player is grounded. It then starts an iTween rise of 4.5, 3.5 or 2.5 units
 * depending on the act. After a 2.5-second delay the tween calls SetPlyAnim as it begins, and
 * after 6 more seconds it calls OnComplete, which hands the current level index to LevelLoader.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger at the end of a first level that lifts the player up and loads the next build index, the
/// act's Otherworld, once the lift tween completes.
/// </summary>
public class PortalToOtherworld : MonoBehaviour
{

    public GameObject door;

    GameObject ply;

    bool entered;

    void Start()
    {
        // Only these three scenes can disable the portal; in any other scene it stays active.
        if (SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("ACTI_otherworldComplete") == 1)
        {
            gameObject.SetActive(false);
        }

        if(SceneManager.GetActiveScene().name == "ACT II - Level I" && PlayerPrefs.GetFloat("ACTII_otherworldComplete") == 1)
        {
            gameObject.SetActive(false);
        }

        if (SceneManager.GetActiveScene().name == "ACT III - Level I" && PlayerPrefs.GetFloat("ACTIII_otherworldComplete") == 1)
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            entered = true;
            ply = col.gameObject;
            door.SetActive(true);
            door.GetComponent<Animator>().speed = 1.5f;
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.DisablePlayerSound();
            // Making the body kinematic stops gravity and forces from acting on it while iTween
            // moves it.
            ply.GetComponent<Rigidbody2D>().isKinematic = true;

            CameraFollowPlayer.followPlayerStatic = false;

            // An airborne player is switched straight to the jumping animation, and a grounded one
            // is reset to defaults.
            if (!ply.GetComponent<PlayerBehaviour>().Grounded())
            {
                ply.GetComponent<Animator>().SetBool("jumpingDown", false);
                ply.GetComponent<Animator>().SetBool("gliding", false);
                ply.GetComponent<Animator>().SetBool("jumping", true);
            }
            else
            {
                ply.GetComponent<PlayerBehaviour>().ResetPlayerAnimations();
            }

            // The amount key is added only in the three named scenes.
            Hashtable ht = new Hashtable();

            if (SceneManager.GetActiveScene().name == "ACT I - Level I")
            {
                ht.Add("amount", new Vector3(0, 4.5f, 0));
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") == 1)
                {
                    PlayerPrefs.DeleteKey("NePustajIntroAnimacijuOtherworldLevel1");
                }
            }

            if (SceneManager.GetActiveScene().name == "ACT II - Level I")
            {
                ht.Add("amount", new Vector3(0, 3.5f, 0));
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") == 1)
                {
                    PlayerPrefs.DeleteKey("NePustajIntroAnimacijuOtherworldLevel2");
                }
            }

            if (SceneManager.GetActiveScene().name == "ACT III - Level I")
            {
                ht.Add("amount", new Vector3(0, 2.5f, 0));
                if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") == 1)
                {
                    PlayerPrefs.DeleteKey("NePustajIntroAnimacijuOtherworldLevel3");
                }
            }

            // iTween calls onstart and oncomplete by method name on the target objects, so
            // renaming SetPlyAnim or OnComplete breaks the callbacks without a compile error.
            ht.Add("delay", 2.5f);
            ht.Add("time", 6);
            ht.Add("onstart", "SetPlyAnim");
            ht.Add("onstarttarget", gameObject);
            ht.Add("oncomplete", "OnComplete");
            ht.Add("oncompletetarget", gameObject);

            iTween.MoveBy(col.gameObject, ht);
        }
    }

    public void SetPlyAnim()
    {
        // Runs when the delayed tween begins, so a grounded player whose animations were reset
        // switches to jumping for the rise.
        ply.GetComponent<Animator>().SetBool("jumping", true);
    }

    /// <summary>
    /// Old otherworld checkpoint coordinates are removed before the Otherworld loads so they are not
    /// reused.
    /// </summary>
    public void OnComplete()
    {
        CheckpointsGeneralOtherworld.ClearCheckPointsOtherworld();
        LevelLoader.Load(Application.loadedLevel);
    }
}
