// Stand-in for the game engine's object model (UnityEngine's Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform): a plain scene of objects and components, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private static int lastId;
		private readonly int id = ++lastId;
		private string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool Destroyed {
			get { return false; }
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.Destroyed;
			bool bNull = ReferenceEquals(b, null) || b.Destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode() {
			return id;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		/// <summary>
		/// Clones the object's whole hierarchy with every component field; references into the
		/// original point to the clone's counterparts. The clone joins the scene and is enabled.
		/// </summary>
		public static Object Instantiate(Object original) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = source.CloneTree(null, map);
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			foreach (Object copy in map.Values) {
				if (copy is Component && !(copy is Transform)) {
					Remap(copy, map);
				}
			}
			if (clone.Live) {
				Scene.Switch(clone, true);
			}
			return map[original];
		}

		private static void Remap(object target, Dictionary<Object, Object> map) {
			for (Type type = target.GetType(); type != typeof(Object); type = type.BaseType) {
				// All instance fields, private ones included, are carried over from the
				// MemberwiseClone copy, whereas Unity copies only serialized fields and leaves the
				// rest at their initializers. A field holding a dictionary or another non-list
				// object stays shared between the original and the clone.
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(target);
					if (value is IList) {
						// Lists and arrays are copied, as the engine serializes them.
						IList list = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
						for (int i = 0; i < list.Count; i++) {
							list[i] = Mapped(list[i], map);
						}
						value = list;
					}
					field.SetValue(target, Mapped(value, map));
				}
			}
		}

		private static object Mapped(object value, Dictionary<Object, Object> map) {
			Object mapped;
			return value is Object && map.TryGetValue((Object)value, out mapped) ? mapped : value;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Scene.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool destroyed;
		private bool active = true;
		private readonly Transform transformMine;

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			if (inScene) {
				Scene.objects.Add(this);
			}
			transformMine = AddComponent<Transform>();
		}

		internal override bool Destroyed {
			get { return destroyed; }
		}

		public Transform transform {
			get { return transformMine; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// In the scene, not destroyed and active: what gets messages, Find and physics.
		internal bool Live {
			get { return inScene && !destroyed && activeInHierarchy; }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (inScene && !destroyed && was != activeInHierarchy) {
				Scene.Switch(this, value);
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.owner = this;
			components.Add(component);
			Behaviour behaviour = component as Behaviour;
			// Only OnEnable is sent when a behaviour is added, while Unity calls Awake before it.
			if (behaviour != null && Live) {
				Scene.Send(behaviour, "OnEnable");
			}
			return component;
		}

		public static GameObject Find(string name) {
			// A name containing '/' is compared as plain text here, unlike Unity, which reads it
			// as a path down the hierarchy.
			return Scene.Live().FirstOrDefault(o => o.name == name);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			GameObject clone = new GameObject(name, true);
			clone.active = active;
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.parent = parent;
			clone.transform.CopyLocal(transform);
			foreach (Component component in components) {
				if (!(component is Transform)) {
					Component copy = component.Copy();
					copy.owner = clone;
					clone.components.Add(copy);
					map[component] = copy;
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.CloneTree(clone.transform, map);
			}
			return clone;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		internal override bool Destroyed {
			get { return owner.destroyed; }
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return owner.GetComponents<T>();
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		private bool enabledMine = true;

		public bool enabled {
			get { return enabledMine; }
			set {
				if (enabledMine != value) {
					enabledMine = value;
					if (owner != null && owner.Live) {
						Scene.Send(this, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component Copy() {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time) {
			Scene.Schedule(this, methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Scene.Schedule(this, methodName, time, repeatRate);
		}

		public bool IsInvoking(string methodName) {
			return Scene.Scheduled(this, methodName);
		}

		public void CancelInvoke() {
			Scene.Cancel(this);
		}
	}

	/// <summary>
	/// 2D transform: a child's world position is its parent's position plus its local offset,
	/// scaled by the parent's scale and turned by the parent's z rotation.
	/// </summary>
	public class Transform : Component {
		private Vector3 localPosition;
		private Quaternion localRotation = Quaternion.identity;
		private Vector3 scale = new Vector3(1f, 1f, 1f);
		private Transform parentMine;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentMine == null ? localPosition : parentMine.TransformPoint(localPosition); }
			set { localPosition = parentMine == null ? value : parentMine.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentMine == null ? localRotation : parentMine.rotation * localRotation; }
			set { localRotation = parentMine == null ? value : parentMine.rotation.Inverse() * value; }
		}

		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}

		internal Vector3 lossyScale {
			get {
				Vector3 up = parentMine == null ? new Vector3(1f, 1f, 1f) : parentMine.lossyScale;
				return new Vector3(up.x * scale.x, up.y * scale.y, up.z * scale.z);
			}
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentMine; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentMine != null) {
					parentMine.children.Remove(this);
				}
				parentMine = value;
				if (value != null) {
					value.children.Add(this);
				}
				// Only the world position and rotation are kept; localScale is left as it was, so
				// under a scaled parent the world scale changes, where Unity adjusts localScale to
				// keep it.
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		internal void SetLocalPosition(Vector3 point) {
			localPosition = point;
		}

		internal void CopyLocal(Transform other) {
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			scale = other.scale;
		}

		private Vector3 TransformPoint(Vector3 point) {
			Vector3 s = lossyScale;
			return position + Turn(new Vector3(point.x * s.x, point.y * s.y, point.z * s.z), rotation.eulerAngles.z);
		}

		private Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 s = lossyScale;
			Vector3 local = Turn(point - position, -rotation.eulerAngles.z);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		private static Vector3 Turn(Vector3 v, float degrees) {
			double radians = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}
}
