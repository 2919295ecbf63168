using UnityEngine;

public class MouseSettings : MonoBehaviour {

    public bool mouseEnabled;

	// Use this for initialization
	void Start ()
    {
        // Applied once, so changing mouseEnabled after Start has no effect.
        Cursor.visible = mouseEnabled;
	}
}
