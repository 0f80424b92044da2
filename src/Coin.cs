/*
 * Keeps a coin hopping forward while it is alive. OnEnable clears its velocity, revives it and
 * schedules Jump, which reschedules itself every timeToApplyForce seconds and pushes only while x
 * speed is under maxVelocity. Collected marks it dead, shows particles, deactivates it and adds
 * score based on its speed.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    private const int STATE_DIE = 0;
    private const int STATE_ALIVE = 1;

    private const int minCoinValue = 10;

    public GameObject body;
    private Rigidbody2D rigidBody2DMine;

    public Vector2 force = new Vector2(100, 200);
	public Vector2 forceRange = new Vector2(50, 100);
	public float timeToApplyForce = 0.1f;
	public float maxVelocity = 1.5f;

    private int state = STATE_ALIVE;

    public void OnEnable() {
        this.rigidBody2DMine = this.GetComponent<Rigidbody2D>();
        this.rigidBody2DMine.velocity = Vector2.zero;
     
        this.Respawn();
        Invoke("Jump", timeToApplyForce);
    }

	public void OnDisable() {
		this.GetComponent<Karma>().ItsInUse = false;
	}

    public void Jump() {
        // Once the coin is dead, Jump stops rescheduling itself, which ends the loop.
        if (this.state == STATE_ALIVE) {
            if(this.GetComponent<Rigidbody2D>().velocity.x < maxVelocity) {
				// The push is force plus a random extra on each axis; with the defaults, x is 100
				// to 150 and y is 200 to 300.
				Vector2 addForce = force + new Vector2(Random.Range(0, forceRange.x), Random.Range(0, forceRange.y));
				this.GetComponent<Rigidbody2D>().AddForce(addForce);
            }
			Invoke("Jump", timeToApplyForce);
        }
    }

    public void Collected() {
        this.state = STATE_DIE;

        ParticlesCoinsManager.Instance.ShowParticleCoin(this.body.transform, ParticlesCoinsManager.PARTICLE_COIN_PATH);

        this.gameObject.SetActive(false);
		
		// Score is 10 plus twice the x velocity, truncated, so a velocity of 1.5 gives 13.
		ScoreManager.Instance.IncreaseScore((int)(minCoinValue + this.GetComponent<Rigidbody2D>().velocity.x * 2), null);
    }
	
    /// <summary>
    /// Acts only on a collected coin. When that coin is enabled again, OnEnable passes through here
    /// and sets it alive, so Jump runs again.
    /// </summary>
    public void Respawn() {
        if (this.state == STATE_DIE) {
            this.state = STATE_ALIVE;

            this.gameObject.SetActive(true);
        }
    }
}
