/*
 * Changes camera settings when a Player or Balloon enters the trigger. It tweens the shared
 * vertical offset and the orthographic size, and sets the static boundary limits that
 * CameraFollowPlayer reads. The tweens run on the main camera's object and call SetOffset and
 * SetOrtoCamSize on this object on each update.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Global/Camera/CameraChangeSettings")]

public class ChangeCameraSettings : MonoBehaviour {

    private Camera camera;
    [Header("Na kojoj visini da bude igrac u odnosu na pogled kamere")]
    public bool changeOffset;
    public float yOffset;

    [Header("Ortographic size - default je 3")]
    public bool changeSize;
    public float size;
    public float zoomSpeed;

    [Header("Ovo X i Y je PLAYEROVO X i Y!!!")]

    [Header("Granice - Minimalne granice X i Y ose od kojih kamera nece dalje ici")]
    public bool changeBoundariesX;
    public float xAxis;
    public bool changeBoundariesY;
    public float yAxis;

    public static float offsetY;
    public static float oSize;
    public static float zSpeed;

    public static float xAxisStatic;
    public static float yAxisStatic;

    // Use this for initialization
    void Start() {
        camera = Camera.main;
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Balloon") {
            if (changeOffset) {
                // The tween starts from the current static offsetY, so successive triggers
                // continue from wherever the last one left it.
                iTween.ValueTo(camera.gameObject, iTween.Hash("from", offsetY, "to", yOffset, "speed", 1.5f, "onupdate", "SetOffset", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
            }

            if (changeSize) {
                // The canvas is scaled toward the new size at the same speed, so the background
                // keeps pace with the zoom.
                CanvasesController.ScaleCurrentCanvas(size, zoomSpeed);

                iTween.ValueTo(camera.gameObject, iTween.Hash("from", camera.orthographicSize, "to", size, "speed", zoomSpeed, "onupdate", "SetOrtoCamSize", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
            }

            // The limits are written at once and stay until another trigger changes them.
            if (changeBoundariesX) {
                xAxisStatic = xAxis;
            }

            if (changeBoundariesY) {
                yAxisStatic = yAxis;
            }
        }
    }

    public void SetOrtoCamSize(float value) {
        camera.orthographicSize = value;
    }

    public void SetOffset(float value) {
        offsetY = value;
    }
}
