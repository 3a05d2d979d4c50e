// Stand-in for the Unity engine's own player loop, the host's part: the scene's root objects and
// one frame at a time of Start, physics, Update and the destruction of objects.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> roots = new List<GameObject>();
		public static bool quit;
		internal static List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The objects active in the scene, parents before their children.
		/// </summary>
		public static List<GameObject> Active() {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in roots.ToArray()) Collect(g, found);
			return found;
		}

		static void Collect(GameObject g, List<GameObject> found) {
			if (!g.active || g.destroyed) return;
			found.Add(g);
			foreach (Transform child in g.transform.children.ToArray()) Collect(child.gameObject, found);
		}

		/// <summary>
		/// Start on the scripts not started yet, a physics step, then Update on the started ones
		/// still active; destroyed objects leave and the input of the frame is cleared.
		/// </summary>
		public static void Frame() {
			foreach (MonoBehaviour m in Scripts())
				if (!m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					Call(m, "Start");
				}
			Physics();
			foreach (MonoBehaviour m in Scripts())
				if (m.started && m.enabled && m.gameObject.activeInHierarchy) Call(m, "Update");
			foreach (Object o in doomed) Remove(o);
			doomed.Clear();
			Input.Clear();
		}

		static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject g in Active())
				foreach (Component c in g.components)
					if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			return scripts;
		}

		static void Call(Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>
		/// Moves the bodies, then raises OnTriggerEnter on both objects when a trigger starts
		/// touching another sphere.
		/// </summary>
		static void Physics() {
			List<SphereCollider> spheres = new List<SphereCollider>();
			foreach (GameObject g in Active()) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body) body.Step(Time.deltaTime);
				SphereCollider sphere = g.GetComponent<SphereCollider>();
				if (sphere) spheres.Add(sphere);
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++) {
					SphereCollider a = spheres[i], b = spheres[j];
					Vector3 d = a.transform.position - b.transform.position;
					if ((a.isTrigger || b.isTrigger) && d.x * d.x + d.y * d.y + d.z * d.z < (a.radius + b.radius) * (a.radius + b.radius)) {
						now.Add((a, b));
						if (touching.Contains((a, b))) continue;
						foreach (Component c in a.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", b);
						foreach (Component c in b.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", a);
					}
				}
			touching = now;
		}

		static void Remove(Object o) {
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g == null) {
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			roots.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
		}
	}
}
