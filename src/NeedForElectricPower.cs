/*
 * Makes an elevator, a wind turbine or an electricity object depend on a generator's
 * enableElectricity. Start and Update enable or disable each linked part to match the power. If
 * the elevator's switch is activated without power, the generator is asked for a short trial
 * flash. The switch is then turned back off 0.7 seconds later, so the attempt visibly fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NeedForElectricPower : MonoBehaviour {

    public ElectricGeneratorController egc;

    public bool elevator;
    WoodenElevatorUpdated elevatorScript;

    public GameObject windTurbine;

    public GameObject electricity;

    bool deactivateOnce;

    void Start() {

        if (elevator) {
            elevatorScript = GetComponent<WoodenElevatorUpdated>();
        }

        if (elevatorScript != null) {
            if (egc.enableElectricity) {
                elevatorScript.enabled = true;
            } else {
                elevatorScript.enabled = false;
            }
        }

    }

    void Update() {

        if (elevator) {

            if (elevatorScript != null) {

                // Skipped during a trial flash, so the elevator's state is left alone while the
                // flash plays.
                if (!egc.tryPower) {
                    if (egc.enableElectricity) {
                        GetComponent<AudioSource>().enabled = true;
                        elevatorScript.enabled = true;
                    } else {
                        elevatorScript.enabled = false;
                    } 
                }

                if (elevatorScript.swa.activated) {
                    if (!egc.enableElectricity) {
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().enabled = false;
                        // deactivateOnce allows one trial and one coroutine per failed attempt;
                        // DisableSwitch clears it.
                        if (!deactivateOnce) {
                            GetComponent<AudioSource>().enabled = false;

                            egc.tryPower = true;
                            CoroutineManager.Core.startCoroutine(DisableSwitch());

                            deactivateOnce = true;
                        }
                    }
                }

            }

        }

        if (windTurbine != null) {

            if (egc.enableElectricity) {

                windTurbine.GetComponent<WindTurbine>().enabled = true;

            } else {

                windTurbine.GetComponent<WindTurbine>().enabled = false;

            }

        }

        if (electricity != null) {

            if (egc.enableElectricity) {

                electricity.SetActive(true);

            } else {

                electricity.SetActive(false);

            }

        }

    }

    IEnumerator DisableSwitch() {

        yield return new WaitForSeconds(.7f);

        deactivateOnce = false;
        // Turning the lever off ends the failed attempt, so the check above stops firing.
        elevatorScript.swa.activated = false;
    }
}
