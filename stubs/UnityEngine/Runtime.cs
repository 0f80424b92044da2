// Stand-in for the game engine's runtime services (Time, Input, Application, PlayerPrefs, Debug,
// Resources) and its social API (Social, ISocialPlatform, ILocalUser).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input {
		internal static bool held;
		internal static bool pressed;
		internal static readonly HashSet<string> keys = new HashSet<string>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKeyDown {
			get { return pressed || keys.Count > 0; }
		}

		public static bool GetKeyDown(string name) {
			return keys.Contains(name);
		}

		/// <summary>
		/// Only button 0 can ever be down in this stub, whereas Unity tracks each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && pressed;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && held;
		}
	}

	public enum RuntimePlatform {
		LinuxPlayer,
		Android
	}

	public static class Application {
		internal static bool quit;

		public static int targetFrameRate { get; set; }

		/// <summary>
		/// Always LinuxPlayer in this stub, whereas Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		// Tells the host to stop.
		public static void Quit() {
			quit = true;
		}
	}

	/// <summary>
	/// Ints kept in memory and in a small text file, so that a second start sees what the first saved.
	/// </summary>
	public static class PlayerPrefs {
		internal static string file = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}

		private static Dictionary<string, int> Values() {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						int split = line.LastIndexOf('=');
						values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
					}
				}
			}
			return values;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>
		/// The prefab that the host registered under path, or null.
		/// </summary>
		public static Object Load(string path) {
			GameObject prefab;
			return Scene.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}

		public static T Load<T>(string path) where T : Object {
			GameObject prefab = (GameObject)Load(path);
			return prefab == null ? null : prefab as T ?? prefab.GetComponent<T>();
		}
	}

	/// <summary>
	/// Forwards to the active social platform.
	/// </summary>
	public static class Social {
		/// <summary>
		/// Null until something sets it in this stub, so the members below throw; Unity's
		/// Social.Active supplies a default platform when none was set.
		/// </summary>
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
