// Host side of the engine stand-in: what the engine's player does around the scripts (a new scene,
// prefabs, frames, the screen, the mouse and the keys). The example and the tests call it; the game
// never does.
using System.Collections.Generic;

namespace UnityEngine {
	public static class EngineHost {
		public static int screenWidth = 1280;
		public static int screenHeight = 720;
		public static float step = 1f / 60f;

		public static bool QuitRequested {
			get { return Application.quit; }
		}

		/// <summary>
		/// Where PlayerPrefs are kept; naming it reads them again, as a new start would.
		/// </summary>
		public static string PrefsFile {
			set {
				PlayerPrefs.file = value;
				PlayerPrefs.values = null;
			}
		}

		/// <summary>
		/// Destroys every object of the scene and clears invokes, contacts, input and the quit
		/// request. The clock runs on, as the engine's does across scene loads.
		/// </summary>
		public static void NewScene() {
			Scene.Clear();
			Release();
			Input.pressed = false;
			Input.keys.Clear();
			Application.quit = false;
		}

		/// <summary>
		/// A prefab registered under its Resources path: kept out of the scene, so nothing runs on it.
		/// </summary>
		public static GameObject Prefab(string path) {
			GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
			Scene.prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>
		/// A child at a local offset; in the scene only if its parent is.
		/// </summary>
		public static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
			GameObject child = new GameObject(name, parent.inScene);
			child.transform.parent = parent.transform;
			child.transform.SetLocalPosition(localPosition);
			return child;
		}

		/// <summary>
		/// The active objects of the scene.
		/// </summary>
		public static List<GameObject> Objects() {
			return Scene.Live();
		}

		public static void Step() {
			Scene.Frame(step);
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames && !QuitRequested; i++) {
				Step();
			}
		}

		/// <summary>
		/// Presses, or keeps holding, the mouse at a pixel; the press counts in the next frame.
		/// </summary>
		public static void Press(Vector3 pixel) {
			Input.mousePosition = pixel;
			Input.pressed |= !Input.held;
			Input.held = true;
		}

		public static void Release() {
			Input.held = false;
		}

		public static void Key(string name) {
			Input.keys.Add(name);
		}

		/// <summary>
		/// The pixel under a world point in the main camera's view.
		/// </summary>
		public static Vector3 ScreenPoint(Vector2 world) {
			Camera camera = Camera.main;
			Vector3 center = camera.transform.position;
			float halfHeight = camera.orthographicSize;
			return new Vector3(
				((world.x - center.x) / (2f * halfHeight * camera.aspect) + 0.5f) * screenWidth,
				((world.y - center.y) / (2f * halfHeight) + 0.5f) * screenHeight,
				0f);
		}
	}
}
