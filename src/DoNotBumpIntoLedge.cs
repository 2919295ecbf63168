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
}
