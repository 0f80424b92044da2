/*
 * Moves a pooled coin and lets the player burn it off by holding the pointer on it. A force picked
 * once in Start between forceMin and forceMax is added on each step the coin touches something,
 * and falling below Constants.MIN_Y frees it. Each frame the pointer is on the collider, Died
 * darkens the sprite by colorVelocity per second, and once every channel reaches zero the coin is
 * freed, particles play for three seconds and incrementScore is added.
 */
using UnityEngine;

public class MoustacheCoinMovement : MonoBehaviour {
    public string pathParticles;
    public Vector2 forceMin;
    public Vector2 forceMax;
    public Vector2 force;
    public float colorVelocity = 0.1f;
    public int incrementScore = 20;

    private Rigidbody2D myRigid;
    private Collider2D colliderMine;

    private Karma particles;
    private SpriteRenderer spriteCoin;


    void Start() {
        myRigid = GetComponent<Rigidbody2D>();
        force = new Vector2(UnityEngine.Random.Range(forceMin.x, forceMax.x), UnityEngine.Random.Range(forceMin.y, forceMax.y));
    }

    public void OnEnable() {
        colliderMine = GetComponent<Collider2D>();
        spriteCoin = GetComponent<SpriteRenderer>();
        // Each enable resets the sprite to its starting colour, so a reused coin needs the full
        // hold again.
        spriteCoin.color = new Color(254f / 255f, 193f / 255f, 15f / 255f);
    }

    public void OnCollisionStay2D(Collision2D collision) {
        myRigid.AddForce(force);
    }

    public void Update() {
        if (transform.position.y < Constants.MIN_Y) {
            gameObject.SetActive(false);
            GetComponent<Karma>().ItsInUse = false;
            return;
        }

        Vector2 cursorPosition = MousePointerManager.TouchPos;

        if ((colliderMine != null && colliderMine == Physics2D.OverlapPoint(cursorPosition) && Died())) {
          gameObject.SetActive(false);
          GetComponent<Karma>().ItsInUse = false;
          particles = GameObjectGeneratorManager.Instance.InstantiateGameObject(ParticlesCoinsManager.PARTICLE_PATH + pathParticles, transform, Vector3.zero);
          if (particles.GetComponent<ParticleSystem>() != null) {
              particles.GetComponent<ParticleSystem>().Play();
          }
          Invoke("ParticlesOff",3);
          ScoreManager.Instance.IncreaseScore(incrementScore, transform);
        }
    }

    public bool Died() {
        bool died = true;
        Color defaultColorOfCoin = spriteCoin.color;
        defaultColorOfCoin.r -= colorVelocity *  UnityEngine.Time.deltaTime;
        defaultColorOfCoin.g -= colorVelocity * UnityEngine.Time.deltaTime;
        defaultColorOfCoin.b -= colorVelocity * UnityEngine.Time.deltaTime;
        // With colorVelocity 0.1 the red channel, about 1.0, takes around ten seconds of holding;
        // the coin dies only when all three channels are at or below zero.
        if (defaultColorOfCoin.r > 0.0f || defaultColorOfCoin.g > 0.0f || defaultColorOfCoin.b > 0) {
            died = false;
        }
        spriteCoin.color = defaultColorOfCoin;
        return died;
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
