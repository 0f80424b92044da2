/*
 * Plays enemies and coins through the stub's frames, boxes and touches. Take gets an object from a
 * GameObjectGeneratorManager path, and Hold touches a point for a number of frames. The tests read
 * score, particles, sounds, velocities, and whether an object was given back: inactive and no
 * longer ItsInUse. Hits come from the stub's collider boxes, where overlapping boxes of different
 * bodies send collision or trigger messages on each step. Scenes are either the full GameScene or
 * only the registered prefabs plus a camera.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest {

	[Fact]
	public void ATouchKillsABirdThatWaitedOnTheGroundAndThatFliesOffOnceTheRunIsOn() {
		GameObject camera = GameScene.Load();
		Karma bird = Take(GameObjectGeneratorManager.PATH_BIRD, 3f, 1f);
		EnemyBird enemyBird = bird.transform.GetChild(0).GetComponent<EnemyBird>();
		// Right after it appears, the bird is expected to be in a state from STATUS_PEAK to
		// STATUS_FLY, both ends included.
		Assert.InRange(enemyBird.status, EnemyBird.STATUS_PEAK, EnemyBird.STATUS_FLY);
		KillEnemy kill = bird.transform.GetChild(0).GetComponent<KillEnemy>();
		// A new clip is set, so the Same check can tell that this clip was the one played on the
		// camera's AudioSource.
		kill.killedSound = new AudioClip();
		WaitForComboEnd();
		// Before any tap, the bird is expected not to move.
		Assert.Equal(Vector2.zero, bird.GetComponent<Rigidbody2D>().velocity);
		float score = Score;
		// One frame of touch is expected to kill the bird, add incrementScore once, start
		// particles and give the bird back.
		Hold(bird.transform.position, 1);
		Assert.False(bird.gameObject.activeSelf || bird.ItsInUse);
		Assert.Equal(score + kill.incrementScore, Score);
		Assert.True(ParticlesPlaying());
		Assert.Same(kill.killedSound, camera.GetComponent<AudioSource>().lastOneShot);

		// The touch was the run's first tap.
		bird.gameObject.SetActive(true);
		// Once re-activated, one frame later the bird is expected to reach MAX_ANIMATIONS and fly
		// left, with negative x velocity.
		EngineHost.Step();
		Assert.Equal(EnemyBird.MAX_ANIMATIONS, enemyBird.status);
		Assert.True(bird.GetComponent<Rigidbody2D>().velocity.x < 0f);
	}

	[Fact]
	public void OwlsAreTintedByPartGroupAndRandomScaleKeepsProportions() {
		GameObject owl = new GameObject("Owl");
		owl.SetActive(false);
		// Four sprite children of an inactive owl, so TintOwl and RandomScale act only on
		// activation, with their lists already set.
		var parts = Enumerable.Range(0, 4).Select(i => EngineHost.Child(owl, "Part", Vector3.zero).AddComponent<SpriteRenderer>()).ToList();
		TintOwl tint = owl.AddComponent<TintOwl>();
		tint.wings = new List<SpriteRenderer> { parts[0], parts[1] };
		tint.body = new List<SpriteRenderer> { parts[2] };
		tint.heart = new List<SpriteRenderer> { parts[3] };
		RandomScale scale = owl.AddComponent<RandomScale>();
		// The minimum y and z are 0, yet the check wants all three axes equal with x in 2 to 3. So
		// the scale is expected to use one random factor taken from the x range, not one per axis.
		scale.minScale = new Vector3(2f, 0f, 0f);
		scale.maxScale = new Vector3(3f, 9f, 9f);
		owl.SetActive(true);
		// Parts in the same group share a color, and each group differs from the next.
		Assert.Equal(parts[0].color, parts[1].color);
		Assert.NotEqual(parts[0].color, parts[2].color);
		Assert.NotEqual(parts[2].color, parts[3].color);
		Vector3 size = owl.transform.localScale;
		Assert.InRange(size.x, 2f, 3f);
		Assert.True(size.x == size.y && size.y == size.z);
	}

	[Fact]
	public void ATouchedJumpEnemyIsPushedAndScoresEachPhysicsStep() {
		GameScene.RegisterPrefabs();
		Camera();
		GameObject enemy = Body("Jumper", new Vector2(2f, 0f));
		JumpEnemy jump = enemy.AddComponent<JumpEnemy>();
		// A prefab name that RegisterPrefabs provides, so Active can find the spawned particles
		// below.
		jump.pathParticles = "ParticlesCoins";
		float score = Score;
		// Held for 3 frames, the score is expected to rise by 3 * incrementScore, one per physics
		// step of touch. The push is expected to leave an upward velocity.
		Hold(enemy.transform.position, 3);
		Assert.Equal(score + 3 * jump.incrementScore, Score);
		Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.True(ParticlesPlaying());
		// The coin particles are expected at the enemy's height plus particleOffset, to one
		// decimal place.
		Assert.Equal(enemy.transform.position.y + jump.particleOffset, Active("ParticlesCoins")[0].transform.position.y, 1);
	}

	[Fact]
	public void AHeldMoustacheCoinDarkensAndIsCollectedOnceDark() {
		GameScene.RegisterPrefabs();
		Camera();
		Karma coin = Take(GameObjectGeneratorManager.PATH_MOUSTACHE, 2f, 0f);
		MoustacheCoinMovement movement = coin.GetComponent<MoustacheCoinMovement>();
		// A high colorVelocity lets one frame of holding lower the red and ten more finish
		// darkening the coin.
		movement.colorVelocity = 10f;
		WaitForComboEnd();
		float score = Score;
		float red = coin.GetComponent<SpriteRenderer>().color.r;
		Hold(coin.transform.position, 1);
		Assert.True(coin.GetComponent<SpriteRenderer>().color.r < red);
		Assert.True(coin.gameObject.activeSelf);
		Hold(coin.transform.position, 10);
		// Collected means inactive and out of use, scoring incrementScore just once, although it
		// was held 11 frames in all.
		Assert.False(coin.gameObject.activeSelf || coin.ItsInUse);
		Assert.Equal(score + movement.incrementScore, Score);
		Assert.True(ParticlesPlaying());
	}

	[Fact]
	public void MoustacheCoinsArePushedOnContactFallAwayAndThrowRockets() {
		GameScene.RegisterPrefabs();
		Camera();
		Karma coin = Take(GameObjectGeneratorManager.PATH_MOUSTACHE, 2f, 0f);
		Rigidbody2D body = coin.GetComponent<Rigidbody2D>();
		// A box with no body, offset to the coin's spot at (2, 0). It overlaps the coin's box, so
		// the stub reports a touch between them.
		new GameObject("Ground").AddComponent<BoxCollider2D>().offset = new Vector2(2f, 0f);
		EngineHost.Run(3);
		MoustacheCoinMovement movement = coin.GetComponent<MoustacheCoinMovement>();
		// The stub's mass defaults to 1 and velocity grows by force * step / mass per step. So an
		// x velocity of force.x * step after 3 steps means the push acted in one step only.
		Assert.Equal(movement.force.x * EngineHost.step, body.velocity.x, 3);

		float time = coin.GetComponent<MoustacheShowRocket>().time;
		// Treating time as seconds at 60 frames each; the extra frame makes the throw due, so a
		// time of 2 runs 121 frames.
		EngineHost.Run((int)(time * 60) + 1);
		Assert.Single(Active("EnemyRocket"));
		// A rocket that died is thrown again and shows.
		Active("EnemyRocket")[0].GetComponent<EnemyRocketBehaviour>().Die();
		EngineHost.Run((int)(time * 60));
		Assert.Single(Active("EnemyRocket"));

		// Far below the view at y = -21, the coin is expected to go back out of use within one
		// step.
		coin.transform.position = new Vector3(2f, -21f, 0f);
		EngineHost.Step();
		Assert.False(coin.gameObject.activeSelf || coin.ItsInUse);

		ChargeCoinMode mode = new GameObject("Mode").AddComponent<ChargeCoinMode>();
		// Two charges leave a single active coin, so the second call is expected not to add
		// another.
		mode.ChargeCoinModeCoin();
		mode.ChargeCoinModeCoin();
		Assert.Single(Active("MoustacheCoin"));
	}

	[Fact]
	public void RocketsFaceTheirWayAndDieOnHittingTheCameraAsFishDo() {
		GameScene.RegisterPrefabs();
		Body(Constants.MAIN_CAMERA_NAME, Vector2.zero).AddComponent<Camera>();
		Karma enemy = Take(GameObjectGeneratorManager.PATH_KARMA_ROCKET, 3f, 0f);
		Karma friend = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_FRIEND_ROCKET);
		// The enemy rocket faces left through a negative x scale and the friend faces right; each
		// has a size of 0.5 to 1.
		Assert.InRange(-enemy.transform.localScale.x, 0.5f, 1f);
		Assert.InRange(friend.transform.localScale.x, 0.5f, 1f);
		// The left edge of an orthographic view is -orthographicSize * aspect, and the friend
		// rocket is expected to start exactly there.
		float leftSide = -UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect;
		Assert.Equal(leftSide, friend.transform.position.x, 3);

		enemy.GetComponent<Rigidbody2D>().velocity = new Vector2(-1f, 0f);
		// Moved onto the camera at the origin while moving left, one step of overlap is expected
		// to kill the rocket, zero its velocity and start particles.
		enemy.transform.position = Vector3.zero;
		EngineHost.Step();
		Assert.False(enemy.gameObject.activeSelf || enemy.ItsInUse);
		Assert.Equal(Vector2.zero, enemy.GetComponent<Rigidbody2D>().velocity);
		Assert.True(ParticlesPlaying());

		// A fish's body hits the camera for its container, with bubbles.
		Karma fish = Take(GameObjectGeneratorManager.PATH_FISH, 0f, 0f);
		EngineHost.Step();
		Assert.False(fish.gameObject.activeSelf);
		Assert.True(ParticlesPlaying("BubbleFishParticle"));
	}

	[Fact]
	public void RocketsDieTurnedOverOrPastTheViewAndComeBackUpright() {
		GameScene.RegisterPrefabs();
		Camera();
		Karma rocket = Take(GameObjectGeneratorManager.PATH_KARMA_ROCKET, 3f, 0f);
		// A tilt of -5 degrees keeps the rocket alive, while 120 degrees counts as turned over.
		rocket.transform.rotation = Quaternion.Euler(0f, 0f, -5f);
		EngineHost.Step();
		Assert.True(rocket.gameObject.activeSelf);
		rocket.transform.rotation = Quaternion.Euler(0f, 0f, 120f);
		EngineHost.Step();
		Assert.False(rocket.gameObject.activeSelf || rocket.ItsInUse);
		Assert.True(ParticlesPlaying());
		// Re-activated, it is expected to come back upright and so survive the next step.
		rocket.gameObject.SetActive(true);
		EngineHost.Step();
		Assert.True(rocket.gameObject.activeSelf);

		float halfWidth = UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect;
		foreach (float way in new[] { -1f, 1f }) {
			Karma flying = Take(GameObjectGeneratorManager.PATH_KARMA_ROCKET, 0f, 0f);
			flying.GetComponent<Rigidbody2D>().velocity = new Vector2(way, 0f);
			// The view's edge is halfWidth from the center, so 2 * halfWidth - 0.5 already lies
			// outside it on the side the rocket flies toward. After 60 more frames moving outward,
			// each rocket is expected to be gone.
			flying.transform.position = new Vector3(way * (2f * halfWidth - 0.5f), 0f, 0f);
			EngineHost.Run(60);
			Assert.False(flying.gameObject.activeSelf);
		}
	}
}
