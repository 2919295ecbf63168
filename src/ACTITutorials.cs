using UnityEngine;

/// <summary>
/// Trigger that switches on the chosen tutorials when the player enters.
/// </summary>
public class ACTITutorials : MonoBehaviour 
{
    public bool showShift;
    public bool showPortals;

    public TutorialEventManager shift;
    public TutorialEventManager portals;

	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            // Flags only ever go to true here; hiding them is left to TutorialEventManager.
            if(showShift)
                shift.showTutorial = true;

            if(showPortals)
                portals.showTutorial = true;
        }
    }
}
