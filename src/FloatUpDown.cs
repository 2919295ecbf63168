/*
 * Moves the object up and down along a sine wave above the height it has at Start, advancing an
 * angle in degrees by speed per second on each physics step.
 */
using UnityEngine;

public class FloatUpDown : MonoBehaviour 
{
    public float amplitude;
    public float speed;

    protected float angle;
    protected float startHeight;

    /// <summary>
    /// Degrees-to-radians factor (pi/180).
    /// </summary>
    protected float toRadians = Mathf.Deg2Rad;

    // Use this for initialization
    void Start () 
    {
        startHeight = this.transform.position.y;
    }
        
    protected virtual void FixedUpdate () 
    {
        angle += speed * Time.deltaTime;

        // Subtracting 360 leaves the sine unchanged and keeps the angle bounded for a positive
        // speed.
        if (angle > 270f)
        {
            angle -= 360;
        }

        // (1 + sin) / 2 runs from 0 to 1, so y stays between startHeight and startHeight +
        // amplitude; z is forced to 0.
        this.transform.position = new Vector3(this.transform.position.x, startHeight + amplitude * (1 + Mathf.Sin(angle * toRadians)) / 2, 0);

    }
}
