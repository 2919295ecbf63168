/*
 * Animates a laser whose first child is the body, with the beam and ball as the body's first and
 * second children. While powered, each frame tweens the ball and beam to full scale and white and
 * the body to red; otherwise they shrink to zero, fade to transparent and the body turns green.
 * Fire raises powered for duration seconds, unless canFire is false.
 */
using UnityEngine;
using System.Collections;

public class LaserController : MonoBehaviour
{
    private GameObject laserBody;
    private GameObject laserBeam;
    private GameObject laserBall;
    private bool powered;
    private SpriteRenderer spr;

    private Vector3 laserBallFullScale;
    private Vector3 laserBeamFullScale;

    public float rotation;
    public float duration;
    public float delay;

    private float originalAngle;

    public bool canFire = true;
    public bool loop;

    //COLORS
    Color32 red = new Color32(184, 77, 77, 255);
    Color32 green = new Color32(120, 184, 77, 255);

    Color32 white = new Color32(255, 255, 255, 255);
    Color32 transparent = new Color32(255, 255, 255, 0);

	// Use this for initialization
    void Start()
    {
        // GetChild throws if this child layout is missing.
        laserBody = transform.GetChild(0).gameObject;
        laserBeam = laserBody.transform.GetChild(0).gameObject;
        laserBall = laserBody.transform.GetChild(1).gameObject;

        // Full scales are saved before zeroing because they are the targets of the grow tweens.
        laserBallFullScale = laserBall.transform.localScale;
        laserBeamFullScale = laserBeam.transform.localScale;

        laserBall.transform.localScale = new Vector3(0, 0, 0);
        laserBeam.transform.localScale = new Vector3(0, 0, 0);

        // Reads the z component of the rotation quaternion, not an Euler angle; RotationControl
        // uses it as a z angle in degrees.
        originalAngle = transform.rotation.z;
    }
	
	// Update is called once per frame
	void Update () 
    {
        ColorControl();
        FireAnimations();
	}

    private void FireAnimations() 
    {
        // A new iTween call is started every frame, each aiming at the same end state.
        if (powered)
        {
            iTween.ScaleTo(laserBall, laserBallFullScale, 0.1f);
            iTween.ScaleTo(laserBeam, laserBeamFullScale, 0.1f);
            iTween.ColorTo(laserBall, white, 0.05f);
            iTween.ColorTo(laserBeam, white, 0.05f);
        }
        else
        {
            iTween.ScaleTo(laserBall, new Vector3(0,0,0), 0.1f);
            iTween.ScaleTo(laserBeam, new Vector3(0,0,0), 0.1f);

            iTween.ColorTo(laserBall, transparent, 0.05f);
            iTween.ColorTo(laserBeam, transparent, 0.05f);
        }
    }

    private void ColorControl() 
    {
        if (powered)
            iTween.ColorTo(laserBody, red, 0.3f);
        else
            iTween.ColorTo(laserBody, green, 0.3f);
    }

    /// <summary>
    /// Rotates to rotation while powered, or back to originalAngle otherwise, over duration
    /// seconds.
    /// </summary>
    private void RotationControl() 
    {
        if (powered)
            iTween.RotateTo(gameObject, new Vector3(0, 0, rotation), duration);
        else
            iTween.RotateTo(gameObject, new Vector3(0, 0, originalAngle), duration);
    }

    public void Fire() 
    {
        if (!canFire)
            return;
        
        powered = true;
        // Each call starts its own StopFiring, so with overlapping calls the earliest one to
        // finish turns powered off.
        CoroutineManager.Core.startCoroutine(StopFiring());
    }

    IEnumerator StopFiring() 
    {
        // Under CoroutineManager a float yield waits that many seconds.
        yield return duration;
        powered = false;
    }
}
