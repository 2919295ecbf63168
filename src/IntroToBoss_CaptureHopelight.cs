/*
 * Runs the capture scene before the boss. On the first player entry, horizontal movement is frozen
 * and a Hope Light line plays. After the dialog ends, the switch unlocks following a yield.
 * Activating the switch slides the friend cage, fades in the pre-boss music and disables
 * HopeLightAppear. It also drops the hope cage in two steps, with the light joining the second.
 * iTween oncomplete callbacks chain ContinueMoving and then ContinueChase on this object, and
 * ContinueChase hands control back.
 */
using System.Collections;
using UnityEngine;

public class IntroToBoss_CaptureHopelight : MonoBehaviour {

    public GameObject friendCage;
    public GameObject hopeCage;
    public GameObject hopeLight;

    private bool startedTalking;
    private bool setUpOnce;

    private bool tweenOnce;
    public SwitchActivator swa;

    private bool triggeredAlready;

    public AudioSource preBossAudio;

    void Start () {
        swa.canUseSwitch = false;
    }
	
	void OnTriggerEnter2D (Collider2D col)
    {
        if(col.gameObject.tag == "Player" && !triggeredAlready)
        {
            PlayerBehaviour.notMovingButAnimating = true;
            PlayerBehaviour.canPlyMove = false;
            // Only the x velocity is zeroed, so a player who is mid-air keeps falling.
            col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,
                col.gameObject.GetComponent<Rigidbody2D>().velocity.y);

            DialogChangeLanguage.Level2_HopeLightTalk2BeforeBoss();
            CutsceneDialog.SetSubtitles("There he is! But how can we put him down?");
            HopeLightAppear.hopeLightShowUp = true;
            CutsceneDialog.StartTalking();
            startedTalking = true;

            triggeredAlready = true;
        }
    }
	
	void Update () {
	    // setUpOnce ensures the unlock coroutine and the list clearing run once after the dialog.
	    if(startedTalking && CutsceneDialog.doneTalking && !setUpOnce)
        {
            CoroutineManager.Core.startCoroutine(CanUseSwitch());

            setUpOnce = true;
            DialogChangeLanguage.ClearAllLists();
        }

        if(swa.activated && !tweenOnce)
        {
            // Slides the friend cage 35 units along x over a time of 25, independent of the
            // hope-cage chain.
            iTween.MoveBy(friendCage, iTween.Hash("x", 35, "time", 25, "easetype", iTween.EaseType.easeInOutQuad));
            // Drops the hope cage 4 units; its completion calls ContinueMoving here, so that
            // method name must keep matching the string.
            iTween.MoveBy(hopeCage, iTween.Hash("y", -4, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "oncomplete", "ContinueMoving", "oncompletetarget", gameObject));
            tweenOnce = true;
            hopeLight.GetComponent<HopeLightAppear>().enabled = false;


            CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1, "in", preBossAudio));
        }
	}

    void ContinueMoving()
    {
        iTween.MoveBy(hopeCage, iTween.Hash("y", -1.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // The light moves with the cage for the last 1.7 units; its completion calls
        // ContinueChase.
        iTween.MoveBy(hopeLight, iTween.Hash("y", -1.7f, "time", 0.5f, "easetype", 
                iTween.EaseType.linear, "oncomplete", "ContinueChase", "oncompletetarget", gameObject));
    }

    void ContinueChase()
    {
        PlayerBehaviour.canPlyMove = true;
        PlayerBehaviour.notMovingButAnimating = false;
    }

    IEnumerator CanUseSwitch()
    {
        yield return 0.9f;
        swa.canUseSwitch = true;
    }
}
