using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/AmbientLightController")]
public class AmbientLightController : MonoBehaviour {

	public float transitionSpeed;
	public float intervalBetweenTransitions;
	public float delay;
	public float length;

	public Color32 colorToTransitionTo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
