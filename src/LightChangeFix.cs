/*
 * When the player or a balloon leaves this 2D trigger, this steps CanvasesController one canvas
 * forward or back, then rescales it to the main camera's orthographic size.
 */
using UnityEngine;

public class LightChangeFix : MonoBehaviour
{
    public int expectedCanvas;
    public bool nextCanvas;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Balloon")
        {
            // No step is taken if currentCanvas already equals expectedCanvas. For example, with
            // expectedCanvas 2, currentCanvas 1 and nextCanvas true, NextCanvas runs once.
            if (CanvasesController.currentCanvas != expectedCanvas)
            {
                if (nextCanvas)
                {
                    CanvasesController.NextCanvas();
                }
                else
                {
                    CanvasesController.PreviousCanvas();
                }
                
                CanvasesController.ScaleCurrentCanvas(Camera.main.orthographicSize, 1);
            }
        }
    }
}
