// Stand-in for the Unity 4 player's loop: what the engine does around the game's scripts. Scenes
// are registered by name and built by the host; frames run the scripts' messages by reflection,
// in Unity's order; the host sets the input and sends the collision messages. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static bool building;
		internal static int frameCount;

		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static List<Coroutine> routines = new List<Coroutine> ();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo> ();
		static List<Touch> nextTouches = new List<Touch> ();
		static List<KeyCode> nextKeys = new List<KeyCode> ();
		static bool inFrame;
		static int pendingLevel = -1;
		static double fixedTime;
		static string prefsFile = "PlayerPrefs.txt";

		/// <summary>
		/// Set by Application.Quit: the host's loop ends.
		/// </summary>
		public static bool quit;

		/// <summary>
		/// The Horizontal axis; it holds until the host changes it.
		/// </summary>
		public static float horizontal;

		/// <summary>
		/// Where PlayerPrefs keeps its file; setting it reads the file anew at the next use.
		/// </summary>
		public static string prefsPath {
			get { return prefsFile; }
			set {
				prefsFile = value;
				PlayerPrefs.Forget ();
			}
		}

		public static IEnumerable<KeyValuePair<string, int>> prefs {
			get { return PlayerPrefs.Values; }
		}

		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		/// <summary>
		/// An object kept out of the scene, for Instantiate to copy.
		/// </summary>
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			prefab.isPrefab = true;
			return prefab;
		}

		/// <summary>
		/// The loaded scene's objects, active or not.
		/// </summary>
		public static List<GameObject> Scene ()
		{
			return objects.FindAll (o => o.InScene);
		}

		internal static List<GameObject> Active ()
		{
			return objects.FindAll (o => o.InScene && o.activeInHierarchy);
		}

		internal static int SceneIndex (string name)
		{
			return scenes.FindIndex (s => s.Key == name);
		}

		/// <summary>
		/// Takes effect at the end of the frame, or at once outside a frame.
		/// </summary>
		internal static void LoadLevel (int index, string label)
		{
			if (index < 0 || index >= scenes.Count) {
				Debug.LogError ("Level '" + label + "' couldn't be loaded because it is not registered.");
			} else if (inFrame) {
				pendingLevel = index;
			} else {
				Load (index);
			}
		}

		static void Load (int index)
		{
			foreach (Behaviour b in Live ()) {
				Call (b, "OnDisable");
			}
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			scenes[index].Value ();
			building = false;
			foreach (GameObject o in Active ()) {
				foreach (Behaviour b in o.GetComponents<Behaviour> ()) {
					if (!b.awoken && o.activeInHierarchy) {
						Awake (b);
					}
				}
			}
			// In Unity the scene's Starts run before any input, hit or load reaches it.
			StartFresh ();
		}

		/// <summary>
		/// Awake, enabled behaviours on active objects of the scene.
		/// </summary>
		static List<Behaviour> Live ()
		{
			List<Behaviour> live = new List<Behaviour> ();
			foreach (GameObject o in Active ()) {
				foreach (Component c in o.components) {
					Behaviour b = c as Behaviour;
					if (b != null && b.awoken && b.enabled) {
						live.Add (b);
					}
				}
			}
			return live;
		}

		internal static void Awake (Behaviour b)
		{
			b.awoken = true;
			Call (b, "Awake");
		}

		internal static void Call (Behaviour b, string method)
		{
			Invoke (b, method, new object[0]);
		}

		internal static void Call (Behaviour b, string method, object value)
		{
			if (!Invoke (b, method, new object[] { value })) {
				Invoke (b, method, new object[0]);
			}
		}

		/// <summary>
		/// Runs the script's own method of that name, public or not; an exception is logged, as
		/// Unity does, and the frame goes on.
		/// </summary>
		static bool Invoke (Behaviour b, string name, object[] args)
		{
			Tuple<Type, string, int> key = Tuple.Create (b.GetType (), name, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				method = Array.Find (key.Item1.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					m => m.Name == name && m.GetParameters ().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + " in " + key.Item1.Name + "." + name + ": " + e.InnerException.Message);
			}
			return true;
		}

		/// <summary>
		/// Copies an object with its children and components into the scene; references between
		/// them point at the copies. The copy's Awake runs at once.
		/// </summary>
		internal static GameObject Copy (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values) {
				for (Type t = o.GetType (); o is Component && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue (o) as Object;
						if (value != null && map.ContainsKey (value)) {
							f.SetValue (o, map[value]);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building) {
				foreach (Behaviour b in copy.LiveBehaviours ()) {
					Awake (b);
				}
			}
			return copy;
		}

		static GameObject CopyTree (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			Transform t = copy.transform;
			t.SetParent (parent);
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = t;
			foreach (Component c in original.components.GetRange (1, original.components.Count - 1)) {
				Component clone = (Component)c.Clone ();
				clone.gameObject = copy;
				if (clone is Behaviour) {
					((Behaviour)clone).awoken = ((Behaviour)clone).started = false;
				}
				copy.components.Add (clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children) {
				CopyTree (child.gameObject, t, map);
			}
			return copy;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c)
		{
			c.steppedAt = frameCount;
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e.GetType ().Name + " in a coroutine of " + c.owner.GetType ().Name + ": " + e.Message);
			}
			if (!more) {
				routines.Remove (c);
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) {
				c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
			}
		}

		/// <summary>
		/// After Update: coroutines that wait a frame or for seconds; after LateUpdate: those
		/// that wait for the end of the frame. A coroutine stops with its object.
		/// </summary>
		static void Resume (bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray ()) {
				GameObject o = c.owner.gameObject;
				if (!o.InScene || !o.activeInHierarchy) {
					routines.Remove (c);
				} else if (endOfFrame == c.wait is WaitForEndOfFrame && (endOfFrame || c.steppedAt < frameCount)
					&& !(c.wait is WaitForSeconds && Time.time < c.until)) {
					Step (c);
				}
			}
		}

		public static void AddTouch (int fingerId, TouchPhase phase, Vector2 position, Vector2 deltaPosition)
		{
			nextTouches.Add (new Touch { fingerId = fingerId, phase = phase, position = position, deltaPosition = deltaPosition });
		}

		public static void PressKey (KeyCode key)
		{
			nextKeys.Add (key);
		}

		/// <summary>
		/// A's collider meets B's: a trigger B gets OnTriggerEnter; otherwise both get
		/// OnCollisionEnter with the other, one contact at B's position.
		/// </summary>
		public static void Hit (GameObject a, GameObject b)
		{
			Collider collider = b.GetComponent<Collider> ();
			if (collider != null && collider.isTrigger) {
				b.SendMessage ("OnTriggerEnter", a.GetComponent<Collider> ());
				return;
			}
			ContactPoint contact = new ContactPoint { point = b.transform.position };
			b.SendMessage ("OnCollisionEnter", new Collision { gameObject = a, transform = a.transform, contacts = new[] { contact } });
			a.SendMessage ("OnCollisionEnter", new Collision { gameObject = b, transform = b.transform, contacts = new[] { contact } });
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++) {
				Frame ();
			}
		}

		/// <summary>
		/// One frame of 1/60 s: Start for new behaviours, fixed steps with physics, Update,
		/// LateUpdate, coroutines, then a pending level load.
		/// </summary>
		public static void Frame ()
		{
			frameCount++;
			inFrame = true;
			Time.frameDelta = Time.timeScale / 60f;
			Time.time += Time.frameDelta;
			Input.frameTouches = nextTouches;
			Input.frameKeys = nextKeys;
			nextTouches = new List<Touch> ();
			nextKeys = new List<KeyCode> ();

			StartFresh ();
			fixedTime += Time.frameDelta;
			while (Time.timeScale > 0f && fixedTime >= Time.fixedDeltaTime) {
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Each ("FixedUpdate");
				Simulate (Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			Each ("Update");
			Resume (false);
			Each ("LateUpdate");
			Resume (true);

			inFrame = false;
			Input.frameTouches.Clear ();
			Input.frameKeys.Clear ();
			if (pendingLevel >= 0) {
				int index = pendingLevel;
				pendingLevel = -1;
				Load (index);
			}
		}

		/// <summary>
		/// Start for behaviours that have not had it, then for those their Starts made.
		/// </summary>
		static void StartFresh ()
		{
			for (List<Behaviour> fresh = Fresh (); fresh.Count > 0; fresh = Fresh ()) {
				foreach (Behaviour b in fresh) {
					if (b.gameObject.activeInHierarchy) {
						b.started = true;
						Call (b, "Start");
					}
				}
			}
		}

		static List<Behaviour> Fresh ()
		{
			return Live ().FindAll (b => !b.started);
		}

		static void Each (string method)
		{
			foreach (Behaviour b in Live ()) {
				if (b.started && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy) {
					Call (b, method);
				}
			}
		}

		static void Simulate (float step)
		{
			foreach (GameObject o in Active ()) {
				Rigidbody body = o.GetComponent<Rigidbody> ();
				if (body != null) {
					if (!body.isKinematic) {
						body.velocity = body.velocity + (body.force / body.mass + new Vector3 (0f, -9.81f, 0f)) * step;
						body.position = body.position + body.velocity * step;
					}
					body.force = Vector3.zero;
				}
			}
		}
	}
}
