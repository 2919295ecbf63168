using UnityEngine;

/// <summary>
/// Drives the player's fall in the Act II finale at a steady fallSpeed (5 units a second unless
/// the scene sets it). While stop is set it lets go, so that the slow-down scripts can tween the
/// velocity themselves.
/// </summary>
public class SetPlyFall : MonoBehaviour {

    public static bool stop;
    public float fallSpeed = 5f;
    Rigidbody2D plyRB;

    void Start () {
        plyRB = GetComponent<Rigidbody2D>();
        stop = false;
    }

    void FixedUpdate () {
        if (!stop)
        {
            plyRB.velocity = new Vector2(plyRB.velocity.x, -fallSpeed);
        }
    }
}
