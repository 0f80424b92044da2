/*
 * Shared base for the scene tests: each constructor points PlayerPrefs at a fresh temp file,
 * starts a new scene and leaves the games service signed out. The helpers build bodies and
 * cameras, take pooled objects, simulate taps and holds, and read state from the singletons.
 * Parallel runs are turned off for the assembly because every test goes through the same static
 * EngineHost and singletons.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts signed out in a new scene with PlayerPrefs of its own; singletons live on.
public abstract class SceneTest {
	/// <summary>
	/// A new temp file per test instance keeps saved values from carrying over between tests.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();

	protected SceneTest() {
		EngineHost.PrefsFile = prefs;
		EngineHost.NewScene();
		MMAGPSManager.Instance.Initialization();
		// The user object outlives the scene, so its refusal flag is reset before signing out.
		User.refuse = false;
		MMAGPSManager.Instance.SignOut();
	}

	protected static PlayGamesPlatform Games {
		get { return PlayGamesPlatform.Instance; }
	}

	protected static PlayGamesLocalUser User {
		get { return (PlayGamesLocalUser)Games.localUser; }
	}

	protected static float Score {
		get { return ScoreManager.Instance.Score; }
	}

	// Signed in, with no record yet of these achievements.
	protected static void SignInWithout(params string[] achievements) {
		// The ids are removed after signing in, so any entry found later was written during the
		// test.
		MMAGPSManager.Instance.SignIn(null);
		foreach (string id in achievements) {
			Games.progress.Remove(id);
		}
	}

	protected static GameObject Camera() {
		GameObject camera = new GameObject(Constants.MAIN_CAMERA_NAME);
		camera.AddComponent<Camera>();
		return camera;
	}

	protected static GameObject Body(string name, Vector2 position) {
		GameObject body = new GameObject(name);
		body.transform.position = position;
		// Zero gravity keeps a body where it was placed until a test pushes it.
		body.AddComponent<Rigidbody2D>().gravityScale = 0f;
		body.AddComponent<BoxCollider2D>();
		return body;
	}

	protected static Karma Take(string path, float x, float y) {
		Karma karma = GameObjectGeneratorManager.Instance.InstantiateGameObject(path, UnityEngine.Camera.main.transform, new Vector3(x, y, 0f));
		// Marked in use so the pool won't hand the same object out again until a test clears the
		// flag.
		karma.ItsInUse = true;
		return karma;
	}

	protected static GameObject[] Active(string name) {
		return EngineHost.Objects().Where(o => o.name == name).ToArray();
	}

	protected static bool ParticlesPlaying(string name = "ParticlesCoins") {
		return Active(name).Any(o => o.GetComponent<ParticleSystem>().isPlaying);
	}

	protected static void Tap() {
		// Presses at the screen centre for exactly one frame, then releases.
		EngineHost.Press(new Vector3(EngineHost.screenWidth / 2f, EngineHost.screenHeight / 2f, 0f));
		EngineHost.Step();
		EngineHost.Release();
	}

	protected static void Hold(Vector2 point, int frames) {
		for (int i = 0; i < frames; i++) {
			EngineHost.Press(EngineHost.ScreenPoint(point));
			EngineHost.Step();
		}
		EngineHost.Release();
	}

	// Long enough for the combo to start again at 1.
	protected static void WaitForComboEnd() {
		EngineHost.Run(70);
	}

	// What the action logs, errors too.
	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		TextWriter errors = Console.Error;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetError(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
			Console.SetError(errors);
		}
		return output.ToString();
	}
}
