using UnityEngine;

/// <summary>
/// Stores the normal world's respawn position and gravity in PlayerPrefs, where
/// CheckpointsGeneral reads them back.
/// </summary>
public class Checkpoint : MonoBehaviour {

    public static void SetPositionInPrefs(float x, float y, float z)
    {
        PlayerPrefs.SetFloat("checkpointX", x);
        PlayerPrefs.SetFloat("checkpointY", y);
        PlayerPrefs.SetFloat("checkpointZ", z);
    }

    public static void SetGravityInPrefs(float gravity)
    {
        PlayerPrefs.SetFloat("checkpointGravity", gravity);
    }
}
