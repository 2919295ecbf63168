/*
 * Mirrors a lever's activated flag onto optional targets each frame. The platform tween moves and
 * the single rotator runs only while the switch is on, and both stop again when it goes off.
 */
using UnityEngine;

public class ActivateOnSwitch : MonoBehaviour {

    [Header("Dodaj skripte koje se aktiviraju")]
    public PlatformTweener platformTween;
    public ConstantlyRotate rotate;
    public SwitchActivator swa;

    public ConstantlyRotate[] rotateArray;
    private bool arrayOnce;

    void Update() {
        if (platformTween != null) {
            if (swa.activated) {
                platformTween.shouldMove = true;
            } else {
                platformTween.shouldMove = false;
            }
        }

        if (rotate != null) {
            if (swa.activated) {
                rotate.enabled = true;
            } else {
                rotate.enabled = false;
            }
        }

        if (rotateArray != null) {
            // The rotator array is switched on only once, the first time the switch is seen
            // active. arrayOnce stops repeats, and turning the switch off later leaves these
            // rotators running.
            if (swa.activated && !arrayOnce) {
                foreach (ConstantlyRotate cr in rotateArray) {
                    cr.enabled = true;
                }

                arrayOnce = true;
            }
        }
    }
}
