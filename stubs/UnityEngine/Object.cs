// Stand-in for Unity 4's engine (UnityEngine): objects, components, transforms and behaviours, as
// far as the game's scripts and the host call them. Not Unity's code; written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// False for null and for a destroyed object, as `if (!hudController)` expects.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here: a component passed in fails the cast, whereas
			// Unity copies that component's whole object and returns the copy's component.
			GameObject source = (GameObject)original;
			return Host.Copy (source, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Copy ((GameObject)original, position, rotation);
		}

		internal object Clone ()
		{
			return MemberwiseClone ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";

		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool isPrefab;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// A prefab, and every child of one, stays out of the scene: never found, never updated.
		/// </summary>
		internal bool InScene {
			get {
				Transform root = transform;
				while (root.parent != null) {
					root = root.parent;
				}
				return !destroyed && !root.gameObject.isPrefab;
			}
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && !Host.building && InScene && activeInHierarchy) {
				Host.Awake (behaviour);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.FindAll (c => c is T).ConvertAll (c => (T)c).ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// This object's components and those of its active children, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject o in Tree (false)) {
				foreach (Component c in o.components) {
					if (c is T) {
						found.Add ((T)c);
					}
				}
			}
			return found.ToArray ();
		}

		internal List<GameObject> Tree (bool includeInactive)
		{
			List<GameObject> tree = new List<GameObject> { this };
			foreach (Transform child in transform.children) {
				if (includeInactive || child.gameObject.active) {
					tree.AddRange (child.gameObject.Tree (includeInactive));
				}
			}
			return tree;
		}

		internal List<Behaviour> LiveBehaviours ()
		{
			List<Behaviour> live = new List<Behaviour> ();
			foreach (GameObject o in Tree (true)) {
				if (o.activeInHierarchy) {
					foreach (Component c in o.components) {
						if (c is Behaviour) {
							live.Add ((Behaviour)c);
						}
					}
				}
			}
			return live;
		}

		/// <summary>
		/// Behaviours that go inactive get OnDisable; those that wake for the first time get Awake.
		/// </summary>
		public void SetActive (bool value)
		{
			List<Behaviour> before = LiveBehaviours ();
			active = value;
			if (Host.building || !InScene) {
				return;
			}
			List<Behaviour> after = LiveBehaviours ();
			foreach (Behaviour b in before) {
				if (!after.Contains (b) && b.awoken && b.enabled) {
					Host.Call (b, "OnDisable");
				}
			}
			foreach (Behaviour b in after) {
				if (!b.awoken) {
					Host.Awake (b);
				}
			}
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ()) {
				if (c is Behaviour) {
					Host.Call ((Behaviour)c, methodName, value);
				}
			}
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject o in Host.Active ()) {
				if (o.name == name) {
					return o;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// Any tag, defined or not, gives an empty array when no active object carries it;
			// Unity throws for a tag missing from its tag list.
			return Host.Active ().FindAll (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody> (); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public ParticleEmitter particleEmitter {
			get { return GetComponent<ParticleEmitter> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	/// <summary>
	/// Local position, rotation and scale under the parent; position and rotation are world values.
	/// Enumerating a transform gives its children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// A new parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity also adjusts localScale to keep the world scale; this setter keeps only
			// position and rotation, so moving under a scaled parent changes the object's world
			// scale.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent (value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent (Transform value)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add (this);
			}
		}

		Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 scale = parent.lossyScale;
					Vector3 p = Quaternion.Inverse (parent.rotation) * (value - parent.position);
					localPosition = new Vector3 (p.x / scale.x, p.y / scale.y, p.z / scale.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		/// <summary>
		/// A child by name, or a path of names such as "A/B"; inactive children are found too.
		/// </summary>
		public Transform Find (string path)
		{
			Transform current = this;
			foreach (string part in path.Split ('/')) {
				current = current.children.Find (c => c.name == part);
				if (current == null) {
					return null;
				}
			}
			return current;
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}

		public void Translate (Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}

		public void Rotate (Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler (eulerAngles);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}
	}

	/// <summary>
	/// A running coroutine: what it waits for, and since when.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int steppedAt;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component here, where Unity adds
		/// it alongside.
		/// </summary>
		public RequireComponent (Type type)
		{
		}
	}
}
