/*
 * Plays the breaking of a cage once the parent FreeHopePiece reports freeLight. Update captures
 * the target positions and rotations a single time, and FixedUpdate eases the cage parts apart,
 * lifts the hope piece and fades its heart and lens flare. The first break step schedules
 * CallForHope, which after 0.9 s picks one thank-you line, passes its index to
 * DialogChangeLanguage and starts CutsceneDialog. When the dialog reports it is done, or when
 * AutoDestroy's 4 s timer runs out, the dialog state is cleared and Stop is started, destroying
 * the parent object 10 s later.
 */
using UnityEngine;
using System.Collections;

public class FreeHopeBreakCage : MonoBehaviour 
{
    public GameObject frontCage, baseCage, backCage, hopePiece;
    public SpriteRenderer hopeHeart;
    private LensFlare lens;

    private Vector3 hopePieceMoveTo;
    private FreeHopePiece fhp;

    public bool breakCage;
    /// <summary>
    /// Makes the break targets come from the positions at the first freeLight frame, so the eases
    /// aim at fixed points instead of chasing moving ones.
    /// </summary>
    private bool breakValues;
    private Vector3 breakToLeft;
    private Vector3 breakToRight;
    private Vector3 rotationLeft;
    private Vector3 rotationRight;

    private bool callHope;
    private bool destroyOnce;

    private string[] thankWords = { "That was one of my kind, thank you!", "Thank you for helping, Elin!", "You truly are wonderful, thanks!", "Thanks for saving her!"};
    private string whatToSay;

	// Use this for initialization
	void Start ()
    {
        fhp = GetComponentInParent<FreeHopePiece>();
        lens = hopePiece.GetComponent<LensFlare>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (fhp.freeLight)
        {
            breakCage = true;

            if (!breakValues)
            {
                // Example: with the cage at (5, 2, 0), the front part heads to (4.7, 1, 0) tilting
                // +60 degrees, and the back and base parts head to (5.3, 1, 0) tilting -60
                // degrees.
                breakToLeft = this.transform.position - new Vector3(0.3f, 1, 0);
                breakToRight = this.transform.position + new Vector3(0.3f, -1, 0);
                rotationLeft = new Vector3(0, 0, 60);
                rotationRight = new Vector3(0, 0, -60);

                hopePieceMoveTo = hopePiece.transform.position + new Vector3(0, 1, 0);
                breakValues = true;
            }
        }
    }

    private void FixedUpdate()
    {
        if (breakCage)
        {
            // Lerping from the current position with factor deltaTime closes a fixed fraction of
            // the remaining gap each step, so the parts slow down as they near the targets.
            frontCage.transform.position = Vector3.Lerp(frontCage.transform.position, breakToLeft, Time.deltaTime * 1);
            frontCage.transform.localRotation = Quaternion.Slerp(frontCage.transform.localRotation, Quaternion.Euler(rotationLeft), Time.deltaTime * 1);
            backCage.transform.position = Vector3.Lerp(backCage.transform.position, breakToRight, Time.deltaTime * 1);
            backCage.transform.localRotation = Quaternion.Slerp(backCage.transform.localRotation, Quaternion.Euler(rotationRight), Time.deltaTime * 1);
            baseCage.transform.position = Vector3.Lerp(baseCage.transform.position, breakToRight, Time.deltaTime * 1);
            baseCage.transform.localRotation = Quaternion.Slerp(baseCage.transform.localRotation, Quaternion.Euler(rotationRight), Time.deltaTime * 1);

            hopePiece.transform.position = Vector3.Lerp(hopePiece.transform.position, hopePieceMoveTo, Time.deltaTime * 1);
            // The heart fades to transparent white, and the lens brightness fades toward 0
            // slightly slower, at factor 0.8.
            hopeHeart.color = Color.Lerp(hopeHeart.color, new Color32(255, 255, 255, 0), Time.deltaTime * 1);
            lens.brightness = Mathf.Lerp(lens.brightness, 0, Time.deltaTime * 0.8f);

            if (!callHope)
            {
                CoroutineManager.Core.startCoroutine(CallForHope());
                callHope = true;
            }
        }

        // This check runs on every step once the break has begun; destroyOnce keeps this path from
        // starting Stop more than once.
        if (callHope)
        {
            if (CutsceneDialog.doneTalking)
            {
                HopeLightAppear.hopeLightShowUp = false;
                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
                if (destroyOnce == false)
                {
                    CoroutineManager.Core.startCoroutine(Stop());
                    destroyOnce = true;
                }
            }
        }
    }

    private IEnumerator CallForHope()
    {
        yield return new WaitForSecondsRealtime(0.9f);
        HopeLightAppear.hopeLightShowUp = true;
        // Float Range with the cast gives 0..Length-1 in practice; the cast only truncates, and the
        // rare upper value Length, which Range can return, would be out of range.
        int randomIndex = (int)Random.Range(0f, thankWords.Length);
        whatToSay = thankWords[randomIndex];
        DialogChangeLanguage.General_FreeHopePieceTalk();
        // The index chosen above goes to DialogChangeLanguage, so it matches the line in
        // whatToSay.
        DialogChangeLanguage.noOrdinaryTextIndex = randomIndex;
        DialogChangeLanguage.noOrdinaryText = true;
        CutsceneDialog.SetSubtitles(whatToSay);
        CutsceneDialog.StartTalking(true);
        CoroutineManager.Core.startCoroutine(AutoDestroy());
    }

    private IEnumerator Stop()
    {
        // The wait uses real time, so a changed timeScale does not delay destruction; the parent
        // object goes, along with everything under it.
        yield return new WaitForSecondsRealtime(10);

        Destroy(transform.parent.gameObject);
    }

    private IEnumerator AutoDestroy()
    {
        yield return new WaitForSecondsRealtime(4.0f);
        HopeLightAppear.hopeLightShowUp = false;
        CutsceneDialog.StopTalking();
        DialogChangeLanguage.noOrdinaryText = false;
        DialogChangeLanguage.ClearAllLists();
        CoroutineManager.Core.startCoroutine(Stop());
    }
}
