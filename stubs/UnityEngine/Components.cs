// Stand-in for the game engine's camera, renderers, particles, animator, audio and UI text: they
// hold their settings; nothing is drawn or played.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject o in Scene.Live()) {
					Camera camera = o.GetComponent<Camera>();
					if (camera != null && camera.enabled) {
						return camera;
					}
				}
				return null;
			}
		}

		public float aspect {
			get { return (float)EngineHost.screenWidth / EngineHost.screenHeight; }
		}

		/// <summary>
		/// Maps a pixel of the screen into the orthographic view around the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 center = transform.position;
			return new Vector3(
				center.x + (point.x / EngineHost.screenWidth - 0.5f) * 2f * orthographicSize * aspect,
				center.y + (point.y / EngineHost.screenHeight - 0.5f) * 2f * orthographicSize,
				center.z + point.z);
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	/// <summary>
	/// Draws a 1 × 1 blank sprite, so its bounds are the object's scale.
	/// </summary>
	public class Renderer : Component {
		public string sortingLayerName = "Default";

		public Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				return new Bounds { size = new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z)) };
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1f, 1f, 1f);
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {
		public float speed = 1f;

		// Nothing is animated here.
		public void SetInteger(string name, int value) {
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		// What the host can read back: the clip of the latest one-shot.
		public AudioClip lastOneShot;

		public void PlayOneShot(AudioClip clip) {
			lastOneShot = clip;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
