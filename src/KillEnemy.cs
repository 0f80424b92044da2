 /*
  * Kills objectToKill, this object by default, when the pointer position lies on this collider: it
  * deactivates it and, only if that object has a Karma, marks it not in use, spawns and plays
  * particles, schedules ParticlesOff after three seconds and adds incrementScore at this
  * transform. The kill sound plays on the main camera's AudioSource whether or not a Karma was
  * found.
  */
 using UnityEngine;

public class KillEnemy : MonoBehaviour {
    public string pathParticles;
    private Karma particles;
    public GameObject objectToKill;
    public AudioClip killedSound;
    public int incrementScore = 1;
    private Collider2D colliderMine;

    public void OnEnable() {
        gameObject.SetActive(true);
        if (objectToKill == null) {
            objectToKill = gameObject;
        }
        objectToKill.SetActive(true);
        // The collider is looked up once per enable; Update skips the check when there is none.
        colliderMine = GetComponent<Collider2D>();

    }


    void Update() {
        Vector2 cursorPosition = MousePointerManager.TouchPos;

        if ((colliderMine != null &&  colliderMine == Physics2D.OverlapPoint(cursorPosition))) {
            objectToKill.SetActive(false);

            Karma karma = objectToKill.GetComponent<Karma>();
            if (karma != null) {
                karma.ItsInUse = false;

                particles = GameObjectGeneratorManager.Instance.InstantiateGameObject(ParticlesCoinsManager.PARTICLE_PATH + pathParticles, transform, Vector3.zero);
                if (particles.GetComponent<ParticleSystem>() != null) {
                    particles.GetComponent<ParticleSystem>().Play();
                }
                Invoke("ParticlesOff", 3f);
                ScoreManager.Instance.IncreaseScore(incrementScore, transform);
            }
            if(killedSound != null) {
                Camera.main.GetComponent<AudioSource>().PlayOneShot(killedSound);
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
