// Stand-in for the game engine's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D,
// Physics2D): forces, gravity and axis-aligned boxes, with no collision response.
using System;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		private static readonly Vector2 gravity = new Vector2(0f, -9.81f);
		private Vector2 force;
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float angularVelocity;
		public float mass = 1f;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force) {
			this.force += force;
		}

		// One physics step: the forces added since the last one and gravity change the velocity,
		// which moves the body.
		internal void Move(float step) {
			velocity += force * (step / mass) + gravity * (gravityScale * step);
			force = Vector2.zero;
			position += velocity * step;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size {
			get { return new Vector2(1f, 1f); }
		}

		// The body it moves with: its own, or its nearest parent's.
		internal Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		internal bool Holds(Vector2 point) {
			Vector2 min, max;
			Box(out min, out max);
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}

		internal bool Overlaps(Collider2D other) {
			Vector2 min, max, otherMin, otherMax;
			Box(out min, out max);
			other.Box(out otherMin, out otherMax);
			return min.x <= otherMax.x && otherMin.x <= max.x && min.y <= otherMax.y && otherMin.y <= max.y;
		}

		private void Box(out Vector2 min, out Vector2 max) {
			Vector3 scale = transform.lossyScale;
			float sx = Math.Abs(scale.x);
			float sy = Math.Abs(scale.y);
			Vector3 position = transform.position;
			float cx = position.x + offset.x * sx;
			float cy = position.y + offset.y * sy;
			min = new Vector2(cx - Size.x * sx / 2f, cy - Size.y * sy / 2f);
			max = new Vector2(cx + Size.x * sx / 2f, cy + Size.y * sy / 2f);
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Size {
			get { return size; }
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public Rigidbody2D rigidbody;

		internal Collision2D(Collider2D other) {
			gameObject = other.gameObject;
			rigidbody = other.attachedRigidbody;
		}
	}

	public class Physics2D {
		/// <summary>
		/// The first enabled collider on an active object whose box holds the point.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point) {
			return Scene.Colliders().FirstOrDefault(c => c.Holds(point));
		}
	}
}
