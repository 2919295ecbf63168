/*
 * Makes a sprite flicker between its starting alpha and alphaTo. After a random start delay,
 * FlickCoroutine turns on flickering and picks one of two self-restarting coroutines, which keep
 * swapping transToAlpha and transToOriginal at fixed or random intervals. Update reads those flags
 * and either eases the alpha toward the chosen target or sets it at once, depending on
 * smoothFlicker. Clearing shouldFlicker halts the visual change, but the toggling coroutines keep
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/LightFlicker")]
public class LightFlicker : MonoBehaviour
{
    public bool shouldFlicker = true;
    public bool smoothFlicker;

    public float smoothSpeed;
    public float smoothTime;

    public float normalFlickerSpeedMin, normalFlickerSpeedMax;

    public float timeDelayMin, timeDelayMax;
    bool flickering;

    public float alphaTo;

    bool transToOriginal, transToAlpha;
    float startAlpha;
    SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start ()
    {
        CoroutineManager.Core.startCoroutine(FlickCoroutine());
        startAlpha = GetComponent<SpriteRenderer>().color.a;
        // Smooth mode starts out heading to alphaTo, so its first toggle turns back to the
        // original alpha. Normal mode starts with both flags false, and its first toggle sets
        // transToAlpha.
        if (smoothFlicker)
        {
            transToAlpha = true;
        }
        spriteRenderer = GetComponent<SpriteRenderer>();
	}

    IEnumerator FlickCoroutine()
    {
        yield return Random.Range(timeDelayMin, timeDelayMax);
        flickering = true;
        CoroutineManager.Core.startCoroutine(smoothFlicker ? SmoothFlickCoroutine() : NormalFlickerCoroutine());
    }
    IEnumerator SmoothFlickCoroutine()
    {
        yield return smoothTime;
        if (transToAlpha)
        {
            transToOriginal = true;
            transToAlpha = false;
        }
        else
        {
            transToAlpha = true;
            transToOriginal = false;
        }
        // Restarts itself instead of looping, so the toggling never ends.
        CoroutineManager.Core.startCoroutine(SmoothFlickCoroutine());
    }
    IEnumerator NormalFlickerCoroutine()
    {
        yield return Random.Range(normalFlickerSpeedMin, normalFlickerSpeedMax);
        if (transToAlpha)
        {
            transToOriginal = true;
            transToAlpha = false;
        }
        else
        {
            transToAlpha = true;
            transToOriginal = false;
        }
        CoroutineManager.Core.startCoroutine(NormalFlickerCoroutine());
    }

    void FlickerSmooth()
    {
        if (transToAlpha)
        {
            // Only alpha moves, by a share of deltaTime times smoothSpeed of the gap: with 0.02
            // and 5, an alpha of 1 heading to 0.2 becomes 0.92.
            spriteRenderer.color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaTo), Time.deltaTime * smoothSpeed);
        }
        else if (transToOriginal)
        {
            spriteRenderer.color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, startAlpha), Time.deltaTime * smoothSpeed);
        }
    }
    void FlickerNormal()
    {
        if (transToAlpha)
        {
            // Jumps straight to the target alpha, giving a hard blink.
            spriteRenderer.color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaTo);
        }
        else if (transToOriginal)
        {
            spriteRenderer.color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, startAlpha);
        }
    }

    private void Update()
    {
        if(!shouldFlicker)  return;
        if (flickering)
        {
            // smoothFlicker is read every frame here, while the coroutine type was fixed when
            // flickering began.
            if (smoothFlicker)
            {
                FlickerSmooth();
            }
            else
            {
                FlickerNormal();
            }
        }
    }
}
