/*
 * Runs once, on the player's first entry into the trigger, which the used flag enforces. It
 * freezes player movement and runs a timed chain on CoroutineManager.Core: 0.5 s later the
 * butterfly animator's speed goes to 1, and 1 s after that this object's animator speed does too.
 * Then two branches start. One restores movement and clears createButterflies after 6 s; the
 * other, after 1.5 s, starts spawning butterflies and fades in Naslov through NaslovBehavior.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/BigAssFlowerBehavior")]
public class BigAssFlowerBehavior : MonoBehaviour 
{
    private Animator selfAnim;
    private Animator butterflyAnim;

    public GameObject butterfly;
    public GameObject FlyingButterfliesPrefab;
    public GameObject Naslov;

    private bool createButterflies;
    private bool used;

	// Use this for initialization
	void Start () 
    {
        selfAnim = GetComponent<Animator>();
        butterflyAnim = butterfly.GetComponent<Animator>();

        createButterflies = true;
	}
	



    void Update()
    {
    }
	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player" && !used)
        {
            PlayerBehaviour.canPlyMove = false;
            used = true;
            

            CoroutineManager.Core.startCoroutine(BeginButterflyAnimation());
        }
    }

    IEnumerator InstantiateButterflies()
    {
        yield return new WaitForSeconds(0.15f);

        if(createButterflies)
        {
            Instantiate(FlyingButterfliesPrefab, gameObject.transform.position - new Vector3(0.3f, 0, 0), gameObject.transform.rotation);
            // Restarts itself every 0.15 s while createButterflies holds, so spawning runs from
            // about 3.15 s to 7.5 s after the trigger: roughly 29 prefabs, each 0.3 units left of
            // the flower.
            CoroutineManager.Core.startCoroutine(InstantiateButterflies());
        }
    }

    IEnumerator BeginButterflyAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        butterflyAnim.SetFloat("speed", 1);
        CoroutineManager.Core.startCoroutine(BeginAnimation());
    }

    IEnumerator StartInstantiating()
    {
        yield return new WaitForSeconds(1.5f);
        CoroutineManager.Core.startCoroutine(InstantiateButterflies());
        Naslov.GetComponent<NaslovBehavior>().fadeIn = true;
    }

    IEnumerator BeginAnimation()
    {
        yield return new WaitForSeconds(1);
        selfAnim.SetFloat("speed", 1);
        CoroutineManager.Core.startCoroutine(LetPlayerMove());
        CoroutineManager.Core.startCoroutine(StartInstantiating());
    }

    IEnumerator LetPlayerMove()
    {
        yield return new WaitForSeconds(6);
        createButterflies = false;
        PlayerBehaviour.canPlyMove = true;
    }
}
