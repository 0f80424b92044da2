/*
 * Runs a two-phase screen damage effect on a noise component and a vignette component. StartEffect
 * enables both and starts ApplayingEffect every 0.1 s. Each tick raises scratch, chromatic
 * aberration and vignette by incrementVelocity until a progress counter reaches the accumulated
 * target, then lowers them by decrementVelocity until the counter is back to zero. StopEffect
 * cancels the tick, and EndEffect zeroes everything and disables both components.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class DamageLowerVelocityEffect : MonoBehaviour {

	public VignetteAndChromaticAberration vignette;
	public NoiseAndScratches noise;

	private float actualReducedVelocity = 0;
	private float indexActualReducedVelocity = 0;

	public float scratchIntensityMax = 3f;
	public float chromaticAberrationMax = 7f;
	public float vignetteIntensityMax = 6f;
	public float incrementVelocity = .1f;
	public float decrementVelocity = -.5f;
	public float reducedVelocityMultiplier = 1;

	private bool incrementingDamageEffect = true;

	/// <summary>
	/// Inputs of zero or less are ignored. A call during the falling phase resets the visuals and
	/// adds nothing to the target. A call while rising adds reducedVelocity ×
	/// reducedVelocityMultiplier to the target.
	/// </summary>
	public void StartEffect(float reducedVelocity) {
		if(reducedVelocity > 0) {
			if(!incrementingDamageEffect) {
				this.InitEffect();
			} else {
				this.actualReducedVelocity += reducedVelocity * this.reducedVelocityMultiplier;
			}

			this.noise.enabled = true;
			this.vignette.enabled = true;

			this.incrementingDamageEffect = true;
			
			// Runs every 0.1 seconds until StopEffect cancels all invokes on this component; a
			// call while it runs keeps the one already repeating.
			if(!IsInvoking("ApplayingEffect")) {
				InvokeRepeating("ApplayingEffect", 0.1f, 0.1f);
			}
		}
	}

	private void InitEffect() {
		this.noise.scratchIntensityMin = 0;
		this.vignette.chromaticAberration = 0;
		this.vignette.intensity = 0;
	}

	private void ApplayingEffect() {
		if(this.incrementingDamageEffect) {
			if(this.noise.scratchIntensityMin < this.scratchIntensityMax) {
				this.noise.scratchIntensityMin += this.incrementVelocity;
			}
			if(this.vignette.chromaticAberration < this.chromaticAberrationMax) {
				this.vignette.chromaticAberration += this.incrementVelocity;
			}
			if(this.vignette.intensity < this.vignetteIntensityMax) {
				this.vignette.intensity += this.incrementVelocity;
			}

			this.indexActualReducedVelocity += this.incrementVelocity;

			// For example, with the defaults a first hit of 2 rises for about 20 ticks (2 s), then
			// falls 0.5 per tick for about 4 ticks.
			if(this.indexActualReducedVelocity >= this.actualReducedVelocity) {
				incrementingDamageEffect = false;
			}
		} else {
			if(this.noise.scratchIntensityMin > 0) {
				this.noise.scratchIntensityMin += this.decrementVelocity;
			}
			if(this.vignette.chromaticAberration > 0) {
				this.vignette.chromaticAberration += this.decrementVelocity;
			}
			if(this.vignette.intensity > 0) {
				this.vignette.intensity += this.decrementVelocity;
			}

			this.indexActualReducedVelocity += this.decrementVelocity;
			
			if(this.indexActualReducedVelocity <= 0) {
				this.StopEffect();
			}
		}
	}

	public void StopEffect() {
		// CancelInvoke without arguments stops every pending Invoke on this component, not only
		// ApplayingEffect.
		base.CancelInvoke();
		
		EndEffect ();
	}

	/// <summary>
	/// Does not cancel the tick and leaves incrementingDamageEffect unchanged, so after a finished
	/// fade the next StartEffect takes the reset branch.
	/// </summary>
	public void EndEffect() {
		this.InitEffect();

		this.actualReducedVelocity = 0;
		this.indexActualReducedVelocity = 0;

		this.noise.enabled = false;
		this.vignette.enabled = false;
	}
}
