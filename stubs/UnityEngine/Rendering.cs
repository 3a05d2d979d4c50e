// Stand-in for the Unity engine's camera and renderers. Nothing is drawn: the example prints
// what would show.
namespace UnityEngine {
	/// <summary>
	/// Orthographic only.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		/// <summary>
		/// These are settable fields that start at a fixed size here; in Unity, pixelWidth and
		/// pixelHeight are read-only and follow the screen.
		/// </summary>
		public int pixelWidth = 480, pixelHeight = 800;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject g in Engine.Active()) {
					Camera camera = g.GetComponent<Camera>();
					if (g.tag == "MainCamera" && camera) return camera;
				}
				return null;
			}
		}

		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth * 2 - 1) * orthographicSize * aspect,
					c.y + (p.y / pixelHeight * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * pixelWidth,
					((p.y - c.y) / orthographicSize + 1) / 2 * pixelHeight, p.z - c.z);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
	}

	public class Sprite : Object {
	}

	public class TextMesh : Component {
		public string text = "";
	}
}
