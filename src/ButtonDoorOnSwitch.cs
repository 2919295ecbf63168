using UnityEngine;

public class ButtonDoorOnSwitch : MonoBehaviour {

    public SwitchActivator swa;
    private ButtonDoor bd;

    // Use this for initialization
    void Start () {
        bd = GetComponent<ButtonDoor>();
    }
	
	// Update is called once per frame
	void Update () {
        // Written every frame. ButtonDoor reads toEnd only when noNeedForButton is set and it has
        // no lever.
        if (swa.activated) {
            bd.toEnd = true;
        } else {
            bd.toEnd = false;
        }
	}
}
