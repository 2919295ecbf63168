/*
 * When the player touches this trigger, two demo texts appear. After yielding 3f, the coroutine
 * clears saved checkpoints, stores checkpointTo's position through Checkpoint and fades into build
 * scene 4.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DemoTransporterToEnd : MonoBehaviour {

    public Text demo1;
    public Text demo2;
    public GameObject checkpointTo;

	void Start()
    {
        // Hidden at start so the texts only show once the player makes contact.
        demo1.enabled = false;
        demo2.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            demo1.enabled = true;
            demo2.enabled = true;
            CoroutineManager.Core.startCoroutine(FadeToEnd());
        }
    }

    IEnumerator FadeToEnd()
    {
        yield return 3f;
        // The position of checkpointTo is written after the clear, passed as separate x, y and z
        // values.
        CheckpointsGeneral.ClearCheckPoints();
        Checkpoint.SetPositionInPrefs(checkpointTo.transform.position.x, checkpointTo.transform.position.y, checkpointTo.transform.position.z);
        AutoFade.LoadLevel(4, 1, 1, Color.black);
    }
}
