/*
 * Chooses the animator's status integer when enabled: while the main camera's CameraController
 * reports first, the bird plays a ground animation at a random speed; otherwise it is put in state
 * 3 (MAX_ANIMATIONS) and its parent's rigidbody is launched by force2D plus a random offset.
 */
using UnityEngine;
using System;

public class EnemyBird : MonoBehaviour {

    public int status;
    private const string STATUS_STRING = "status";


    public const int STATUS_PEAK = 0;
    public const int STATUS_JUMP = 1;
    public const int STATUS_FLY = 2;

    public const int MAX_ANIMATIONS = 3;

    public Vector2 force2D;

    public Vector2 force2DOffset;


    public void OnEnable() {
        CameraController cam = Camera.main.GetComponent<CameraController>();
        if (cam.first) {
            InitAnimation();
        } else {
            InitFlyAnimation();
            this.ApplyForce();
        }
    }

    private void ApplyForce() {
        transform.parent.GetComponent<Rigidbody2D>().AddForce(force2D + new Vector2(UnityEngine.Random.Range(0, force2DOffset.x), UnityEngine.Random.Range(0, force2DOffset.y)));
    }

    public void InitFlyAnimation() {
        status =MAX_ANIMATIONS;

        Animator anim = GetComponent<Animator>();
        anim.SetInteger(STATUS_STRING, status);
    }

    public void InitAnimation() {
        // Only birds whose parent is below y 2 get a random state from 0 to 2; higher ones keep
        // the status set in the inspector.
        if (transform.parent.position.y < 2) {
            status = UnityEngine.Random.Range(0, MAX_ANIMATIONS);
        }

        Animator anim = GetComponent<Animator>();
        anim.speed = UnityEngine.Random.Range(0.5f, 1.5f);
        anim.SetInteger(STATUS_STRING, status);
    }
}
