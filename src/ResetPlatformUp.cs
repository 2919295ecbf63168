using UnityEngine;

public class ResetPlatformUp : MonoBehaviour
{
    /// <summary>
    /// Reference to a specific platform, since one trigger could serve more than one.
    /// </summary>
    public GameObject platform;   //zato sto mozda ovde budu ugradjene dve platforme (vidimo!)

    void OnTriggerEnter2D(Collider2D col)     //pozivamo u odgovarajucoj skripti
    {
        // Players on the IgnoreCollision layer are skipped, and while a player stands inside,
        // UpPlatform keeps its switch turned off.
        if (col.gameObject.tag == "Player" && col.gameObject.layer!= LayerMask.NameToLayer("IgnoreCollision"))
        {
            platform.GetComponent<UpPlatform>().reset = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)     //pozivamo u odgovarajucoj skripti
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            platform.GetComponent<UpPlatform>().reset = false;
        }
    }
}
