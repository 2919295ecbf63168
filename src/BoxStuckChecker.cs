/*
 * While a non-trigger collider tagged Box stays in this trigger and its PickableObject is not
 * picked up, Die is called on it; with showMessage set, a hope light and a subtitle line also
 * play.
 */
using UnityEngine;

public class BoxStuckChecker : MonoBehaviour {
	PickableObject po;
	public bool showMessage;
	bool showOnce;

	void OnTriggerStay2D(Collider2D col) {
		if (col.gameObject.tag == "Box" && !col.isTrigger) {
			po = col.gameObject.GetComponent<PickableObject> ();
			if (!po.pickedUp) {
				po.Die ();
				// showOnce limits the dialog to one showing per component.
				if (!showOnce) {
					if (showMessage) {
						HopeLightAppear.hopeLightShowUp = true;
						DialogChangeLanguage.General_BoxStuckTalk ();
						CutsceneDialog.SetSubtitles ("Are you trying to break the world?");
						CutsceneDialog.StartTalking (true);
						showOnce = true;
					}
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
