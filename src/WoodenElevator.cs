/*
 * Moves an elevator between its start position and start plus offset according to a
 * SwitchActivator, found among children when none is assigned. FixedUpdate smooth-damps toward the
 * target and, on each change of direction, flips the left flag of every ConstantlyRotate child.
 * Update enables those rotators only while the elevator is above its start height, and fades the
 * loop audio in while it is between the two ends. The player is parented to the elevator while
 * inside its trigger, so it rides along.
 */
using UnityEngine;

public class WoodenElevator : MonoBehaviour
{
    private ConstantlyRotate[] cr;
    private float startY;
    private AudioSource audio;
    private bool enableOnce;
    private bool rotateOnce;

    public SwitchActivator swa;

    [Header("Podesavanja")]

    public bool stopOnSwitch;

    public Vector3 offset;

    public float upSpeed;
    public float downSpeed;

    private PushGroundButton pgb;

    private Vector3 original;

    // Use this for initialization
    void Start () 
    {
        this.cr = GetComponentsInChildren<ConstantlyRotate>();
        if (swa == null)
        {
            swa = GetComponentInChildren<SwitchActivator>();
        }
        this.pgb = GetComponentInChildren<PushGroundButton>();
        // The 0.05 margin lets the rest check pass even when smooth damping stops just short of
        // the start height.
        this.startY = this.transform.position.y + 0.05f;
        this.original = transform.position;
        audio = GetComponent<AudioSource>();

        // For the object with this exact name, a saved PomeriMovingWall of 1 starts it raised with
        // the switch on; the switch then plays its on sound and fires SwitchActivated on its next
        // Update.
        if (gameObject.name == "WoodenElevatorTrickSwitch")
        {
            if (PlayerPrefs.GetFloat("PomeriMovingWall") == 1)
            { 
                this.transform.position = this.original + this.offset;
                this.swa.activated = true;
            }
        }
    }

    private void Update()
    {
        if (this.transform.position.y <= this.startY)
        {
            if (enableOnce == false)
            {
                ToggleCRLS(false);
                enableOnce = true;
            }            
        }
        else
        {
            if (enableOnce == true)
            {
                ToggleCRLS(true);
                enableOnce = false;
            }
        }

        // Within 0.2 of either end the audio fades out. Example: with start y 0 and offset y 5, it
        // plays only between about 0.25 and 4.8.
        if (transform.position.y <= startY + 0.2f || transform.position.y >= original.y + offset.y - 0.2f)
        {
            if (audio.isPlaying)
            {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));
            }
        }
        else
        {
            if (!audio.isPlaying)
            {
                CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "in", audio));
            }
        }
    }

    private Vector3 smoothDampVel = Vector3.zero;

    private void FixedUpdate()
    {
        if (this.swa.activated)
        {
            if (!rotateOnce)
            {
                ToggleRotationCRLS(true);
                rotateOnce = true;
            }

            // The smooth time is deltaTime * upSpeed, so larger values make the climb slower;
            // downSpeed works the same way.
            this.transform.position = Vector3.SmoothDamp(this.transform.position, this.original + this.offset, ref smoothDampVel, Time.deltaTime * this.upSpeed);
        }
        else
        {
            if (rotateOnce)
            {
                ToggleRotationCRLS(false);
                rotateOnce = false;
            }

            // With stopOnSwitch set, the elevator holds its current position when the switch turns
            // off.
            if (this.stopOnSwitch == false)
            {
                this.transform.position = Vector3.SmoothDamp(this.transform.position, this.original, ref smoothDampVel, Time.deltaTime * this.downSpeed);
            }
            else
            {
                this.transform.position = this.transform.position;
            }
            
        }
    }

    private void ToggleCRLS(bool value)
    {
        foreach (var c in cr)
        {
            c.enabled = value;
        }
    }

    private void ToggleRotationCRLS(bool value)
    {
        foreach (var r in cr)
        {
            r.left = value;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Parenting carries the player with the elevator; on exit the parent is set to null
            // rather than restored.
            col.gameObject.transform.parent = this.gameObject.transform;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = null;
        }
    }
}
