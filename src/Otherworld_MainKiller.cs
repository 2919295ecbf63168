using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Otherworld_MainKiller : MonoBehaviour {

    /// <summary>
    /// Static and reset to false in every Start, so each scene load waits for new input before the
    /// chase begins.
    /// </summary>
    public static bool moveKiller;
    public float speed;
    public GameObject ply;
    int act;

    bool playAudioOnce;
    public AudioSource otherworldMusic;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "ACT I - Otherworld")
        {
            act = 1;
        }
        else if (SceneManager.GetActiveScene().name == "ACT II - Otherworld")
        {
            act = 2;
        }

        moveKiller = false;

        if (act == 1)
        {
            transform.position = ply.transform.position - new Vector3(3.5f, 0, 0);
        }

        if(act == 2)
        {
            CoroutineManager.Core.startCoroutine(SetUpPosOtherworld2());
        }

        // A speed of 0 counts as unset and becomes 0.03 units per physics step, which is 1.5 units
        // a second at Unity's default 0.02-second step.
        if(speed == 0)
        {
            speed = 0.03f;
        }

        // Without the intro flag for its act the killer disables itself, placed, until the level's
        // start script turns it on. In other scenes act stays 0 and it stays on.
        if ((act == 1 && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1) ||
            (act == 2 && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1))
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator SetUpPosOtherworld2()
    {
        // The player's position is read 0.1 seconds after Start, not at Start itself.
        yield return new WaitForSeconds(0.1f);
        transform.position = ply.transform.position + new Vector3(3.9f, 0, 0);
    }

    void Update()
    {
        if(Input.anyKeyDown || Input.GetAxis("Horizontal") != 0)
        {
            moveKiller = true;
        }
    }

    void FixedUpdate()
    {
        if(moveKiller)
        {
            transform.position = transform.position + new Vector3(speed, 0, 0);
        }
        // Runs even before moveKiller is set, so the killer tracks the camera's height while it
        // waits.
        transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);
    }
}
