/*
 * Every frame, shows whitePortal and hides blackPortal while the SwitchActivator on this object is
 * activated, and does the reverse otherwise.
 */
using UnityEngine;

public class pzl2_blackAndWhitePortal : MonoBehaviour
{
    public GameObject blackPortal;
    public GameObject whitePortal;

    private SwitchActivator swa;
	// Use this for initialization
	void Start () 
    {
        // Needs a SwitchActivator on the same object, or Update throws.
        swa = gameObject.GetComponent<SwitchActivator>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (swa.activated)
        {
            blackPortal.SetActive(false);
            whitePortal.SetActive(true);
        }
        else 
        {
            blackPortal.SetActive(true);
            whitePortal.SetActive(false);
        }
	}
}
