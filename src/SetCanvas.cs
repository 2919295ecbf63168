/*
 * Calls CanvasesController.SetCanvas with this trigger's canvasIndex whenever the player enters
 * it.
 */
using UnityEngine;

public class SetCanvas : MonoBehaviour {

    public int canvasIndex;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            CanvasesController.SetCanvas(canvasIndex);
        }
    }
}
