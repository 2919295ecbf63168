/*
 * Shows or hides a portal's sprite, collider and particle object according to one linked source.
 * Start picks the source as the first non-null of switchHandle, button and rucniPortal, in that
 * order. Update applies portalEnabled as it was left the previous frame and only then refreshes it
 * from the source, so the visible state trails the source by one frame. With no source set,
 * portalEnabled keeps its inspector value.
 */
using UnityEngine;

public class PortalActivator : MonoBehaviour
{
    [Header("Odgovarajuci switch ili button")]
    public GameObject switchHandle;
    public GameObject button;
    public GameObject rucniPortal;

    public bool portalEnabled;

    private bool usingSwitch;
    private bool usingButton;
    private bool usingHandheldPortal;

    private SwitchActivator swa;
    private PushGroundButton pgb;
    private PortalHandheld phPortal;

    private SpriteRenderer sr;
    private Collider2D col;

    public GameObject particle;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        col = GetComponent<Collider2D>();

        // Only one using flag is ever raised, so exactly one of the three refresh blocks below can
        // run.
        if (switchHandle != null)
        {
            swa = switchHandle.GetComponent<SwitchActivator>();
            usingSwitch = true;
            usingButton = false;
            usingHandheldPortal = false;
        }
        else if (button != null)
        {
            pgb = button.GetComponent<PushGroundButton>();
            usingSwitch = false;
            usingButton = true;
            usingHandheldPortal = false;
        }
        else if(rucniPortal != null)
        {
            phPortal = rucniPortal.GetComponent<PortalHandheld>();
            usingSwitch = false;
            usingButton = false;
            usingHandheldPortal = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Applied before the refresh, so a change in the source shows on the next frame.
        if (!portalEnabled)
            Activate(false);
        else
            Activate(true);


        if (usingSwitch && swa.activated) 
        {
            portalEnabled = true;
        }
        else if (usingSwitch && !swa.activated)
        {
            portalEnabled = false;
        }


        if (usingButton && pgb.pushed)
        {
            portalEnabled = true;
        }
        else if (usingButton && !pgb.pushed)
        {
            portalEnabled = false;
        }

        // The portal is enabled only while the handheld portal is picked up.
        if (usingHandheldPortal && phPortal.pickedUp)
        {
            portalEnabled = true;
        }
        else if (usingHandheldPortal && !phPortal.pickedUp)
        {
            portalEnabled = false;
        }
    }

    /// <summary>
    /// Toggles rendering, collision and the particle object together; particle must be assigned or
    /// this throws.
    /// </summary>
    void Activate(bool value) 
    {
        if (value)
        {
            sr.enabled = true;
            col.enabled = true;
            particle.SetActive(true);
        }
        else
        {
            sr.enabled = false;
            col.enabled = false;
            particle.SetActive(false);
        }
    }
}
