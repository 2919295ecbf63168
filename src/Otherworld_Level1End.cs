/*
 * Handles the exit trigger of the otherworld levels. The active scene's name picks a respawn
 * position for Checkpoint and an "ACT…_otherworldComplete" flag. Three skip-intro flags are then
 * set, and the scene two build indices back is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Level1End : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {

            // A scene with another name sets no checkpoint and no completion flag, but still sets
            // the skip flags and loads.
            if (SceneManager.GetActiveScene().name == "ACT I - Otherworld")
            {
                Checkpoint.SetPositionInPrefs(200, 40.53f, 0);
                PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);

            } else if (SceneManager.GetActiveScene().name == "ACT II - Otherworld")
            {
                Checkpoint.SetPositionInPrefs(13, 43, 0);
                PlayerPrefs.SetFloat("ACTII_otherworldComplete", 1);

            } else if(SceneManager.GetActiveScene().name == "ACT III - Otherworld")
            {
                Checkpoint.SetPositionInPrefs(284.1868f,  -141.4726f, 0);
                PlayerPrefs.SetFloat("ACTIII_otherworldComplete", 1);
            }

            // Each check-then-set simply ensures the flag ends at 1.
            if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
            {
                PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
            }

            if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
            {
                PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
            }

            if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
            {
                PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
            }


            // Loads relative to the build order: from build index 7 this loads 5.
            LevelLoader.Load(Application.loadedLevel - 2);
        }
    }
}
