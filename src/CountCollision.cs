/*
 * Awards a point for each physics step this object stays in contact with a body named like the
 * name field whose x velocity keeps rising, and unlocks an achievement when that happens while
 * tilted above 30 or below -30 degrees. The last x velocity is kept between steps and reset to -1
 * on exit, and such a contact clears the static FlyAndDie flag shared by all instances.
 */
using UnityEngine;
using System;

public class CountCollision : MonoBehaviour {
    public string name;

    private bool achievementUpAndDownCounted = false;
    private bool achievementSlideTobogganCounted = false;

    private static bool flyAndDie = true;

    private int minRotationZToClimb = 30;

    private int maxRotationZToSlice = -30;

    private float previousXVelocity = -1f;

    void OnCollisionStay2D(Collision2D coll) {
        float xVelocity = coll.rigidbody.velocity.x;
        if (coll.gameObject.name.Equals(this.name)) {
            FlyAndDie = false;
            // -1 means no sample yet, so the first step of a contact never scores; 2.0 then 2.5
            // scores, 2.5 then 2.5 does not.
            if (previousXVelocity >= 0 && xVelocity > previousXVelocity) {
                float rotationZ = Mathf.DeltaAngle(0f, transform.rotation.eulerAngles.z);
                if (rotationZ > minRotationZToClimb) {
                    if (!achievementUpAndDownCounted) {
                        MMAGPSManager.Instance.UnlocktAchievement("<UP_AND_DOWN_ACHIEVEMENT_ID>",delegate (bool obj) {
                            Debug.Log("ACHIEVEMENT_UP_AND_DOWN " + obj);
                        });
                    }
                    achievementUpAndDownCounted = true;
                } else if (rotationZ < maxRotationZToSlice) {
                    if (!achievementSlideTobogganCounted) {
                        MMAGPSManager.Instance.UnlocktAchievement("<SLIDE_TOBOGGAN_ACHIEVEMENT_ID>", delegate (bool obj) {
                            Debug.Log("ACHIEVEMENT_SLIDE_TOBOGGAN " + obj);
                        });
                    }
                    achievementSlideTobogganCounted = true;
                }
                ScoreManager.Instance.IncreaseScore(1f, null);
            }
        }
        previousXVelocity = xVelocity;
    }

    void OnCollisionExit2D(Collision2D coll) {
        previousXVelocity = -1f;
    }

    public static bool FlyAndDie {
        get {
            return flyAndDie;
        }

        set {
            flyAndDie = value;
        }
    }
}
