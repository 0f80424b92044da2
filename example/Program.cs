// The start: plays the engine's part on the stand-ins. It loads the game's scene as the engine
// would, with blank placeholders for the art, and feeds the player's input from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene and the prefabs that the game loads by Resources path.
/// </summary>
public static class GameScene {

	/// <summary>
	/// Loads a new scene and answers the camera body.
	/// </summary>
	public static GameObject Load() {
		EngineHost.NewScene();
		RegisterPrefabs();

		GameObject camera = new GameObject(Constants.MAIN_CAMERA_NAME);
		camera.AddComponent<Camera>();
		Rigidbody2D body = camera.AddComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		// Light, so that the pushes carry.
		body.mass = 0.05f;
		camera.AddComponent<BoxCollider2D>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<BoxCollider2D>().isTrigger = true;
		camera.AddComponent<DisableCoin>();
		GameObject hulaHoop = EngineHost.Child(camera, "HulaHoop", Vector3.zero);
		camera.AddComponent<CameraController>().hulaHoopToRotate = hulaHoop.transform;
		camera.AddComponent<PlayerDie>();

		new GameObject("GameInit").AddComponent<GameInit>();
		new GameObject("CanvasMultipliers").AddComponent<Multiplier>();
		new GameObject("GooglePlus");
		new GameObject("Blogger");

		// The first cable, with its seed just ahead of the view.
		GameObject firstCable = new GameObject("Cable");
		firstCable.transform.position = new Vector3(9f, -2f, 0f);
		Seed(EngineHost.Child(firstCable, "CableSeed", Vector3.zero));
		return camera;
	}

	public static void RegisterPrefabs() {
		// A 1 wide cable from its position to its seed; CableGeneratorManager sets its width.
		GameObject cable = Pooled("Cable");
		cable.AddComponent<Cable>();
		cable.AddComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0f);
		cable.AddComponent<CountCollision>().name = Constants.MAIN_CAMERA_NAME;
		Seed(EngineHost.Child(cable, "CableSeed", new Vector3(1f, 0f, 0f)));

		GameObject post = Pooled(GameObjectGeneratorManager.PATH_POSTE);
		post.AddComponent<SpriteRenderer>();
		post.SetActive(false);

		GameObject coin = Pooled("Coin");
		coin.AddComponent<Rigidbody2D>();
		coin.AddComponent<BoxCollider2D>();
		coin.AddComponent<Coin>().body = coin;
		coin.AddComponent<DeleteIfOutside>();

		Rocket(GameObjectGeneratorManager.PATH_KARMA_ROCKET, true, -4f);
		Rocket(GameObjectGeneratorManager.PATH_FRIEND_ROCKET, false, 8f);
		Enemy(GameObjectGeneratorManager.PATH_BIRD);
		Enemy(GameObjectGeneratorManager.PATH_OWL);
		Enemy(GameObjectGeneratorManager.PATH_DRACO);

		GameObject fish = Mover(GameObjectGeneratorManager.PATH_FISH);
		fish.AddComponent<EnemyRocketBehaviour>();
		GameObject fishBody = EngineHost.Child(fish, "Fish", Vector3.zero);
		fishBody.AddComponent<BoxCollider2D>();
		fishBody.AddComponent<Call2DDie>();

		GameObject moustache = Pooled(GameObjectGeneratorManager.PATH_MOUSTACHE);
		// Floats where it spawns.
		moustache.AddComponent<Rigidbody2D>().gravityScale = 0f;
		moustache.AddComponent<Hover>();
		moustache.AddComponent<BoxCollider2D>();
		moustache.AddComponent<SpriteRenderer>();
		MoustacheCoinMovement movement = moustache.AddComponent<MoustacheCoinMovement>();
		movement.pathParticles = "ParticlesCoins";
		movement.forceMax = new Vector2(5f, 5f);
		moustache.AddComponent<MoustacheShowRocket>().time = 2f;

