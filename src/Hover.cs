/*
 * Bobs the object up and down around its start position, following a sine of the time since the
 * level loaded.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Global/Environment/Hover")]
public class Hover : MonoBehaviour {
    Vector3 startPos;

    public float amplitude = 10f;
    public float period = 5f;
    void Start() {
        startPos = transform.position;
    }

    void Update() {
        // theta grows by 1/period per second, so one full cycle takes 2π × period seconds: about
        // 31 s for the default 5, moving up to 10 units each way.
        float theta = Time.timeSinceLevelLoad / period;
        float distance = amplitude * Mathf.Sin(theta);
        transform.position = startPos + Vector3.up * distance;
    }
}
