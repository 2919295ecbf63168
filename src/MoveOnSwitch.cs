/*
 * Moves this object with iTween toward startPos plus trueOffset while the true switch is
 * activated, or toward startPos plus fakeOffset while the optional fake switch is. A saved
 * PomeriMovingWall value of 1 puts it at the true target at Start.
 */
using UnityEngine;

public class MoveOnSwitch : MonoBehaviour {
	public GameObject trueSwitch, fakeSwitch;
	SwitchActivator trueSwitchScript, fakeSwitchScript;
	Vector3 startPos;
	public Vector3 trueOffset, fakeOffset;
	Vector3 trueTargetPos, fakeTargetPos;
	public float moveTime;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
		trueTargetPos = startPos + trueOffset;
		fakeTargetPos = startPos + fakeOffset;
		trueSwitchScript = trueSwitch.GetComponent<SwitchActivator> ();
		if (fakeSwitch != null) fakeSwitchScript = fakeSwitch.GetComponent<SwitchActivator> ();

		if (PlayerPrefs.GetFloat ("PomeriMovingWall") == 1f) {
			transform.position = trueTargetPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The true switch wins when both are active, and MoveTo is issued again every frame while
		// it holds.
		if (trueSwitchScript.activated) {
			iTween.MoveTo (this.gameObject, trueTargetPos, moveTime);
		} else if (fakeSwitch != null && fakeSwitchScript.activated) {
			iTween.MoveTo (this.gameObject, fakeTargetPos, moveTime);
		}
	}
}
