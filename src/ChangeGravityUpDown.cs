/*
 * Flips the player's gravity as it passes vertically through a portal. On a qualifying trigger
 * entry it snaps the player's rotation, shifts the player by a quarter of its sprite height, and
 * starts particles and sound. It also schedules three follow-ups: a short pull toward the portal's
 * horizontal center, a one-time velocity adjustment passed from Update to FixedUpdate through
 * doPhysicsStuff and uradiFiziku, and the ChangeGravity coroutine that re-arms the portal. Whether
 * gravityScale is negated at once or in that coroutine depends on instantChange. Loose boxes that
 * touch the portal have Die called on them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeGravityUpDown : MonoBehaviour {

    private Transform ply;
    private Rigidbody2D plyRB;
    private Animator anim;
    private SpriteRenderer sr;
    private PlayerBehaviour pbh;
    private Vector2 velocity;
    private BoxCollider2D portalCol;
    public static bool dontRotatePly;
    private Quaternion rotation;

    private bool canChangeGravity = true;

    public static bool justChangedPlyGravity;

    /// <summary>
    /// Set by the child up/down colliders. When true, gravity is negated inside OnTriggerEnter2D;
    /// otherwise it is negated inside the ChangeGravity coroutine.
    /// </summary>
    public bool instantChange;

    private AudioSource audio;

    private bool doPhysicsStuff;
    private Vector3 centerOfPortal;
    private bool enteredPortal;
    private bool uradiFiziku;
    private float times;
    private PickableObject po;
    private ParticleSystem ps;

    void Start ()
    {
        audio = GetComponent<AudioSource>();
        centerOfPortal = GetComponent<SpriteRenderer>().bounds.center;
	}


    void FixedUpdate ()
    {
		if (enteredPortal)
        {
            // Replacing y with the player's own y makes MoveTowards pull only along x, at
            // Time.deltaTime units per physics step.
            centerOfPortal = new Vector3(centerOfPortal.x, ply.position.y, centerOfPortal.z);
            ply.position = Vector3.MoveTowards(ply.position, centerOfPortal, Time.deltaTime);
        }

        if (uradiFiziku)
        {
            times++;
            print(times);
            // Clearing this along with uradiFiziku stops Update from setting uradiFiziku again, so
            // the adjustment runs once per entry.
            doPhysicsStuff = false;

            // Vertical speeds strictly between 0 and 2 become 2.2, and those between -2 and 0
            // become -2.2. For example, 1.5 becomes 2.2 and -0.5 becomes -2.2, while 0 and 5 pass
            // through unchanged.
            if (plyRB.velocity.y < 2 && plyRB.velocity.y > 0)
                velocity = new Vector2(plyRB.velocity.x, 2.2f);
            else if(plyRB.velocity.y > -2 && plyRB.velocity.y < 0)
                velocity = new Vector2(plyRB.velocity.x, -2.2f);
            else
                velocity = plyRB.velocity;

            // Reflects about the portal's forward axis, then re-expresses the result in the
            // portal's local space before assigning it.
            velocity = Vector3.Reflect(velocity, transform.forward);
            velocity = transform.InverseTransformDirection(velocity);
            plyRB.velocity = velocity;

            // The portal is disarmed here in the physics step, not in OnTriggerEnter2D; the
            // ChangeGravity coroutine re-arms it.
            canChangeGravity = false;
            justChangedPlyGravity = true;

            uradiFiziku = false;
        }
    }

    void Update()
    {
        // Hands the request from the trigger callback to the next FixedUpdate.
        if (doPhysicsStuff)
            uradiFiziku = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player" && canChangeGravity)
        {
            times = 0;

            enteredPortal = true;
            // EnteredPortalCor clears enteredPortal after its yield, which ends the horizontal
            // pull.
            CoroutineManager.Core.startCoroutine(EnteredPortalCor());

            if (ply == null)
            {
                ply = col.gameObject.transform;
                plyRB = col.gameObject.GetComponent<Rigidbody2D>();
                anim = col.gameObject.GetComponent<Animator>();
                pbh = col.gameObject.GetComponent<PlayerBehaviour>();
                portalCol = gameObject.GetComponent<BoxCollider2D>();
                sr = col.gameObject.GetComponent<SpriteRenderer>();
            }

            // previousGravity is negated on every entry while something is carried.
            // currentlyChangingGravity is cleared later, by the instant branch or by the
            // ChangeGravity coroutine.
            if(PlayerBehaviour.pickedObject != null)
            {
                PlayerBehaviour.pickedObject.GetComponent<PickableObject>().previousGravity *= -1;
                PickableObject.currentlyChangingGravity = true;
            }

            if(!PlayerBehaviour.pickedUpObject)
                anim.Play("Elin_ToJump001", -1, 0);

            dontRotatePly = true;

            rotation = ply.rotation;

            //Sets Particle color to collider color
            PortalParticlesOnPlayer.particleColor = GetComponentInChildren<ParticleSystem>().startColor;

            //Emit particles
            PortalParticlesOnPlayer.emitParticles = true;

            //Change rotation & move a little up
            if (plyRB.gravityScale == 1)
            {
                // With gravity 1 the player is turned upside down (z 180) and shifted down;
                // otherwise it is set upright and shifted up. sideFacing picks the y rotation, and
                // any value other than 1 or -1 skips both steps. The shift is a quarter of the
                // sprite height, e.g. 0.5 for a sprite 2 units tall.
                if (pbh.sideFacing == 1)
                {
                    ply.rotation = Quaternion.Euler(0, 180, 180);
                    ply.position -= new Vector3(0, sr.bounds.size.y / 4, 0);
                }
                else if (pbh.sideFacing == -1)
                {
                    ply.rotation = Quaternion.Euler(0, 0, 180);
                    ply.position -= new Vector3(0, sr.bounds.size.y / 4, 0);
                }
            }
            else
            {
                if (pbh.sideFacing == 1)
                {
                    ply.rotation = Quaternion.Euler(0, 0, 0);
                    ply.position += new Vector3(0, sr.bounds.size.y / 4, 0);
                }
                else if (pbh.sideFacing == -1)
                {
                    ply.rotation = Quaternion.Euler(0, 180, 0);
                    ply.position += new Vector3(0, sr.bounds.size.y / 4, 0);
                }
            }

            doPhysicsStuff = true;

            audio.Play();

            if (instantChange)
            {
                plyRB.gravityScale *= -1;
                if (PlayerBehaviour.pickedObject != null)
                {
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().instantChange = true;
                    PickableObject.currentlyChangingGravity = false;
                }
            }
            else if (PlayerBehaviour.pickedObject != null)
            {
                // changeBoxGravity gets the negation of the player's current scale, which is the
                // scale the player will have once the coroutine negates it: -1 gives 1, and
                // anything else gives -1.
                if (plyRB.gravityScale == -1)
                {
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().instantChange = false;
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().changeBoxGravity = 1;
                }
                else
                {
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().instantChange = false;
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().changeBoxGravity = -1;
                }
            }

            foreach (Transform child in col.transform)
            {
                if (child.gameObject.name == "PortalParticleEmiter")
                    child.gameObject.GetComponent<ParticleSystem>().Emit(100);
            }

            CoroutineManager.Core.startCoroutine(ChangeGravity());
        }


        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Box")
        {
            po = col.gameObject.GetComponent<PickableObject>();

            // Only loose boxes that touch with a non-trigger collider are affected; a carried box
            // passes through.
            if (!po.pickedUp && !col.isTrigger)
            {
                po.Die();
                ps = col.gameObject.GetComponentInChildren<ParticleSystem>();
                // The color check avoids starting a second restore while the particles are already
                // black.
                if (ps.startColor != Color.black)
                {
                    ps.startColor = Color.black;
                    CoroutineManager.Core.startCoroutine(ReturnToNormal());
                }
            }

        }
    }

    IEnumerator ReturnToNormal()
    {
        yield return 0.4f;
        ps.startColor = Color.white;
    }

    IEnumerator ChangeGravity()
    {
        // Execution resumes through CoroutineManager after this yield. Only then is the portal
        // re-armed and, when instantChange is false, gravity negated.
        yield return 0.4f;

        dontRotatePly = false;
        canChangeGravity = true;

        if (!instantChange)
        {
            plyRB.gravityScale *= -1;
            PickableObject.currentlyChangingGravity = false;
        }


        justChangedPlyGravity = false;

        ChangeGravityInPlyBehaviour();
    }

    void ChangeGravityInPlyBehaviour()
    {
        if (plyRB.gravityScale == -1)
            PlayerBehaviour.invertedGravity = true;
        else
            PlayerBehaviour.invertedGravity = false;
    }

    IEnumerator EnteredPortalCor()
    {
        yield return 0.3f;
        enteredPortal = false;
    }
}
