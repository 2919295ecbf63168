/*
 * Spawns one box at the spawner's position when the linked switch's SwitchToggler is activated,
 * and lets no other box spawn until that box is destroyed and the ResetPipe coroutine has cleared
 * resetPipe.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/BoxSpawner")]
public class BoxSpawner : MonoBehaviour
{
    public GameObject switch1;
    public GameObject box;
    SwitchToggler swc;
    bool once;
    GameObject currentBox;
    bool resetPipe;

	// Use this for initialization
	void Start ()
    {
        swc = switch1.GetComponent<SwitchToggler>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (swc.activated && !once && !resetPipe)
        {
            currentBox = Instantiate(box, transform.position, Quaternion.identity) as GameObject;
            once = true;
			currentBox.GetComponent<PickableObject>().dontRespawn = true;

            if (!resetPipe)
            {
                CoroutineManager.Core.startCoroutine(ResetPipe());
                resetPipe = true;
            }
        }

        // Unity's destroyed-object check makes this true once the spawned box is destroyed, which
        // reopens the spawn gate if the switch is still active.
        if (currentBox == null)
        {
            once = false;
        }
	}

    IEnumerator ResetPipe()
    {
        yield return 1.5f;
        resetPipe = false;
    }
}
