// Stand-in for the game engine's math types (Vector2, Vector3, Quaternion, Color, Mathf, Random,
// AnimationCurve and Keyframe), for a 2D game: rotations turn about z only.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0f, 0f); }
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator *(Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}

		public override string ToString() {
			return string.Format("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		/// <summary>
		/// The turn about z; x and y are not used in 2D.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) {
			// The x and y arguments are ignored, unlike Unity, which turns about all three axes; a
			// z of 90 gives (0, 0, 0.71, 0.71) in both.
			double half = z * Math.PI / 360.0;
			return new Quaternion(0f, 0f, (float)Math.Sin(half), (float)Math.Cos(half));
		}

		/// <summary>
		/// The angle about z, from 0 to 360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				float degrees = (float)(2.0 * Math.Atan2(z, w) * 180.0 / Math.PI);
				degrees %= 360f;
				return new Vector3(0f, 0f, degrees < 0f ? degrees + 360f : degrees);
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal Quaternion Inverse() {
			float norm = x * x + y * y + z * z + w * w;
			return new Quaternion(-x / norm, -y / norm, -z / norm, w / norm);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		/// <summary>
		/// The shortest turn from current to target, from -180 to 180.
		/// </summary>
		public static float DeltaAngle(float current, float target) {
			// A difference of exactly -180 stays -180 here, where Unity's DeltaAngle answers 180;
			// other results agree.
			float delta = (target - current) % 360f;
			if (delta > 180f) {
				delta -= 360f;
			} else if (delta < -180f) {
				delta += 360f;
			}
			return delta;
		}
	}

	public static class Random {
		private static readonly System.Random generator = new System.Random();

		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range(int min, int max) {
			return max > min ? generator.Next(min, max) : min;
		}
	}

	public struct Keyframe {
		public float time;
		public float value;

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	/// <summary>
	/// Linear between its keys, holding the end values outside them.
	/// </summary>
	public class AnimationCurve {
		private readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public float Evaluate(float time) {
			if (keys.Length == 0) {
				return 0f;
			}
			if (time <= keys[0].time) {
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe from = keys[i - 1];
					Keyframe to = keys[i];
					// Unity eases between keys made with Keyframe(time, value), whose tangents are
					// zero, instead of this straight line: for keys (0, 0.5) and (1, 0.9), time
					// 0.25 gives 0.6 here and 0.5625 in Unity, while the ends and the midpoint
					// agree.
					return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
