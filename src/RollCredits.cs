using UnityEngine;

/// <summary>
/// Once scroll is set, the credits move up the screen at speed units per second.
/// </summary>
public class RollCredits : MonoBehaviour {

    public bool scroll;
    public float speed = 1f;

    void Update () {
        if (scroll)
        {
            transform.position += Vector3.up * speed * Time.deltaTime;
        }
    }
}
