// Stand-in for Unity 4's engine (UnityEngine): time, input, screen, levels, saved preferences,
// resources and the log, as the game's scripts call them. The host sets the input and the screen.
// Not Unity's code; written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// A frame is 1/60 of a real second; deltaTime is that times timeScale, or the fixed step
	/// inside FixedUpdate. realtimeSinceStartup counts frames, not the wall clock.
	/// </summary>
	public static class Time
	{
		static float fixedStep = 0.02f;
		internal static float frameDelta, time;
		internal static bool inFixedStep;

		public static float timeScale = 1f;
		public static float maximumDeltaTime = 1f / 3f;

		public static float deltaTime {
			get { return inFixedStep ? fixedStep : frameDelta; }
		}

		/// <summary>
		/// As in Unity, never set below 0.0001.
		/// </summary>
		public static float fixedDeltaTime {
			get { return fixedStep; }
			set { fixedStep = Math.Max (value, 0.0001f); }
		}

		public static float realtimeSinceStartup {
			get { return Host.frameCount / 60f; }
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public enum KeyCode
	{
		None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>
	/// What the host set for this frame: touches, keys pressed, and the Horizontal axis.
	/// </summary>
	public static class Input
	{
		internal static List<Touch> frameTouches = new List<Touch> ();
		internal static List<KeyCode> frameKeys = new List<KeyCode> ();

		public static Touch[] touches {
			get { return frameTouches.ToArray (); }
		}

		public static bool anyKeyDown {
			get { return frameKeys.Count > 0; }
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return frameKeys.Contains (key);
		}

		/// <summary>
		/// By Unity's key name, such as "space" or "r".
		/// </summary>
		public static bool GetKeyDown (string name)
		{
			KeyCode key;
			return Enum.TryParse (name, true, out key) && GetKeyDown (key);
		}

		public static float GetAxis (string axisName)
		{
			return axisName == "Horizontal" ? Host.horizontal : 0f;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	/// <summary>
	/// Levels are the scenes the host registered, by name or by index in registration order.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (string name)
		{
			Host.LoadLevel (Host.SceneIndex (name), name);
		}

		public static void LoadLevel (int index)
		{
			Host.LoadLevel (index, index.ToString ());
		}

		public static bool CanStreamedLevelBeLoaded (string levelName)
		{
			return Host.SceneIndex (levelName) >= 0;
		}

		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	/// <summary>
	/// Ints kept in memory, read at first use from a plain key=value file and written back on
	/// each SetInt. Host.prefsPath says where the file is.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		internal static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (Host.prefsPath)) {
						foreach (string line in File.ReadAllLines (Host.prefsPath)) {
							int split = line.IndexOf ('=');
							if (split > 0) {
								values[line.Substring (0, split)] = int.Parse (line.Substring (split + 1));
							}
						}
					}
				}
				return values;
			}
		}

		internal static void Forget ()
		{
			values = null;
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values[key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in Values) {
				lines.Add (pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines (Host.prefsPath, lines);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// "Story/X" gives the text of Resources/Story/X.txt beside the game's assembly, or null.
		/// </summary>
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists (file)) {
				return null;
			}
			TextAsset asset = new TextAsset { text = File.ReadAllText (file) };
			asset.name = Path.GetFileName (path);
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}
}
