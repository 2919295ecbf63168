using UnityEngine;

/// <summary>
/// A trigger on a child of the player that catches ledges: objects whose name contains
/// "Climbable". While one is held the player hangs still; the climb animation's events finish the
/// climb (ClimbAnimationEnded) and let the checker catch again (SetCanClimb).
/// </summary>
[AddComponentMenu("Scripts/Global/Player/LedgeChecker")]
public class LedgeChecker : MonoBehaviour {

    public static bool grabbedLedge;
    static bool canClimb = true;
    public int sideFacing = 1;
    public Collider2D targetLedge;

    protected Rigidbody2D plyRB;

    void Start()
    {
        plyRB = GetComponentInParent<Rigidbody2D>();
        grabbedLedge = false;
        canClimb = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Contains("Climbable") && canClimb && !grabbedLedge)
        {
            grabbedLedge = true;
            canClimb = false;
            targetLedge = col;
            plyRB.isKinematic = true;
            plyRB.velocity = Vector2.zero;
            // Input must not slide the hanging player along the wall.
            PlayerBehaviour.crawlCanMove = false;
        }
    }

    void FixedUpdate()
    {
        // Hanging still: nothing the player script sets moves the body meanwhile.
        if (grabbedLedge && targetLedge != null)
        {
            plyRB.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// The climb is over: the player stands on top of the ledge and lets go.
    /// </summary>
    public void ClimbAnimationEnded()
    {
        Bounds ledge = targetLedge.bounds;
        Bounds body = plyRB.GetComponent<Collider2D>().bounds;
        Vector3 pos = plyRB.transform.position;
        pos.x = Mathf.Clamp(pos.x, ledge.min.x, ledge.max.x);
        pos.y += ledge.max.y - body.min.y;
        plyRB.transform.position = pos;
        LetGo();
    }

    /// <summary>
    /// Lets go of the ledge; the player falls away to the given side (-1 left, 1 right).
    /// </summary>
    public void Drop(int side)
    {
        LetGo();
        plyRB.velocity = new Vector2(side * 2f, 0);
    }

    void LetGo()
    {
        grabbedLedge = false;
        plyRB.isKinematic = false;
        PlayerBehaviour.crawlCanMove = true;
    }

    public static void SetCanClimb()
    {
        canClimb = true;
    }
}
