// Stand-in for the Unity engine's physics: sphere trigger colliders, the Rigidbody, and the 2D
// point raycast against box colliders that the buttons use. The engine's frame loop moves the
// bodies and raises OnTriggerEnter (Engine.cs).
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
	}

	/// <summary>
	/// The radius is in world units.
	/// </summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal bool OverlapPoint(Vector2 point) {
			Vector3 p = transform.FromWorld(point);
			return System.Math.Abs(p.x) <= size.x / 2 && System.Math.Abs(p.y) <= size.y / 2;
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator LayerMask(int value) {
			return new LayerMask { value = value };
		}

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D {
		/// <summary>
		/// Only the point test is made: the first box collider of an active object under origin,
		/// on a layer of the mask.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject g in Engine.Active()) {
				BoxCollider2D box = g.GetComponent<BoxCollider2D>();
				if (hit.collider == null && box && box.enabled && (layerMask & (1 << g.layer)) != 0 && box.OverlapPoint(origin))
					hit.collider = box;
			}
			return hit;
		}
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public float drag;
		Vector3 velocity, force;

		public void AddForce(Vector3 f) {
			force = force + f;
		}

		/// <summary>
		/// One physics step: gravity, the forces added since the last step, then drag.
		/// </summary>
		internal void Step(float dt) {
			if (useGravity) velocity.y -= 9.81f * dt;
			velocity = velocity + force * dt;
			force = new Vector3();
			velocity = velocity * System.Math.Max(0, 1 - drag * dt);
			if (velocity.x != 0 || velocity.y != 0 || velocity.z != 0)
				transform.position = transform.position + velocity * dt;
		}
	}
}
