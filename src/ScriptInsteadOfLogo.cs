/*
 * Waits four seconds, or until any key goes down, then fades into the next scene in build order.
 */
using UnityEngine;

public class ScriptInsteadOfLogo : MonoBehaviour {

    float timer;
    int currentLevel;

	void Start ()
    {
        // The build index of this scene, so the target is always this index plus 1.
        currentLevel = Application.loadedLevel;
	}
	
	void Update ()
    {
        timer += Time.deltaTime;
        if(timer >= 4f || Input.anyKeyDown)
        {
            AutoFade.LoadLevel(currentLevel + 1, 1, 1, Color.black);
        }
	}
}
