// Stand-in for the Unity engine's scene objects: Object, Component, Behaviour, MonoBehaviour,
// GameObject and Transform. Transforms turn about z only, which is all the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object, as in the engine.
		/// </summary>
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		internal Object Copy() {
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.angle = 2f * (float)Math.Atan2(rotation.z, rotation.w) * 180f / (float)Math.PI;
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A new object stands at the root of the scene.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>
		/// Only sets the flag. Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		/// <summary>
		/// No Awake runs here. Unity calls Awake on a new script on an active object at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		/// <summary>
		/// Searches inactive children too, unlike Unity, which by default skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>
		/// The active object with this name, or null.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.Active())
				if (g.name == name) return g;
			return null;
		}

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.angle = transform.angle;
			foreach (Component c in components) {
				if (c is Transform) continue;
				// This is a shallow copy, so fields keep the original's arrays and references.
				// Unity copies serialized arrays and points references inside the prefab at the
				// clone.
				Component cc = (Component)c.Copy();
				cc.gameObject = copy;
				if (cc is MonoBehaviour) ((MonoBehaviour)cc).started = false;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// The turn about z in degrees, against the parent.
		/// </summary>
		internal float angle;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Setting the parent keeps the local position, scale and turn.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position instead, changing the local values.
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.ToWorld(localPosition); }
			set { localPosition = parent == null ? value : parent.FromWorld(value); }
		}

		public Vector3 localEulerAngles { get { return new Vector3(0, 0, angle); } }
		public Vector3 up { get { return Turn(new Vector3(0, 1, 0), WorldAngle()); } }
		public Vector3 right { get { return Turn(new Vector3(1, 0, 0), WorldAngle()); } }

		/// <summary>
		/// x and y are ignored here, while Unity turns about them too.
		/// </summary>
		public void Rotate(float x, float y, float z) {
			angle += z;
		}

		float WorldAngle() {
			return parent == null ? angle : angle + parent.WorldAngle();
		}

		internal Vector3 ToWorld(Vector3 p) {
			p = localPosition + Turn(new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z), angle);
			return parent == null ? p : parent.ToWorld(p);
		}

		internal Vector3 FromWorld(Vector3 p) {
			if (parent != null) p = parent.FromWorld(p);
			p = Turn(p - localPosition, -angle);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		static Vector3 Turn(Vector3 p, float degrees) {
			double a = degrees * Math.PI / 180.0;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			return new Vector3(p.x * c - p.y * s, p.x * s + p.y * c, p.z);
		}
	}
}
