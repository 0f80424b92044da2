/*
 * Checks cable laying, spawn rules, object pooling and coin collection on the generated track.
 * Seed builds an in-use cable holding a CableSeed whose spawn curves are all set to one curve, so
 * a single AnimationCurve decides every kind of spawn; Cables then finds the cables laid at a
 * seed's point. Most tests register the prefabs and make a bare camera instead of loading the
 * whole scene, and moving that camera decides what counts as in view.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : SceneTest {

	/// <summary>
	/// A one-key curve is flat, so it evaluates to 1 everywhere and every spawn check passes.
	/// </summary>
	private static AnimationCurve Always() {
		return new AnimationCurve(new Keyframe(0f, 1f));
	}

	// A seed on a cable that it releases, spawning by one curve.
	private static CableSeed Seed(float x, float y, AnimationCurve curve) {
		GameObject cable = new GameObject("Cable");
		cable.transform.position = new Vector3(x, y, 0f);
		cable.AddComponent<Karma>().ItsInUse = true;
		GameObject seed = EngineHost.Child(cable, "CableSeed", Vector3.zero);
		seed.AddComponent<SpriteRenderer>();
		CableSeed cableSeed = seed.AddComponent<CableSeed>();
		cableSeed.coinCurve = cableSeed.badRocketCurve = cableSeed.goodRocketCurve = cableSeed.birdCurve = curve;
		cableSeed.owlCurve = cableSeed.fishCurve = cableSeed.moustacheCoinCurve = cableSeed.dracoCurve = curve;
		return cableSeed;
	}

	/// <summary>
	/// Only in-use cables exactly at the point and carrying a Cable component count, which leaves
	/// out the seed's own holder, since it has none.
	/// </summary>
	private static Karma[] Cables(Vector3 at) {
		return Active("Cable").Select(o => o.GetComponent<Karma>()).Where(k => k.ItsInUse && k.transform.position.Equals(at) && k.GetComponent<Cable>() != null).ToArray();
	}

	[Fact]
	public void ASeedComingIntoViewLaysTheNextCableAndReleasesItsOwnOffTheLeft() {
		GameScene.RegisterPrefabs();
		GameObject camera = Camera();
		// An empty curve and a zero minimum scale, so the test sees just the next cable and its
		// post.
		CableSeed seed = Seed(8f, 0f, new AnimationCurve());
		seed.minScaleToShowPost = 0f;
		EngineHost.Step();
		Karma cable = Cables(seed.transform.position).Single();
		float tilt = Mathf.DeltaAngle(0f, cable.transform.rotation.eulerAngles.z);
		Assert.InRange(tilt, -CableGeneratorManager.Instance.maxDegrees, CableGeneratorManager.Instance.maxDegrees);
		Assert.InRange(cable.transform.localScale.x, CableGeneratorManager.Instance.minScaleX, CableGeneratorManager.Instance.maxScaleX);
		Assert.Equal(seed.transform.position, Active("ElectricityPost").Single().transform.position);

		// With the camera 30 to the right the seed's cable is off the left and released; back at
		// the origin the seed lays a second cable at the same point.
		camera.transform.position = new Vector3(30f, 0f, 0f);
		EngineHost.Step();
		Assert.False(seed.transform.parent.GetComponent<Karma>().ItsInUse);
		camera.transform.position = Vector3.zero;
		EngineHost.Step();
		Assert.Equal(2, Cables(seed.transform.position).Length);
	}

	[Fact]
	public void AtTheAltitudeLimitsTheTiltTurnsBack() {
		// At y 21 the tilt must never be positive and at -11 never negative, checked twenty times
		// over.
		ScoreManager.Instance.IncreaseScore(50f, null);
		CableSeed high = Seed(0f, 21f, null);
		CableSeed low = Seed(0f, -11f, null);
		for (int i = 0; i < 20; i++) {
			Assert.True(CableGeneratorManager.Instance.CalculateRotation(high) <= 0f);
			Assert.True(CableGeneratorManager.Instance.CalculateRotation(low) >= 0f);
		}
	}

	[Fact]
	public void TheCurvesDecideTheSpawnsInGroupsThatGrowWithTheScore() {
		GameScene.RegisterPrefabs();
		Camera();
		ScoreManager.Instance.IncreaseScore(10f, null);
		CableSeed seed = Seed(8f, 5f, Always());
		// Score 10 gives a curve distance of 10 / 2 = 5; the coin must sit 10 above the seed,
		// rockets, birds and owls come in threes, and no fish appear at y 5.
		seed.animationCurveDistance = (int)Score / 2f;
		EngineHost.Step();
		Assert.Equal(seed.transform.position.y + 10f, Active("Coin").Single().transform.position.y);
		foreach (string group in new[] { "EnemyRocket", "FriendRocket", "BirdContainer", "OwlContainer" }) {
			Assert.Equal(3, Active(group).Length);
		}
		Assert.Single(Active("MoustacheCoinEnemyContainer"));
		Assert.Single(Active("DragonContainer"));
		Assert.Empty(Active("FishContainer"));
	}

	[Fact]
	public void FishComeOnlyBelowYMinus10AndEnemyRocketsOnlyAbove4() {
		GameScene.RegisterPrefabs();
		Camera();
		// A huge curve distance leaves height to decide: at -11 a fish appears and no enemy
		// rocket, at 4 neither does.
		Seed(8f, -11f, Always()).animationCurveDistance = 1e9f;
		EngineHost.Step();
		Assert.Single(Active("FishContainer"));
		Assert.Empty(Active("EnemyRocket"));

		EngineHost.NewScene();
		Camera();
		Seed(8f, 4f, Always()).animationCurveDistance = 1e9f;
		EngineHost.Step();
		Assert.Empty(Active("FishContainer"));
		Assert.Empty(Active("EnemyRocket"));
	}

	[Fact]
	public void ThePoolsReuseIdleObjectsAndSkipDestroyedOnes() {
		GameScene.RegisterPrefabs();
		Camera();
		Karma bird = Take(GameObjectGeneratorManager.PATH_BIRD, 3f, 0f);
		// While the first bird is in use the pool gives another; once freed it is reused, and
		// after NewScene destroys it the pool must skip it.
		Assert.NotSame(bird, Take(GameObjectGeneratorManager.PATH_BIRD, 3f, 0f));
		bird.ItsInUse = false;
		Assert.Same(bird, Take(GameObjectGeneratorManager.PATH_BIRD, 3f, 0f));
		bird.ItsInUse = false;
		EngineHost.NewScene();
		Camera();
		Assert.NotSame(bird, Take(GameObjectGeneratorManager.PATH_BIRD, 3f, 0f));
	}

	[Fact]
	public void WhatLeavesOnTheLeftOrFallsTooLowGoesBackToThePool() {
		GameScene.RegisterPrefabs();
		Camera();
		// At -18 the object is past the left edge of a camera at the origin, and at MIN_Y - 1 it
		// is too low; one step returns both, while the one at the origin stays.
		Karma behind = Take(GameObjectGeneratorManager.PATH_DRACO, -18f, 0f);
		Karma fallen = Take(GameObjectGeneratorManager.PATH_DRACO, 0f, Constants.MIN_Y - 1f);
		Karma inView = Take(GameObjectGeneratorManager.PATH_DRACO, 0f, 0f);
		EngineHost.Step();
		Assert.False(behind.ItsInUse || behind.gameObject.activeSelf);
		Assert.False(fallen.ItsInUse || fallen.gameObject.activeSelf);
		Assert.True(inView.ItsInUse && inView.gameObject.activeSelf);
	}

	[Fact]
	public void ACoinHopsAndTheCameraCollectsIt() {
		GameObject camera = GameScene.Load();
		SignInWithout();
		// The current count is read first so the test checks a gain of one, whatever was stored
		// before.
		int rich = Games.steps.GetValueOrDefault(Constants.ACHIEVEMENT_BE_RICH);
		Karma coin = CoinGeneratorManager.Instance.InstantiateCoin(camera.transform);
		coin.ItsInUse = true;
		Rigidbody2D body = coin.GetComponent<Rigidbody2D>();
		EngineHost.Run(10);
		Assert.True(body.velocity.x > 0f);

		float score = Score;
		coin.transform.position = camera.transform.position;
		EngineHost.Step();
		Assert.False(coin.ItsInUse || coin.gameObject.activeSelf);
		// Collection scores 10 plus twice the coin's x speed, truncated: at a speed of 1.3 that is
		// (int)12.6 = 12.
		Assert.Equal(score + (int)(10 + body.velocity.x * 2), Score);
		Assert.True(ParticlesPlaying());
		Assert.Equal(rich + 1, Games.steps[Constants.ACHIEVEMENT_BE_RICH]);
		Assert.True(Games.steps[Constants.ACHIEVEMENT_YOURE_A_MILLIONAIRE] > 0);
	}

	[Fact]
	public void TheHundredthCoinUnlocksItsAchievement() {
		GameObject camera = GameScene.Load();
		SignInWithout(Constants.ACHIEVEMENT_GET_100_COINS);
		Karma coin = CoinGeneratorManager.Instance.InstantiateCoin(camera.transform);
		// The same coin is switched back on and moved onto the camera each frame; the achievement
		// must be missing before every one of the 100 collections and present after the last.
		for (int i = 1; i <= 100; i++) {
			Assert.False(Games.progress.ContainsKey(Constants.ACHIEVEMENT_GET_100_COINS));
			coin.gameObject.SetActive(true);
			coin.transform.position = camera.transform.position;
			EngineHost.Step();
		}
		Assert.True(Games.progress.ContainsKey(Constants.ACHIEVEMENT_GET_100_COINS));
	}
}
