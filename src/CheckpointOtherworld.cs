/*
 * Saves a respawn point to PlayerPrefs when the player enters this trigger. The point is made of
 * the object's start position, a facing side and, for a player who can invert gravity, a starting
 * gravity. It also fades in an optional song and effect if they are not already playing.
 * CheckpointsGeneralOtherworld reads the same keys back. After the player touches it, a checkpoint
 * that has a nextCheckpoint assigned lets F1 overwrite the saved position with the next
 * checkpoint's position and reload the current level.
 */
using UnityEngine;

public class CheckpointOtherworld : MonoBehaviour {

    /// <summary>
    /// Captured once in Start, so moving the object afterwards does not change the saved point.
    /// </summary>
    Vector3 pos;
    public AudioSource songToPlay;
    public float songVolume;
    public AudioSource effectToPlay;
    public float effectVolume;
    public float startGravity;
    public int sideFacing;

    [Header("Ovde ubacujes sledeci Checkpoint - Za svrhe preskakanja puzzla do sledeceg checkpointa")]
    bool nextCheckpointEnabled;
    public GameObject nextCheckpoint;

    void Start()
    {
        pos = transform.position;
        // An unset facing of 0 becomes 1, so this component never writes 0 as the side.
        if (sideFacing == 0)
        {
            sideFacing = 1;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Only the three position keys are deleted here; the gravity and facing keys keep
            // their old values until the next lines overwrite them.
            CheckpointsGeneralOtherworld.ClearCheckPointsOtherworld();
            SetPositionInPrefsOtherworld(pos.x, pos.y, pos.z);
            SetSideFacingInPrefsOtherworld(sideFacing);
            // Gravity is written only when PlayerBehaviour.canInvertGravity is true; otherwise the
            // gravity stored by an earlier checkpoint stays in place.
            if(col.gameObject.GetComponent<PlayerBehaviour>().canInvertGravity)
            {
                SetGravityInPrefsOtherworld(startGravity);
            }
            // The F1 skip in Update stays off until the player has reached this checkpoint at
            // least once.
            nextCheckpointEnabled = true;

            if (songToPlay != null)
            {
                if(!songToPlay.isPlaying)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "in", songToPlay));
                }
            }

            if (effectToPlay != null)
            {
                if(!effectToPlay.isPlaying)
                {
                    CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "in", effectToPlay));
                }
            }
        }
    }

    public static void SetPositionInPrefsOtherworld(float x, float y, float z)
    {
        PlayerPrefs.SetFloat("checkpointXOtherworld", x);
        PlayerPrefs.SetFloat("checkpointYOtherworld", y);
        PlayerPrefs.SetFloat("checkpointZOtherworld", z);
    }

    public static void SetGravityInPrefsOtherworld(float gravity)
    {
        PlayerPrefs.SetFloat("checkpointGravityOtherworld", gravity);
    }

    public static void SetSideFacingInPrefsOtherworld(int sideFacing)
    {
        // Stored as a float, which is why GetFacingSideFromPrefsOtherworld reads it back with
        // GetFloat.
        PlayerPrefs.SetFloat("checkpointSideFacingOtherworld", sideFacing);
    }

    void Update()
    {
        if(nextCheckpoint != null && nextCheckpointEnabled)
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                // Only the position keys are overwritten, so facing and gravity keep this
                // checkpoint's values. Anything that reads the position keys after the reload gets
                // the next checkpoint's coordinates.
                SetPositionInPrefsOtherworld(nextCheckpoint.transform.position.x, nextCheckpoint.transform.position.y, nextCheckpoint.transform.position.z);
                AutoFade.LoadLevel(Application.loadedLevel, 1.0f, 1.0f, Color.black);
            }
        }
    }
}
