// Stand-in for the game engine's player loop: the scene's objects, messages sent by name,
// invokes, and one frame of physics, collisions and updates.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Scene {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		// Touching collider pairs of the last step; true where either is a trigger.
		private static Dictionary<Tuple<Collider2D, Collider2D>, bool> contacts = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();

		private class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time;
			public float rate;
		}

		internal static List<GameObject> Live() {
			return objects.Where(o => o.Live).ToList();
		}

		internal static List<Collider2D> Colliders() {
			return Live().SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// Calls the named method, private ones too, as the engine does; an exception is logged and
		/// the frame goes on.
		/// </summary>
		internal static void Send(Behaviour behaviour, string message, object argument = null) {
			Type type = behaviour.GetType();
			var key = Tuple.Create(type, message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				}
				methods[key] = method;
			}
			if (method != null) {
				try {
					method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
				} catch (TargetInvocationException e) {
					Debug.LogError(e.InnerException);
				}
			}
		}

		// To the enabled behaviours of an active object.
		private static void SendAll(GameObject target, string message, object argument) {
			foreach (Behaviour behaviour in target.GetComponents<MonoBehaviour>()) {
				if (behaviour.enabled && target.Live) {
					Send(behaviour, message, argument);
				}
			}
		}

		/// <summary>
		/// OnEnable or OnDisable for an object that was switched, and its active children.
		/// </summary>
		internal static void Switch(GameObject target, bool on) {
			if (!on) {
				// Switched off, its colliders leave their contacts, so that a new touch enters again.
				foreach (var pair in contacts.Keys.Where(p => p.Item1.gameObject == target || p.Item2.gameObject == target).ToList()) {
					contacts.Remove(pair);
				}
			}
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
				if (behaviour.enabled && target.activeInHierarchy == on) {
					Send(behaviour, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in target.transform.children.ToList()) {
				if (child.gameObject.activeSelf && target.activeInHierarchy == on) {
					Switch(child.gameObject, on);
				}
			}
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay, float rate) {
			invocations.Add(new Invocation { target = target, method = method, time = Time.time + delay, rate = rate });
		}

		internal static bool Scheduled(MonoBehaviour target, string method) {
			return invocations.Exists(i => i.target == target && i.method == method);
		}

		internal static void Cancel(MonoBehaviour target) {
			invocations.RemoveAll(i => i.target == target);
		}

		internal static void Frame(float step) {
			Time.frameCount++;
			Time.deltaTime = step;
			Time.time += step;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			Run("FixedUpdate");
			foreach (Rigidbody2D body in Live().SelectMany(o => o.GetComponents<Rigidbody2D>()).ToList()) {
				body.Move(step);
			}
			Collide();
			Run("Update");
			foreach (Invocation due in invocations.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList()) {
				if (invocations.Contains(due)) {
					if (due.rate > 0f) {
						due.time += due.rate;
					} else {
						invocations.Remove(due);
					}
					Send(due.target, due.method);
				}
			}
			Input.pressed = false;
			Input.keys.Clear();
		}

		private static List<MonoBehaviour> Behaviours() {
			return Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		// Each behaviour is checked again when its turn comes, since earlier ones may switch it off.
		private static void Run(string message) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.enabled && behaviour.gameObject.Live) {
					Send(behaviour, message);
				}
			}
		}

		/// <summary>
		/// Overlapping boxes of different bodies give trigger enter, or collision enter, stay and
		/// exit, to both objects.
		/// </summary>
		private static void Collide() {
			List<Collider2D> colliders = Colliders();
			var touching = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					if (a.attachedRigidbody != b.attachedRigidbody && a.Overlaps(b)) {
						touching[Tuple.Create(a, b)] = a.isTrigger || b.isTrigger;
					}
				}
			}
			var previous = contacts;
			contacts = touching;
			foreach (var pair in touching.ToList()) {
				if (!contacts.ContainsKey(pair.Key)) {
					continue;
				}
				if (!pair.Value) {
					Touch(pair.Key, previous.ContainsKey(pair.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
				} else if (!previous.ContainsKey(pair.Key)) {
					Touch(pair.Key, "OnTriggerEnter2D");
				}
			}
			foreach (var pair in previous) {
				if (!pair.Value && !touching.ContainsKey(pair.Key)) {
					Touch(pair.Key, "OnCollisionExit2D");
				}
			}
		}

		private static void Touch(Tuple<Collider2D, Collider2D> pair, string message) {
			bool trigger = message == "OnTriggerEnter2D";
			SendAll(pair.Item1.gameObject, message, trigger ? (object)pair.Item2 : new Collision2D(pair.Item2));
			SendAll(pair.Item2.gameObject, message, trigger ? (object)pair.Item1 : new Collision2D(pair.Item1));
		}

		internal static void Clear() {
			foreach (GameObject o in objects) {
				o.destroyed = true;
			}
			objects.Clear();
			invocations.Clear();
			contacts.Clear();
		}
	}
}
