/*
 * Drives a motion blur as a pulse: StartEffect with a positive amount adds it, times the
 * multiplier and capped at actualReducedVelocityMax, to a target and starts a 0.1 second repeating
 * step. Each step raises blurAmount by incrementVelocity up to blurAmountMax and a counter by the
 * same step until the counter reaches the target, then lowers both by decrementVelocity until the
 * counter is at or below zero, when StopEffect cancels the invokes and resets everything.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class FasterEffect : MonoBehaviour {

    public MotionBlur motionBlur;

    private float actualReducedVelocity = 0f;
    private float indexActualReducedVelocity = 0f;
    public float incrementVelocity = 0.1f;
    public float decrementVelocity = -0.5f;
    public float incrementVelocityMultiplier = 1f;
    public float blurAmountMax = 8f;
	private bool incrementingDamageEffect = true;



    public float actualReducedVelocityMax = 10.0f;
    public void StartEffect(float incrementedVelocity) {
        if (incrementedVelocity > 0.0f) {
            // A call arriving while the pulse is fading restarts the blur from zero but leaves the
            // target as it was.
            if (incrementingDamageEffect == false) {
                this.InitEffect();
            } else {
                actualReducedVelocity += incrementedVelocity * incrementVelocityMultiplier;
                if (actualReducedVelocity > actualReducedVelocityMax) {
                    actualReducedVelocity = actualReducedVelocityMax;
                }
            }
            motionBlur.enabled = true;
            incrementingDamageEffect = true;
            // One repeating invoke runs until StopEffect cancels it; a later call keeps it.
            if (!IsInvoking("ApplayingEffect")) {
                InvokeRepeating("ApplayingEffect", 0.1f, 0.1f);
            }
        }
    }

    private void InitEffect() {
        motionBlur.blurAmount = 0f;
    }

    private void ApplayingEffect() {
        if (incrementingDamageEffect) {
            if (motionBlur.blurAmount < blurAmountMax) {
                motionBlur.blurAmount += incrementVelocity;
            }
            indexActualReducedVelocity += incrementVelocity;
            // With a target of 0.35 and a step of 0.1, the rise ends after four steps, at 0.4.
            if (indexActualReducedVelocity >= actualReducedVelocity) {
                incrementingDamageEffect = false;
            }
        } else {
            if (motionBlur.blurAmount > 0) {
                motionBlur.blurAmount += decrementVelocity;
            }
            indexActualReducedVelocity += decrementVelocity;
            if (indexActualReducedVelocity <= 0f) {
                StopEffect();
            }
        }
    }

    public void StopEffect() {
        this.CancelInvoke();
        EndEffect();
    }

    public void EndEffect() {
        InitEffect();
        actualReducedVelocity = 0f;
        indexActualReducedVelocity = 0f;
        this.motionBlur.enabled = false;
    }

}
