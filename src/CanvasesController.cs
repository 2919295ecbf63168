/*
 * Keeps an ordered set of background canvases in static fields so other scripts can switch and
 * scale them by index. Start publishes the inspector array, hides all but the first and scales it
 * to the camera. NextCanvas and PreviousCanvas fade between neighbours with iTween, which calls
 * DisableCanvas on this object when the fade ends. Each Start overwrites the statics, so one
 * instance drives them all.
 */
using UnityEngine;

public class CanvasesController : MonoBehaviour {
    
    [Tooltip("Dodaj REDOM pozadine koje ce se koristiti.")]
    public GameObject[] canvases;

    public static GameObject[] staticCanvases = null;
    public static int currentCanvas;
    private static GameObject thisObject;

    private Vector3 someVelocity = Vector3.zero;

	// Use this for initialization
	void Start () {
        thisObject = gameObject;
        staticCanvases = canvases;
        currentCanvas = 0;

        // Index 0 is left in its scene state, and every later canvas is hidden.
        for (int i = 1; i < staticCanvases.Length; i++) {
            staticCanvases[i].SetActive(false);
        }

        ScaleCurrentCanvas(Camera.main.orthographicSize, 30f);
	}

	void Update () {
	
	}

    public static void ScaleCurrentCanvas(float newCameraSize, float zoomSpeed) {
        print("Scaling canvas: " + staticCanvases[currentCanvas]);

        Vector3 canLocalScale = staticCanvases[currentCanvas].transform.localScale;

        Vector3 scaleTo;

        // The target is the current local scale times size over 3, or over 2.06 below size 3.
        // Scale 1 with size 6 tweens to 2, and with size 2 to about 0.97. It multiplies whatever
        // scale the canvas already has.
        if (newCameraSize >= 3) {
            scaleTo = canLocalScale * (newCameraSize / 3);
        } else {
            scaleTo = canLocalScale * (newCameraSize / 2.06f);
        }

        iTween.ScaleTo(staticCanvases[currentCanvas], iTween.Hash("scale", scaleTo, "speed", zoomSpeed, "easetype", iTween.EaseType.easeInOutQuad));
    }
    public static void ScaleCurrentCanvas(float newCameraSize, float zoomSpeed, iTween.EaseType easingtype) {
        Vector3 canLocalScale = staticCanvases[currentCanvas].transform.localScale;

        Vector3 scaleTo;

        if (newCameraSize >= 3) {
            scaleTo = canLocalScale * (newCameraSize / 3);
        } else {
            scaleTo = canLocalScale * (newCameraSize / 2.06f);
        }

        iTween.ScaleTo(staticCanvases[currentCanvas], iTween.Hash("scale", scaleTo, "speed", zoomSpeed, "easetype", easingtype));
    }
    
    public static void NextCanvas() {
        int oldIndex = currentCanvas;

        // The index does not go past the last canvas; at the last one the shown canvas stays as it is.
        if (currentCanvas != staticCanvases.Length - 1) {
            currentCanvas++;
        } else {
            return;
        }

        staticCanvases[currentCanvas].SetActive(true);

        HardScaleCanvas(currentCanvas);

        // The old canvas fades to alpha 0 over 2 seconds, and then DisableCanvas receives oldIndex
        // through oncompleteparams.
        iTween.ColorTo(staticCanvases[oldIndex], iTween.Hash("a", 0f, "time", 2f, "oncomplete", "DisableCanvas", "oncompleteparams", oldIndex, "oncompletetarget", thisObject, "easetype", iTween.EaseType.easeInOutQuad));
    }

    public static void HardScaleCanvas(int index) {
        Vector3 canLocalScale = staticCanvases[index].transform.localScale;

        staticCanvases[index].transform.localScale = canLocalScale * (Camera.main.orthographicSize / 3);
    }

    public static void PreviousCanvas() {
        currentCanvas--;
        int oldIndex = currentCanvas + 1;

        staticCanvases[currentCanvas].SetActive(true);

        // The lower canvas fades up to alpha 1, and the one above is disabled when that fade ends.
        // currentCanvas must be above 0 before the call.
        iTween.ColorTo(staticCanvases[currentCanvas], iTween.Hash("a", 1f, "time", 2f, "oncomplete", "DisableCanvas", "oncompleteparams", oldIndex, "oncompletetarget", thisObject, "easetype", iTween.EaseType.easeInOutQuad));
    }

    /// <summary>
    /// Shows one index at once without fading and rescales it to the camera size; the index must
    /// lie within the array.
    /// </summary>
    public static void SetCanvas(int canvasIndex) {
        currentCanvas = canvasIndex;

        for (int i = 0; i < staticCanvases.Length; i++) {
            if (i != canvasIndex) {
                staticCanvases[i].SetActive(false);
            }
        }

        staticCanvases[canvasIndex].SetActive(true);
        HardScaleCanvas(currentCanvas);
    }

    public static void DisableCanvas(int canvasIndex) {
        staticCanvases[canvasIndex].SetActive(false);
    }

}
