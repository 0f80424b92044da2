// Stand-in for the engine's standard image effects: behaviours that hold their settings; nothing is
// drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class MotionBlur : MonoBehaviour {
		public float blurAmount;
	}

	public class VignetteAndChromaticAberration : MonoBehaviour {
		public float chromaticAberration;
		public float intensity;
	}

	public class NoiseAndScratches : MonoBehaviour {
		public float scratchIntensityMin;
	}
}
