using UnityEngine;

public class DropOnSwitch : MonoBehaviour {

    public SwitchActivator lever;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Disables this object on the first frame the lever is activated. After that, Update no
        // longer runs.
        if (lever.activated) {
            gameObject.SetActive(false);
        }
	}
}
