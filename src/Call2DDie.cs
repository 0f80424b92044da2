/*
 * Forwards this object's 2D collisions to the EnemyRocketBehaviour on its parent, tagged with the
 * fish bubble particle.
 */
using UnityEngine;

public class Call2DDie : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D collision)
	{
		this.transform.parent.GetComponent<EnemyRocketBehaviour>().CheckCollision(collision, this.transform, ParticlesCoinsManager.PARTICLE_BUBBLE_FISH);
	}
}
