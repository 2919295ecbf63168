/*
 * Moves the player through a sideways gravity portal. When the player enters the armed trigger,
 * the side stored in LeftOrRightOfPortal.leftRight picks a direction flag. Each FixedUpdate then
 * pushes the player horizontally by speed and eases its z rotation. On the first physics step with
 * a direction set, gravityScale is negated, the sound and player particles fire, and
 * PlayerBehaviour.invertedGravity is synced. The portal stays disarmed until ResetValues runs,
 * which LeftOrRightOfPortal calls when the player leaves a side trigger.
 */
using UnityEngine;

public class ChangeGravity : MonoBehaviour {

    public float speed;

    private GameObject ply;
    private Rigidbody2D plyRB;
    private Animator anim;
    private BoxCollider2D portalCollider;

    private bool canChangeGravity = true;

    private bool goLeftToRight;
    private bool goRightToLeft;
    private bool rotateUp;

    /// <summary>
    /// Guards the flip so it happens on one physics step per entry, even though the direction flag
    /// stays set for many steps.
    /// </summary>
    private bool changeGravityOnce;

    /// <summary>
    /// Public static and shared by every instance: true from entry until FixedUpdate applies the
    /// flip.
    /// </summary>
    public static bool justChangedPlyGravity;

    private Vector3 smoothDampVel = Vector3.zero;

    private AudioSource audio;

	void Start ()
    {
        portalCollider = GetComponent<BoxCollider2D>();
        audio = GetComponent<AudioSource>();
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player" && canChangeGravity)
        {
            // Player references are fetched on the first qualifying entry and reused afterwards.
            if (ply == null)
            {
                ply = col.gameObject;
                plyRB = col.gameObject.GetComponent<Rigidbody2D>();
                anim = col.gameObject.GetComponent<Animator>();
            }

            changeGravityOnce = false;

            if (!PlayerBehaviour.pickedUpObject)
                anim.Play("Elin_ToJump001", -1, 0);
            
                // If leftRight holds neither string, both flags stay false, so FixedUpdate neither
                // moves the player nor flips gravity for this entry.
                if (LeftOrRightOfPortal.leftRight == "left")
                {
                    goLeftToRight = true;
                    goRightToLeft = false;
                }
                else if (LeftOrRightOfPortal.leftRight == "right")
                {
                    goLeftToRight = false;
                    goRightToLeft = true;
                }

            if (PlayerBehaviour.pickedObject != null)
                PlayerBehaviour.pickedObject.GetComponent<PickableObject>().previousGravity *= -1;

            canChangeGravity = false;

            justChangedPlyGravity = true;

            foreach (Transform child in col.transform)
            {
                if (child.gameObject.name == "PortalParticleEmiter")
                    child.gameObject.GetComponent<ParticleSystem>().Emit(100);
            }

            // This is read before FixedUpdate negates the scale, so it reflects the gravity on
            // entry: scale 1 targets z 180 (upside down), and any other value targets z 0.
            if (plyRB.gravityScale == 1)
                rotateUp = true;
            else
                rotateUp = false;
        }
    }

    public void ResetValues()
    {
        PlayerBehaviour.canPlyMove = true;
        canChangeGravity = true;
        goLeftToRight = false;
        goRightToLeft = false;
    }

    void FixedUpdate()
    {
        if (goLeftToRight)
        {
            // Moves by speed units per physics step, not scaled by time.
            ply.transform.position += new Vector3(speed, 0, 0);

            // The Lerp uses t = Time.deltaTime here, while the right-to-left branch uses
            // Time.deltaTime * speed, so the two directions turn at different rates unless speed
            // is 1.
            if (rotateUp)
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.eulerAngles.x, ply.transform.eulerAngles.y, 180f)), Time.deltaTime);
            else
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.eulerAngles.x, ply.transform.eulerAngles.y, 0f)), Time.deltaTime);

            if (!changeGravityOnce)
            {
                audio.Play();
                plyRB.gravityScale *= -1;

                PortalParticlesOnPlayer.emitParticles = true;
                changeGravityOnce = true;
                justChangedPlyGravity = false;

                ChangeGravityInPlyBehaviour();
            }
        }

        if (goRightToLeft)
        {
            ply.transform.position -= new Vector3(speed, 0, 0);

            if (rotateUp)
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.eulerAngles.x, ply.transform.eulerAngles.y, 180f)), Time.deltaTime * speed);
            else
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.eulerAngles.x, ply.transform.eulerAngles.y, 0f)), Time.deltaTime * speed);

            if (!changeGravityOnce)
            {
                audio.Play();
                plyRB.gravityScale *= -1;

                PortalParticlesOnPlayer.emitParticles = true;
                changeGravityOnce = true;
                justChangedPlyGravity = false;

                ChangeGravityInPlyBehaviour();
            }
        }
    }

    void ChangeGravityInPlyBehaviour()
    {
        // Only an exact -1 counts as inverted; for example 2 or -0.5 leaves invertedGravity false.
        if (plyRB.gravityScale == -1)
            PlayerBehaviour.invertedGravity = true;
        else
            PlayerBehaviour.invertedGravity = false;
    }
}
