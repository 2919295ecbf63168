using UnityEngine;

/// <summary>
/// The hope light's bob while it talks: FloatUpDown's sine at speed, still until move is set,
/// and half as high while idle (nobody talking). A speed of 0 holds it where it is.
/// </summary>
public class MoveUpDown : FloatUpDown 
{
    public bool move;
    public bool idle;
    bool moving;

    protected override void FixedUpdate () 
    {
        if (!move)
        {
            return;
        }

        // The bob starts from wherever the light is when it is first set moving.
        if (!moving)
        {
            startHeight = this.transform.position.y;
            angle = -90f;
            moving = true;
        }

        float talkingAmplitude = amplitude;
        if (idle)
        {
            amplitude = talkingAmplitude / 2;
        }
        base.FixedUpdate();
        amplitude = talkingAmplitude;
    }
}
