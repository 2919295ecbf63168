/*
 * Toggles the WindTurbine on this object in an endless cycle: it waits turnOffDelay and disables
 * it, then waits turnOnDelay and enables it again.
 */
using UnityEngine;
using System.Collections;

public class TurbinesOnOff : MonoBehaviour {

	public float turnOnDelay;
	public float turnOffDelay;

	private WindTurbine turbine;

	// Use this for initialization
	void Start () {
		turbine = GetComponent<WindTurbine>();
		CoroutineManager.Core.startCoroutine(TurnItOffOn ());
	}

	IEnumerator TurnItOffOn()
	{
		yield return turnOffDelay;
		turbine.enabled = false;
		yield return turnOnDelay;
		turbine.enabled = true;

		CoroutineManager.Core.startCoroutine(TurnItOffOn ());
	}
}
