/*
 * Keeps the static GamepadConnected flag current. It checks once in Start, then again in a
 * coroutine that starts itself anew after each check. Only the first joystick name is tested, and
 * an empty name counts as no gamepad.
 */
using UnityEngine;
using System.Collections;

public class GamepadChecker : MonoBehaviour {

	public static bool GamepadConnected;

	// Use this for initialization
	void Start () {
		CoroutineManager.Core.startCoroutine(CheckGamepads());
		string[] gamepads = Input.GetJoystickNames();
		if (gamepads != null && gamepads.Length > 0 && gamepads[0] != string.Empty) {
			GamepadConnected = true;
		} else {
			GamepadConnected = false;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	private IEnumerator CheckGamepads() 
	{
		yield return 2f;

		string[] gamepads = Input.GetJoystickNames();
		if (gamepads != null && gamepads.Length > 0 && gamepads[0] != string.Empty) {
			GamepadConnected = true;
		} else {
			GamepadConnected = false;
		}
		CoroutineManager.Core.startCoroutine(CheckGamepads());
	
	}
}
