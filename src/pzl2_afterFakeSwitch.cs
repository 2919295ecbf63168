/*
 * On player entry, sets the "PomeriMovingWall" pref to 1. It then moves the elevator by its offset
 * if its local y is at most 30, and disables its WoodenElevatorUpdated component. The move adds
 * offset in world space, while the check reads local position.
 */
using UnityEngine;

public class pzl2_afterFakeSwitch : MonoBehaviour
{
    public GameObject woodenElevetaor;

    private WoodenElevatorUpdated weu;

    void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.tag == "Player") 
        {
            if (PlayerPrefs.GetFloat("PomeriMovingWall") != 1)
                PlayerPrefs.SetFloat("PomeriMovingWall", 1);
            weu = woodenElevetaor.GetComponent<WoodenElevatorUpdated>();

            if (woodenElevetaor.transform.localPosition.y <= 30)
                woodenElevetaor.transform.position += weu.offset;
            // Disabled even when no move happened, so that component stops running its own
            // updates.
            weu.enabled = false;
        }
    }
}
