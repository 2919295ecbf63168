/*
 * Makes the camera follow the player in Otherworld scenes. Awake turns following on only when all
 * three intro flags equal 1. In "ACT III - Otherworld" the camera snaps to the player's height and
 * then follows vertically; in every other scene it follows horizontally.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Camera : MonoBehaviour {

    /// <summary>
    /// Public and static, so any script can switch following on or off for every instance at once.
    /// </summary>
    public static bool cameraMove;
    public float speed;
    public GameObject ply;
    Vector3 sdVel = Vector3.zero;
    
    bool otherworld3;

    void Awake()
    {
        // A flag that is not 1 stops following, and a missing key reads as 0; a deleted Level1
        // flag alone is enough to keep the camera still.
        if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
        {
            cameraMove = false;
        }
        else if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
        {
            cameraMove = false;
        }
        else if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
        {
            cameraMove = false;
        }
        else
        {
            cameraMove = true;
        }


        if(SceneManager.GetActiveScene().name == "ACT III - Otherworld")
        {
            otherworld3 = true;
        }

        if(otherworld3 && cameraMove)
        {
            transform.position = new Vector3(transform.position.x, ply.transform.position.y, transform.position.z);
        }
    }

    void FixedUpdate()
    {
        if (!otherworld3 && cameraMove)
        {
            // The smooth time is Time.deltaTime * speed; inside FixedUpdate Unity returns the
            // fixed step, so with 0.02 and a speed of 5 the smooth time is 0.1 seconds.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(ply.transform.position.x, transform.position.y, transform.position.z), ref sdVel, Time.deltaTime * speed);
        }

        if (otherworld3 && cameraMove)
        {
            // The camera aims 2 units above the player's y, while its x stays where it is.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, ply.transform.position.y + 2, transform.position.z), ref sdVel, Time.deltaTime * speed);
        }
    }
}