		Pooled(ParticlesCoinsManager.PARTICLE_COIN_PATH).AddComponent<ParticleSystem>();
		Pooled(ParticlesCoinsManager.PARTICLE_BUBBLE_FISH).AddComponent<ParticleSystem>();
		Pooled(GameObjectGeneratorManager.PATH_UI_MULTIPLIER).AddComponent<Text>();
		EngineHost.Prefab("MoustacheCoin").AddComponent<SpriteRenderer>();
	}

	private static GameObject Pooled(string path) {
		GameObject prefab = EngineHost.Prefab(path);
		prefab.AddComponent<Karma>();
		return prefab;
	}

	// A pooled body that floats and goes back to the pool when it leaves the view.
	private static GameObject Mover(string path) {
		GameObject prefab = Pooled(path);
		prefab.AddComponent<Rigidbody2D>().gravityScale = 0f;
		prefab.AddComponent<DeleteIfOutside>();
		return prefab;
	}

	private static void Rocket(string path, bool isEnemy, float speed) {
		GameObject rocket = Mover(path);
		rocket.AddComponent<BoxCollider2D>();
		rocket.AddComponent<EnemyRocketBehaviour>().isEnemy = isEnemy;
		rocket.AddComponent<Flight>().speed = speed;
	}

	// A container whose child is tapped to kill it; birds and owls wait on the ground before the run.
	private static void Enemy(string path) {
		GameObject container = Mover(path);
		GameObject enemy = EngineHost.Child(container, "Enemy", Vector3.zero);
		if (path != GameObjectGeneratorManager.PATH_DRACO) {
			EnemyBird bird = enemy.AddComponent<EnemyBird>();
			bird.force2D = new Vector2(-50f, 50f);
			bird.force2DOffset = new Vector2(20f, 20f);
			enemy.AddComponent<Animator>();
		}
		enemy.AddComponent<BoxCollider2D>();
		KillEnemy kill = enemy.AddComponent<KillEnemy>();
		kill.objectToKill = container;
		kill.pathParticles = "ParticlesCoins";
	}

	// Coins often, the rest now and then, all more often as the score grows.
	private static void Seed(GameObject seed) {
		seed.AddComponent<SpriteRenderer>();
		CableSeed cableSeed = seed.AddComponent<CableSeed>();
		cableSeed.coinCurve = Curve(0.5f, 0.9f);
		cableSeed.badRocketCurve = Curve(0.05f, 0.3f);
		cableSeed.goodRocketCurve = Curve(0.05f, 0.2f);
		cableSeed.birdCurve = Curve(0.1f, 0.3f);
		cableSeed.owlCurve = Curve(0.05f, 0.3f);
		cableSeed.fishCurve = Curve(0.1f, 0.3f);
		cableSeed.moustacheCoinCurve = Curve(0.02f, 0.1f);
		cableSeed.dracoCurve = Curve(0.02f, 0.2f);
	}

	private static AnimationCurve Curve(float atStart, float atEnd) {
		return new AnimationCurve(new Keyframe(0f, atStart), new Keyframe(1f, atEnd));
	}
}

/// <summary>
/// The flight that the engine's rocket prefabs give: the body flies at speed along x each time it
/// is shown.
/// </summary>
public class Flight : MonoBehaviour {
	public float speed;

	void OnEnable() {
		GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0f);
	}
}

/// <summary>
/// Keeps a pushed body where it floats, as the engine's collision response would: the stand-in's
/// contacts last, and the pushes that they give would carry it away. A push moves it by one step.
/// </summary>
public class Hover : MonoBehaviour {

	void FixedUpdate() {
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}
}

public static class Program {
	private const string USAGE = "input: tap | hold X Y N | wait N | key NAME | signin | signout | achievements | leaderboards | look";

	public static void Main() {
		Rigidbody2D body = GameScene.Load().GetComponent<Rigidbody2D>();
		// The first frame starts the game (GameInit.Start).
		EngineHost.Step();
		Console.WriteLine(USAGE);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				Play(words);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine(USAGE);
			}
			Console.WriteLine(string.Format("frame {0} score {1} best {2} signed {3} body {4} velocity {5}",
				Time.frameCount, ScoreManager.Instance.Score, ScoreManager.Instance.MaxScore,
				MMAGPSManager.Instance.Signed, body.position, body.velocity));
		}
	}

	private static void Play(string[] words) {
		switch (words.Length == 0 ? "" : words[0]) {
		case "tap":
			EngineHost.Press(new Vector3(EngineHost.screenWidth / 2f, EngineHost.screenHeight / 2f, 0f));
			EngineHost.Step();
			EngineHost.Release();
			break;
		case "hold":
			Vector2 point = new Vector2(Number(words[1]), Number(words[2]));
			Rigidbody2D body = Camera.main.GetComponent<Rigidbody2D>();
			for (int i = int.Parse(words[3]); i > 0 && !EngineHost.QuitRequested; i--) {
				// The game reads the touch after the physics step has moved the camera body.
				EngineHost.Press(EngineHost.ScreenPoint(point + body.velocity * -EngineHost.step));
				EngineHost.Step();
			}
			EngineHost.Release();
			break;
		case "wait":
			EngineHost.Run(int.Parse(words[1]));
			break;
		case "key":
			EngineHost.Key(words[1]);
			EngineHost.Step();
			break;
		case "signin":
			MMAGPSManager.Instance.SignInIfPreferences(true, delegate (bool signed) {
				Console.WriteLine("signed in: " + signed);
			});
			break;
		case "signout":
			MMAGPSManager.Instance.SignOutPreferences();
			break;
		case "achievements":
			MMAGPSManager.Instance.ShowAchievements();
			break;
		case "leaderboards":
			MMAGPSManager.Instance.ShowLeaderBoards();
			break;
		case "look":
			foreach (GameObject o in EngineHost.Objects()) {
				Console.WriteLine("  " + o.name + " " + o.transform.position);
			}
			break;
		default:
			throw new FormatException();
		}
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
