/*
 * Saves RocksFallenAlready as 1 in PlayerPrefs when the player enters this trigger, and
 * IndianaJones and IndianaJonesRemoveRocks read that value at Start.
 */
using UnityEngine;

public class IndianaMoveRocks : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            PlayerPrefs.SetFloat("RocksFallenAlready", 1);
        }
    }
}
