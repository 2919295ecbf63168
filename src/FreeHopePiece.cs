/*
 * Lets the player free a hope piece by pressing E or keypad Enter while inside its trigger,
 * setting freeLight for FreeHopeBreakCage to react to. Progress is stored in PlayerPrefs under the
 * object's name, so a piece that is already freed deactivates itself in Start, and each freeing
 * adds one to HopePiecesTotal.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeHopePiece : MonoBehaviour 
{
    public bool showText;
    private string name;

    public bool freeLight;
    private bool setOnce;

	// Use this for initialization
	void Start () 
    {
        name = this.gameObject.name;
        if (PlayerPrefs.GetFloat(name) == 1)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Objects on the IgnoreCollision layer do not count, even with the Player tag.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            this.showText = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            this.showText = false;
        }
    }

    // Update is called once per frame
    void Update () 
    {
        if (this.showText)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                this.freeLight = true;
                // setOnce keeps repeated presses from counting the same piece again in this
                // session.
                if (setOnce == false)
                {
                    PlayerPrefs.SetFloat(name, 1);
                    PlayerPrefs.SetInt("HopePiecesTotal", PlayerPrefs.GetInt("HopePiecesTotal") + 1);

                    // Once the total reaches 5, the Steam achievement is set and the stats are
                    // stored; each later piece sets it again.
                    if (PlayerPrefs.GetInt("HopePiecesTotal") >= 5)
                    {
                        Steamworks.SteamUserStats.SetAchievement("LIBERATOR");
                        Steamworks.SteamUserStats.StoreStats();
                    }
                    setOnce = true;
                }
            }
        }
    }
}
