/*
 * Exercises flying, scoring, combos, the saved best score and ground-run mode through the shared
 * scene harness, driving frames with EngineHost and input with Tap. Most tests read Score before
 * an action and assert the exact change after it, so the number of frames between the read and the
 * assert matters. Achievement checks first clear the ids with SignInWithout, so a key that then
 * appears in Games.progress was written by this test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests : SceneTest {

	[Fact]
	public void TheFirstTapStartsTheRunAndLaterTapsPushUpAndScore() {
		GameObject camera = GameScene.Load();
		CameraController controller = camera.GetComponent<CameraController>();
		Rigidbody2D body = camera.GetComponent<Rigidbody2D>();
		// One frame runs before the score is read, so nothing the scene does on start-up is
		// counted against the first tap.
		EngineHost.Step();
		float score = Score;
		// The first tap only starts the run: it must give the body the controller's gravity, add
		// no horizontal force, remove the two named objects and leave the score unchanged.
		Tap();
		Assert.True(camera.GetComponent<PlayerDie>().GameStarted);
		Assert.Equal(controller.gravityScale, body.gravityScale);
		Assert.Equal(0f, controller.force.x);
		Assert.Null(GameObject.Find("GooglePlus"));
		Assert.Null(GameObject.Find("Blogger"));
		Assert.Equal(score, Score);

		// After 90 gliding frames the body should be moving right and falling; the tilt is sampled
		// here so the next tap can be shown to raise it.
		EngineHost.Run(90);
		Assert.True(body.velocity.x > 0f && body.velocity.y < 0f);
		float tilt = controller.hulaHoopToRotate.rotation.z;
		Tap();
		EngineHost.Run(2);
		Assert.True(body.velocity.y > 0f);
		Assert.Equal(score + 1f, Score);
		Assert.True(controller.hulaHoopToRotate.rotation.z > tilt);

		// The quit request is checked one frame after the key, once a step has seen the key.
		EngineHost.Key("escape");
		EngineHost.Step();
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void TenQuickTapsAndATapAfterALongGlideUnlockTheirAchievements() {
		GameScene.Load();
		SignInWithout(Constants.ACHIEVEMENT_TAPING_10, Constants.ACHIEVEMENT_BE_FREE);
		Tap();
		for (int i = 0; i < 9; i++) {
			Tap();
		}
		// The first tap only starts the run, so ten taps in there are nine in-run taps and no
		// unlock; the eleventh tap makes ten.
		Assert.False(Games.progress.ContainsKey(Constants.ACHIEVEMENT_TAPING_10));
		Tap();
		Assert.True(Games.progress.ContainsKey(Constants.ACHIEVEMENT_TAPING_10));
		Assert.False(Games.progress.ContainsKey(Constants.ACHIEVEMENT_BE_FREE));

		// 300 frames with no input make the next tap one that follows a long glide.
		EngineHost.Run(5 * 60);
		Tap();
		Assert.True(Games.progress.ContainsKey(Constants.ACHIEVEMENT_BE_FREE));
	}

	[Fact]
	public void ScoreWithATransformIsMultipliedByTheComboShownAtIt() {
		GameScene.Load();
		Transform enemy = Body("Enemy", new Vector2(3f, 2f)).transform;
		// Waiting first makes this hit's multiplier 1: 5 × 1, then one frame later 5 × 2 = 10, so
		// the score rises by 15 and the label reads x2 at the enemy.
		WaitForComboEnd();
		float score = Score;
		ScoreManager.Instance.IncreaseScore(5f, enemy);
		EngineHost.Step();
		ScoreManager.Instance.IncreaseScore(5f, enemy);
		Assert.Equal(score + 5f + 10f, Score);
		GameObject label = Active("MultiplierShadow")[0];
		Assert.Equal("x2", label.GetComponent<Text>().text);
		Assert.Equal(enemy.position, label.transform.position);

		// A hit a second or more after the last one starts again at 1.
		WaitForComboEnd();
		ScoreManager.Instance.IncreaseScore(5f, enemy);
		// Back at multiplier 1: the earlier 15 plus 5 gives score + 20.
		Assert.Equal(score + 20f, Score);
	}

	[Fact]
	public void TheBestScoreOutlivesAStartAndHidesWhatNeedsMore() {
		// One point makes the score non-zero, so the best must match it; a new ScoreManager on the
		// same prefs file must read that best back.
		ScoreManager.Instance.IncreaseScore(1f, null);
		int best = ScoreManager.Instance.MaxScore;
		Assert.Equal((int)Score, best);
		EngineHost.PrefsFile = prefs;
		Assert.Equal(best, new ScoreManager().MaxScore);

		// Both objects are inactive while the field is set, so activation runs the component with
		// the threshold in place; only the one needing more than the best deactivates itself.
		GameObject reached = new GameObject("Reached");
		reached.SetActive(false);
		reached.AddComponent<DismissIfNoScore>().minMaxScoreToShow = best;
		GameObject beyond = new GameObject("Beyond");
		beyond.SetActive(false);
		beyond.AddComponent<DismissIfNoScore>().minMaxScoreToShow = best + 1;
		reached.SetActive(true);
		beyond.SetActive(true);
		Assert.True(reached.activeSelf);
		Assert.False(beyond.activeSelf);
	}

	/// <summary>
	/// Puts a zero-gravity runner with a collider under the loaded camera and returns its
	/// DisableNormalMode; the tests below expect adding that component to detach the runner and
	/// switch off the camera controller and its colliders.
	/// </summary>
	private static DisableNormalMode GroundRun() {
		GameObject runner = EngineHost.Child(GameScene.Load(), "Runner", Vector3.zero);
		runner.AddComponent<Rigidbody2D>().gravityScale = 0f;
		runner.AddComponent<BoxCollider2D>();
		return runner.AddComponent<DisableNormalMode>();
	}

	[Fact]
	public void GroundRunTakesOverTheCameraFollowsAndTapsPushForward() {
		float score = Score;
		GameObject runner = GroundRun().gameObject;
		GameObject camera = UnityEngine.Camera.main.gameObject;
		Assert.False(camera.GetComponent<CameraController>().enabled);
		Assert.DoesNotContain(camera.GetComponents<BoxCollider2D>(), c => c.enabled);
		Assert.Null(runner.transform.parent);
		// Taking over adds 100 points at once.
		Assert.Equal(score + 100f, Score);

		EngineHost.Run(60);
		// After 60 frames the camera should be about one unit ahead of the runner, with its first
		// child behind the runner.
		float offset = camera.transform.position.x - runner.transform.position.x;
		Assert.InRange(offset, 0.9f, 1.1f);
		Assert.True(camera.transform.GetChild(0).position.x < runner.transform.position.x);

		Tap();
		EngineHost.Step();
		Assert.True(runner.GetComponent<Rigidbody2D>().velocity.x > 0f);
	}

	[Theory]
	[InlineData(30f, 3f)]
	[InlineData(-10f, 1f)]
	public void OnTheFloorATapJumpsAndTheRunnerIsPushedHarderUphill(float tilt, float multiplier) {
		DisableNormalMode mode = GroundRun();
		Rigidbody2D body = mode.GetComponent<Rigidbody2D>();
		GameObject floor = new GameObject("Floor");
		floor.transform.position = body.position;
		floor.transform.rotation = Quaternion.Euler(0f, 0f, tilt);
		floor.AddComponent<BoxCollider2D>();
		// Two steps let the runner land on the floor before speed is sampled; the third step's
		// gain must be forceX × multiplier × step, so a 30° floor pushes three times as hard as a
		// -10° one.
		EngineHost.Step();
		EngineHost.Step();
		float speed = body.velocity.x;
		EngineHost.Step();
		Assert.Equal(mode.forceX * multiplier * EngineHost.step, body.velocity.x - speed, 3);

		float score = Score;
		Tap();
		EngineHost.Run(2);
		Assert.True(body.velocity.y > 0f);
		Assert.Equal(score + 1f, Score);
	}

	[Theory]
	[InlineData(40f, "<UP_AND_DOWN_ACHIEVEMENT_ID>", "<SLIDE_TOBOGGAN_ACHIEVEMENT_ID>")]
	[InlineData(-40f, "<SLIDE_TOBOGGAN_ACHIEVEMENT_ID>", "<UP_AND_DOWN_ACHIEVEMENT_ID>")]
	public void SlidingFasterAlongACableScoresAndTheTiltUnlocksItsAchievement(float tilt, string unlocked, string notUnlocked) {
		SignInWithout(unlocked, notUnlocked);
		Rigidbody2D body = Body(Constants.MAIN_CAMERA_NAME, Vector2.zero).GetComponent<Rigidbody2D>();
		GameObject cable = new GameObject("Cable");
		cable.transform.rotation = Quaternion.Euler(0f, 0f, tilt);
		cable.AddComponent<BoxCollider2D>();
		cable.AddComponent<CountCollision>().name = Constants.MAIN_CAMERA_NAME;
		CountCollision.FlyAndDie = true;
		float score = Score;
		// A push on every step makes each contact faster than the last.
		for (int i = 0; i < 4; i++) {
			body.AddForce(new Vector2(1f, 0f));
			EngineHost.Step();
		}
		// Enter, a first stay that only notes the speed, then two faster stays.
		Assert.Equal(score + 2f, Score);
		// FlyAndDie was set beforehand so the slide is seen to clear it; the sign of the tilt
		// picks which achievement reaches 100.
		Assert.False(CountCollision.FlyAndDie);
		Assert.Equal(100d, Games.progress[unlocked]);
		Assert.False(Games.progress.ContainsKey(notUnlocked));
	}
}
