using UnityEngine;

public class CustomLerp : MonoBehaviour {
    private bool lerpColor;
    private SpriteRenderer targetSprite;
    private Color32 color;
    private float speed;

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	    if (lerpColor) {
            targetSprite.color = Color.Lerp(targetSprite.color, color, Time.deltaTime * speed);
        }
	}

    /// <summary>
    /// Sets the target's CustomLerp (added on first use) to ease its sprite colour toward
    /// targetColor every frame. The instance this is called on is not changed.
    /// </summary>
    public void LerpColor(GameObject target, Color32 targetColor, float animSpeed) {
        CustomLerp customLerp = target.GetComponent<CustomLerp>();
        if (customLerp == null)
            customLerp = target.AddComponent<CustomLerp>();

        customLerp.targetSprite = target.GetComponent<SpriteRenderer>();
        customLerp.color = targetColor;
        customLerp.speed = animSpeed;
        customLerp.lerpColor = true;
    }
}
