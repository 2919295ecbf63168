/*
 * Runs a one-time cutscene when the player first touches this trigger while hopeProceed is false.
 * It widens the box collider, spawns the trap door once, halts and silences the player, and starts
 * coroutines for a look-down pose, the door opening and Hope's subtitle line. ShowSubtitles sets
 * startedTalking, after which Update holds the player still until CutsceneDialog reports the talk
 * is over. Then it frees movement, clears lookDown, sets hopeProceed, runs the spawned door's
 * animator at double speed and destroys this object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FinalCollider")]
public class FinalCollider : MonoBehaviour
{
    /// <summary>
    /// Static, so every FinalCollider shares it; DoorOpens or the end of the dialog sets it, and
    /// once it is true the trigger no longer starts the sequence.
    /// </summary>
    public static bool hopeProceed;
    public GameObject trapDoor;
    GameObject ply;
    Animator pAnim;
    bool openOnce, startedTalking;
    public AudioSource hopeVoice;
    bool instantiateDoorOnce;

    void Start ()
    {
        ply = GameObject.Find("Player");       
        openOnce = false;
        pAnim = ply.GetComponent<Animator>();
        hopeVoice = GameObject.Find("HopeLight").GetComponent<AudioSource>();
    }

    void Update()
    {
        if(startedTalking)
        {
            if(CutsceneDialog.doneTalking)
            {
                PlayerBehaviourInterphaseI.canPlyMove = true;
                if (pAnim.GetBool("lookDown"))
                {
                    pAnim.SetBool("lookDown", false);
                }
                if(!hopeProceed)
                {
                    hopeProceed = true;
                }
                trapDoor.GetComponent<Animator>().speed = 2;
                Destroy(gameObject);
            }
            else
            {
                PlayerBehaviourInterphaseI.canPlyMove = false;
            }
        }        
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (!hopeProceed && !openOnce)
            {
                GetComponent<BoxCollider2D>().size = new Vector2(1.8f, GetComponent<BoxCollider2D>().size.y);
                if(!instantiateDoorOnce)
                {
                    // The field is overwritten with the spawned copy, so the later speed change
                    // acts on the door in the scene rather than on the prefab.
                    trapDoor = Instantiate(trapDoor, new Vector3(2.3f, -0.26f, 0f), Quaternion.identity) as GameObject;
                    CoroutineManager.Core.startCoroutine(ShowSubtitles());
                    instantiateDoorOnce = true;
                }
                pAnim.SetBool("moving", false);
                pAnim.SetBool("jumping", false);
                pAnim.SetBool("jumpingDown", false);
                // A hit from a child collider takes the AudioSource from the parent object
                // instead.
                if(col.name == "Player")
                {
                    col.gameObject.GetComponent<AudioSource>().Stop();
                }
                else
                {
                    col.transform.parent.GetComponent<AudioSource>().Stop();
                }
                PlayerBehaviourInterphaseI.canPlyMove = false;
                openOnce = true;
                CoroutineManager.Core.startCoroutine(DoorOpens());
                pAnim.SetBool("lookDown", true);
                CoroutineManager.Core.startCoroutine(LookUp());
            }
        }      
    }

    IEnumerator LookUp()
    {
        yield return 2.8f;
        pAnim.SetBool("lookDown", false);
    }
    IEnumerator DoorOpens()
    {
            yield return 3f;
            hopeProceed = true;
    }
    IEnumerator ShowSubtitles()
    {
        yield return .1f;
        CutsceneDialog.SetSubtitles("Here we go, follow me now!");
        DialogChangeLanguage.Interphase_HopeLightTalk2();
        CutsceneDialog.StartTalking();
        startedTalking = true;
    }
}
