/*
 * Static helpers that read and delete a checkpoint position and read a gravity value, all stored
 * in PlayerPrefs. Unset or deleted keys read back as 0, so a cleared checkpoint gives
 * Vector3.zero.
 */
using UnityEngine;

public class CheckpointsGeneral : MonoBehaviour {
	public static Vector3 GetPositionFromPrefs() {
		float X = PlayerPrefs.GetFloat ("checkpointX");
		float Y = PlayerPrefs.GetFloat ("checkpointY");
		float Z = PlayerPrefs.GetFloat ("checkpointZ");

		return new Vector3 (X, Y, Z);
	}

	public static void ClearCheckPoints() {
		PlayerPrefs.DeleteKey ("checkpointX");
		PlayerPrefs.DeleteKey ("checkpointY");
		PlayerPrefs.DeleteKey ("checkpointZ");
	}

	public static float GetGravityFromPrefs() {
		return PlayerPrefs.GetFloat ("checkpointGravity");
	}

} 
