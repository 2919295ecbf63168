using UnityEngine;

/// <summary>
/// Tweens the main camera's y toward yPos when the player enters.
/// </summary>
public class Otherworld_ChangeCamera : MonoBehaviour {

    public float yPos;
    public float time;
    Camera cam;
    float howMuchToAdd;

    void Start()
    {
        cam = Camera.main;
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            if(Camera.main.transform.position.y != yPos)
            {
                // The sign comes from yPos against the camera's y. For example, the camera at
                // y=5 with yPos=2 moves -3.
                howMuchToAdd = Mathf.Abs(yPos - Camera.main.transform.position.y);

                if(yPos < Camera.main.transform.position.y)
                {
                    howMuchToAdd *= -1;
                }

                iTween.MoveAdd(cam.gameObject, iTween.Hash("y", howMuchToAdd, "time", time, "easetype", iTween.EaseType.easeInOutCubic));
            }
        }
    }
}
