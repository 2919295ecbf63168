/*
 * Flashes this sprite white and plays its thunder audio, then fades the flash out. Strikes come
 * either at random, re-armed by ResetStrike after a random cooldown, or on demand through the
 * static strike flag. Each strike flashes twice, the second time from Thunderstrike2. When
 * changeBoyAndPly is set, the first flash hides ply, shows boy and disables ply's FadeWall, and
 * Thunderstrike2 clears the flag and schedules the fade back.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/ThunderBehaviour")]
public class ThunderBehaviour : MonoBehaviour
{
    public bool randomlyStrike;
    public static bool strike;
    public static bool changeBoyAndPly;
    public float cooldownTimeMin, cooldownTimeMax;
    SpriteRenderer sr;
    bool cooldown, canStrike;

    public GameObject ply, boy;
    bool resetPlyBoy;
    AudioSource thunder;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.color = new Color32(255, 255, 255, 0);
        canStrike = true;
        resetPlyBoy = false;
        thunder = GetComponent<AudioSource>();
    }

    void Update()
    {
        if(randomlyStrike)
        {
            if(canStrike)
            {
                thunder.Play();
                Thunderstrike();
            }
        }
        else
        {
            if(strike)
            {
                thunder.Play();
                Thunderstrike();
                // Clearing the static flag makes one request produce one strike, and an instance
                // updated later in the same frame no longer sees it.
                strike = false;
            }
        }     

        if (cooldown)
        {
            sr.color = Color.Lerp(sr.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3);
        }

        if(resetPlyBoy)
        {
            boy.GetComponent<SpriteRenderer>().color = Color.Lerp(boy.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 5);
            ply.GetComponent<SpriteRenderer>().color = Color.Lerp(ply.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 255), Time.deltaTime * 5);
        }
        // cooldown ends only once the fading colour compares equal to transparent white.
        if(sr.color == new Color32(255, 255, 255, 0))
        {
            cooldown = false;
        }

    }

    void Thunderstrike()
    {
        sr.color = new Color32(255, 255, 255, 255);
        cooldown = true;
        canStrike = false;
        if(changeBoyAndPly)
        {
            ply.GetComponent<FadeWall>().enabled = false;
            ply.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);   //Make the Non Hope Player invisible
            boy.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255); //Make the Non INterphase Player visible
        }
        CoroutineManager.Core.startCoroutine(Thunderstrike2());

        if(randomlyStrike)
        {
            CoroutineManager.Core.startCoroutine(ResetStrike());
        }
    }

    IEnumerator Thunderstrike2()
    {
        yield return .4f;
        sr.color = new Color32(255, 255, 255, 255);
        cooldown = true;
        if(changeBoyAndPly)
        {
            CoroutineManager.Core.startCoroutine(ResetPlyAndBoy());
            changeBoyAndPly = false;
        }
    }

    IEnumerator ResetPlyAndBoy()
    {
        yield return .5f;
        resetPlyBoy = true;
    }

    IEnumerator ResetStrike()
    {
        yield return Random.Range(cooldownTimeMin, cooldownTimeMax);
        canStrike = true;
        // In random mode the swap fade is switched off again here; without random strikes
        // resetPlyBoy stays on.
        resetPlyBoy = false;
    }
}
