// Stand-in for Unity's Standard Assets image effect (UnityStandardAssets.ImageEffects): a camera
// component that holds its vignette intensity; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity = 0.036f;
	}
}
