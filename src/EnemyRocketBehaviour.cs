/*
 * Drives a pooled rocket: on enable it gets a random size and faces left when it is an enemy and
 * right otherwise, flipped again by revertScale, and a non-enemy starts at the camera's left edge.
 * Each frame it is retired once it tips past 100 degrees either way or travels a full half view
 * width beyond the visible edge it is heading for, and also on colliding with an object named
 * Constants.MAIN_CAMERA_NAME; Die clears the Karma in-use flag, stops the body and deactivates it.
 */
using UnityEngine;

public class EnemyRocketBehaviour : MonoBehaviour {
    public bool isEnemy = true;
    public float minScale = 0.5f;
    public float maxScale = 1.0f;
    public bool revertScale = false;




    float maxRotationZ = 100.0f;

    void OnEnable() {
        if (isEnemy == false) {
            float posX = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;
            GetComponent<Rigidbody2D>().position = new Vector2(posX, transform.position.y);
            transform.position = new Vector3(posX, transform.position.y, transform.position.z);
        }
        float finalScale = UnityEngine.Random.Range(minScale, maxScale);
        float x = isEnemy ? -finalScale : finalScale;
        if (revertScale) {
            x = -x;
        }
        transform.localScale = new Vector3(x, finalScale, finalScale);
    }

    public void Update() {
        float rotation = Mathf.DeltaAngle(0f, transform.rotation.eulerAngles.z);

        if (rotation > maxRotationZ || rotation < -maxRotationZ) {
            // Rotation is reset before the rocket is deactivated so a reused rocket starts
            // upright.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            Die();
            ParticlesCoinsManager.Instance.ShowParticleCoin(transform, ParticlesCoinsManager.PARTICLE_COIN_PATH);
        } else if (GetComponent<Rigidbody2D>().velocity.x < 0 ) {
            float halfViewWidth = Camera.main.orthographicSize * Camera.main.aspect;
            float cameraLeftSide = Camera.main.transform.position.x - halfViewWidth;

            // With orthographicSize 5 and aspect 2 the half width is 10, so with the camera at x 0
            // the rocket dies once it is left of x -20.
            if (transform.position.x < cameraLeftSide - halfViewWidth) {
                Die();
            }

        } else if(GetComponent<Rigidbody2D>().velocity.x > 0 ) {
            float halfViewWidth = Camera.main.orthographicSize * Camera.main.aspect;

            float cameraRightSide = Camera.main.transform.position.x + halfViewWidth;
            if (transform.position.x > cameraRightSide + halfViewWidth) {
                Die();
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        CheckCollision(collision, transform, ParticlesCoinsManager.PARTICLE_COIN_PATH);
    }
    public void CheckCollision(Collision2D collision, Transform transform, string pathParticle) {
        if (collision.gameObject.name.Equals(Constants.MAIN_CAMERA_NAME)) {
            Die();
            ParticlesCoinsManager.Instance.ShowParticleCoin(transform, pathParticle);
        }
    }

    public void Die() {
         Karma karma = GetComponent<Karma>();
         karma.ItsInUse = false;
        GetComponent<Rigidbody2D>().angularVelocity = 0;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        gameObject.SetActive(false);
    }

}
