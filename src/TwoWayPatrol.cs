/*
 * Moves this object back and forth between Spot1 and Spot2 at speed units per second. step picks
 * the target: 0 heads for Spot1, 1 for Spot2.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/TwoWayPatrol")]

public class TwoWayPatrol : MonoBehaviour {

    public GameObject Spot1;
    public GameObject Spot2;

    private Vector3 smoothDampVel;
    public float speed;

    private int step;

    void Start()
    {
        step = 0;
    }

    void Update()
    {
        if(step == 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, Spot1.transform.position, Time.deltaTime * speed);
        }
        if (step == 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, Spot2.transform.position, Time.deltaTime * speed);
        }

        // MoveTowards lands exactly on the target once it is within one frame's travel, so these
        // checks fire. Reaching Spot1 raises step from 0 to 1; reaching Spot2 sets it back to 0.
        if(transform.position == Spot1.transform.position)
        {
            step++;
        }
        if (transform.position == Spot2.transform.position)
        {
            step = 0;
        }
    }
}
