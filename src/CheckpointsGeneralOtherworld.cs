/*
 * Static readers for the checkpoint keys that CheckpointOtherworld writes, plus a clear that
 * deletes only the three position keys. Every getter uses PlayerPrefs.GetFloat, so a missing key
 * reads as 0.
 */
using UnityEngine;

public class CheckpointsGeneralOtherworld : MonoBehaviour {

    // Pull the values from Prefs and return
    public static Vector3 GetPositionFromPrefsOtherworld()
    {
        float x = PlayerPrefs.GetFloat("checkpointXOtherworld");
        float y = PlayerPrefs.GetFloat("checkpointYOtherworld");
        float z = PlayerPrefs.GetFloat("checkpointZOtherworld");

        // After ClearCheckPointsOtherworld, with no new checkpoint reached, this returns (0, 0,
        // 0).
        return new Vector3(x,y,z);
    }

    public static void ClearCheckPointsOtherworld()
    {
        // Clear checkpoints
        PlayerPrefs.DeleteKey("checkpointXOtherworld");
        PlayerPrefs.DeleteKey("checkpointYOtherworld");
        PlayerPrefs.DeleteKey("checkpointZOtherworld");
    }

    public static float GetGravityFromPrefsOtherworld()
    {
        return PlayerPrefs.GetFloat("checkpointGravityOtherworld");
    }

    public static float GetFacingSideFromPrefsOtherworld()
    {
        return PlayerPrefs.GetFloat("checkpointSideFacingOtherworld");
    }
}
