/*
 * When the player enters this trigger, waits time seconds and then sets shouldMove on this
 * object's PlatformTweener. Each entry starts another delayed coroutine through CoroutineManager.
 */
using UnityEngine;
using System.Collections;

public class Otherworld_fallCombination : MonoBehaviour {

    PlatformTweener pt;
    public float time;
    int previous;

    void Start()
    {
        pt = GetComponent<PlatformTweener>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            CoroutineManager.Core.startCoroutine(StartTurning());
        }
    }

    IEnumerator StartTurning()
    {
        yield return new WaitForSeconds(time);
        pt.shouldMove = true;
    }
}
