/*
 * Makes this object jump when the pointer position lies on its collider: each physics step that
 * Physics2D.OverlapPoint returns this collider, it pushes the rigidbody by xForce and yForce and
 * adds incrementScore to the score. If pathParticles is set, a particle object is obtained, moved
 * below the enemy by particleOffset and replayed, and three seconds later its Karma is marked not
 * in use.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpEnemy : MonoBehaviour {
    public string pathParticles;
    private Karma particles;
    public GameObject objectToKill;
    public float xForce = 10.0f;
    public float yForce = 20.0f;
    public float particleOffset = -3.0f;
    public float incrementScore = 1.0f;

    public void OnEnable() {
        gameObject.SetActive(true);
        if (objectToKill == null) {
            objectToKill = gameObject;
        }
        objectToKill.SetActive(true);
    }

    void FixedUpdate() {
        Vector2 cursorPosition = MousePointerManager.TouchPos;
        if (GetComponent<Collider2D>() != null && GetComponent<Collider2D>() == Physics2D.OverlapPoint(cursorPosition)) {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, yForce));
            ScoreManager.Instance.IncreaseScore(incrementScore, null);
            if (pathParticles != null) {
                // The reference is kept after ParticlesOff, so later hits replay the same object
                // instead of asking the generator again.
                if (particles == null) {
                    particles = GameObjectGeneratorManager.Instance.InstantiateGameObject(ParticlesCoinsManager.PARTICLE_PATH + pathParticles, transform, new Vector3(0, particleOffset, 0));
                }
                if (particles.GetComponent<ParticleSystem>() != null) {
                    particles.transform.position = transform.position + new Vector3(0, particleOffset, 0);
                    particles.GetComponent<ParticleSystem>().Play();
                }
                Invoke("ParticlesOff", 3f);
            }
        }
    }

    public void ParticlesOff() {
        if (particles != null) {

            Karma karma = particles.GetComponent<Karma>();
            if (karma != null) {
                karma.ItsInUse = false;
            }
        }
    }
}
