using UnityEngine;

[AddComponentMenu("Scripts/Global/Player/DoNotBumpIntoLedge")]

public class DoNotBumpIntoLedge : MonoBehaviour {
    
    private Rigidbody2D plyRB;
    public static bool bumpingLedge;

    void Start()
    {
        // Needs a Rigidbody2D on the parent object.
        plyRB = transform.parent.GetComponent<Rigidbody2D>();
    }

    // Set while this child touches a ledge, so a glide pushed against it keeps its gravity.
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Contains("Climbable"))
        {
            bumpingLedge = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name.Contains("Climbable"))
        {
            bumpingLedge = false;
        }
    }
}
