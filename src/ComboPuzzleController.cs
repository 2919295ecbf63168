/*
 * Checks a sequence of characters, fed in one at a time through UpdateCombo, against desiredCombo,
 * and opens a door once the whole sequence matches. comboString is static, so all instances share
 * one buffer, and Start clears it. UpdateCombo rechecks and possibly resets the buffer, Update
 * raises success when the buffer reaches full length with no mismatch, and FixedUpdate acts on
 * that flag every physics step.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Puzzle/ComboPuzzleController")]
public class ComboPuzzleController : MonoBehaviour
{ //scripta u editoru se rucno dodaje pusevima i lampi

    public static string comboString;
    [Header("Koji niz charova treba da bude da se aktivira")]
    public string desiredCombo;
    public GameObject lamp;
    public GameObject door;
    bool success;
    bool fkd;       //fakedisko!
    Vector3 doorStartPos;
    Component[] child;
    AudioSource audio;
    bool playAudioOnce;
    public GameObject boxDestroy;

    void Start()
    {
        comboString = string.Empty;
        doorStartPos = door.transform.position;
        audio = GetComponent<AudioSource>();
    }

    void Update()
    {
        // With desiredCombo "ABC", entering A, B, C leaves "ABC" with fkd false, so success is
        // set. Entering A then C clears the buffer at the mismatch, so the length test fails.
        if (comboString.Length == desiredCombo.Length && !fkd)
        {
            success = true;
        }
    }

    void FixedUpdate()
    {
        if(success)
        {
            // Runs every physics step while solved, easing the door toward one unit above its
            // start position and keeping the lamp green.
            door.transform.position = Vector3.Lerp(door.transform.position, doorStartPos + new Vector3(0, 1, 0), Time.deltaTime * 0.9f);
            lamp.GetComponent<SpriteRenderer>().color = new Color32(0, 255, 0, 255);
            // playAudioOnce makes the sound play only once. It also makes the box get marked
            // dontRespawn and have Die called only once.
            if(!playAudioOnce)
            {
                audio.Play();
                playAudioOnce = true;
                boxDestroy.GetComponent<PickableObject>().dontRespawn = true;
                boxDestroy.GetComponent<PickableObject>().Die();
            }
        }
    }

    public void UpdateCombo(char c)
    {
        // Once solved, further input is ignored so the buffer stays complete.
        if(success)
        {
            return;
        }
        comboString += c;
        // The whole buffer is rechecked from its first character on every call, so a white lamp
        // means every character entered so far is right.
        for (int i = 0; i < comboString.Length; i++)
        {
            if (comboString[i] == desiredCombo[i])
            {
                lamp.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                fkd = false;
            }
            else
            {
                // A wrong character turns the lamp red, empties the buffer and sets lerpColor
                // false on every ComboPuzzleSwitches under this object, so the player must start
                // over.
                fkd = true;
                lamp.GetComponent<SpriteRenderer>().color = new Color32(255, 0, 0, 255);
                comboString = string.Empty;
                child = GetComponentsInChildren<ComboPuzzleSwitches>();
                foreach(ComboPuzzleSwitches x in child)
                {
                    x.lerpColor = false;
                }
                break;
            }
        }
    }
}
