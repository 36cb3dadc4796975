// Stand-in for Unity 4's engine (UnityEngine): the built-in components and physics types that the
// game's scripts call. Nothing is drawn or heard, and there is no collision detection: the host
// sends the collision messages. Not Unity's code; written from the scripts' calls.

namespace UnityEngine
{
	/// <summary>
	/// Moved by the host after each fixed step, unless kinematic.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity = Vector3.zero;
		public bool isKinematic;

		internal Vector3 force = Vector3.zero;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce (Vector3 force)
		{
			this.force = this.force + force;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}

	public static class Physics
	{
		/// <summary>
		/// There is no geometry here, so a ray hits nothing.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			return false;
		}
	}

	/// <summary>
	/// Plays nothing; Play() records that it played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public Vector3 worldVelocity = Vector3.zero;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The active, enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject o in Host.Active ()) {
					Camera camera = o.GetComponent<Camera> ();
					if (camera != null && camera.enabled && o.tag == "MainCamera") {
						return camera;
					}
				}
				return null;
			}
		}

		public float pixelWidth {
			get { return Screen.width; }
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (transform.position, transform.rotation * new Vector3 (0f, 0f, 1f));
		}
	}

	public class TextMesh : Component
	{
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
