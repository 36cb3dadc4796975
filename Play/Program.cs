// Play does the host's part that Unity would do for the game: it loads a scene (MainMenu, or the
// one named on the command line), then reads one command a line and prints what each did. The
// scripts' own logs show as they come.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: load SCENE | screen W H | frames N | key NAME | axis V | touch ID PHASE X Y [DX DY]"
		+ " | click NAME [N] | hit A B [N] | show NAME [N] | state | quit";

	/// <summary>
	/// The loop ends at end of input, at a quit line, or when a script has set Host.quit through
	/// Application.Quit; that flag is checked before each read, so no further line is needed once
	/// the game has ended.
	/// </summary>
	public static void Main (string[] args)
	{
		Scenes.Register ();
		// The arguments are joined with spaces, so a scene such as Leaderboard Level needs no
		// quotes.
		Application.LoadLevel (args.Length > 0 ? string.Join (" ", args) : "MainMenu");
		Console.WriteLine ("scene " + Application.loadedLevelName + "; " + Usage);
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			List<string> words = Words (line);
			if (words.Count == 0) {
				continue;
			}
			if (words[0] == "quit") {
				break;
			}
			// A missing word indexes past the list and throws ArgumentOutOfRangeException, which
			// is an ArgumentException; a bad number throws FormatException. Both print the usage,
			// and the loop goes on.
			try {
				Console.WriteLine (Run (words));
			} catch (Exception e) when (e is FormatException || e is ArgumentException) {
				Console.WriteLine (Usage);
			}
		}
		if (Host.quit) {
			Console.WriteLine ("Application.Quit: the game has ended");
		}
	}

	/// <summary>
	/// Words split at spaces; "double quotes" keep a name with spaces together.
	/// </summary>
	static List<string> Words (string line)
	{
		List<string> words = new List<string> ();
		// Quoted text lands at odd indexes: click "UI Root" splits into "click ", "UI Root" and
		// "", which gives the words click and UI Root.
		string[] parts = line.Trim ().Split ('"');
		for (int i = 0; i < parts.Length; i++) {
			if (i % 2 == 1) {
				words.Add (parts[i]);
			} else {
				words.AddRange (parts[i].Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			}
		}
		return words;
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static string Run (List<string> w)
	{
		// A trailing whole number counts as a count only when there are at least three words, so
		// frames 5 keeps 5 as its argument. The name is the words between the command and the
		// count: show Smoke Trail 2 gives the name Smoke Trail and n 2.
		int n = 1;
		bool counted = w.Count > 2 && int.TryParse (w[w.Count - 1], out n);
		string name = string.Join (" ", w.GetRange (1, w.Count - (counted ? 2 : 1)));
		switch (w[0]) {
		case "load":
			Application.LoadLevel (name);
			return "scene " + Application.loadedLevelName;
		case "screen":
			Screen.width = int.Parse (w[1]);
			Screen.height = int.Parse (w[2]);
			return "screen " + Screen.width + " x " + Screen.height;
		case "frames":
			// A load asked for inside a frame happens at that frame's end, so the scene reported
			// here is the one the frames ended in.
			Host.Frames (int.Parse (w[1]));
			return "ran " + w[1] + " frames; scene " + Application.loadedLevelName;
		case "key":
			KeyCode key;
			if (!Enum.TryParse (w[1], true, out key)) {
				return "no key " + w[1];
			}
			// The key is only queued; Input sees it during the next frame and clears it at that
			// frame's end.
			Host.PressKey (key);
			return key + " pressed in the next frame";
		case "axis":
			Host.horizontal = Number (w[1]);
			return "Horizontal axis at " + Host.horizontal;
		case "touch":
			TouchPhase phase = (TouchPhase)Enum.Parse (typeof(TouchPhase), w[2], true);
			// All seven words are needed for a move; with fewer, the delta is zero.
			Vector2 delta = w.Count > 6 ? new Vector2 (Number (w[5]), Number (w[6])) : new Vector2 (0f, 0f);
			Host.AddTouch (int.Parse (w[1]), phase, new Vector2 (Number (w[3]), Number (w[4])), delta);
			return "finger " + w[1] + " " + phase + " in the next frame";
		case "click":
			GameObject button = Scenes.Find (name, n);
			return button == null ? "no active " + name : Scenes.Click (button);
		case "hit":
			// A is always the first active match; only B takes a count, given as the fourth word.
			GameObject a = Scenes.Find (w[1]), b = Scenes.Find (w[2], w.Count > 3 ? int.Parse (w[3]) : 1);
			if (a == null || b == null) {
				return "no active " + (a == null ? w[1] : w[2]);
			}
			Host.Hit (a, b);
			return a.name + " hit " + b.name;
		case "show":
			// Passing activeOnly false lets show describe inactive objects, such as a level's
			// Results before the run ends.
			GameObject shown = Scenes.Find (name, n, false);
			return shown == null ? "no " + name : Describe (shown);
		case "state":
			return State ();
		}
		return Usage;
	}

	static string State ()
	{
		StringBuilder text = new StringBuilder ();
		text.AppendFormat ("scene {0} ({1}), timeScale {2}, AudioListener.pause {3}\n", Application.loadedLevelName,
			Application.loadedLevel, Format (Time.timeScale), AudioListener.pause);
		text.AppendFormat ("ads: started {0}, shown {1}, banner {2} at {3}/{4}\nPlayerPrefs:", AdMobUnityPlugin.started,
			AdMobUnityPlugin.shown, AdMobUnityPlugin.banner, AdMobUnityPlugin.horizontal, AdMobUnityPlugin.vertical);
		foreach (KeyValuePair<string, int> pref in Host.prefs) {
			text.Append (" " + pref.Key + "=" + pref.Value);
		}
		return text.ToString ();
	}

	/// <summary>
	/// Active or not, position and scale, then every field of each component.
	/// </summary>
	static string Describe (GameObject o)
	{
		StringBuilder text = new StringBuilder ();
		text.AppendFormat ("{0} ({1}): {2}, position {3}, scale {4}", o.name, o.tag, o.activeInHierarchy ? "active" : "inactive",
			o.transform.position, o.transform.localScale);
		foreach (Component c in o.GetComponents<Component> ()) {
			text.Append ("\n  " + c.GetType ().Name + ":");
			// Walking from the concrete type up to Component with DeclaredOnly lists each level's
			// fields once and leaves out Component's own fields.
			for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// The engine's own bookkeeping stays out; the scripts' fields all show.
					if (!f.IsPublic && t.Assembly == typeof(Component).Assembly) {
						continue;
					}
					// A backing field such as <text>k__BackingField becomes <text>, and then text.
					text.Append (" " + f.Name.Replace ("k__BackingField", "").Trim ('<', '>') + "=" + Format (f.GetValue (c)));
				}
			}
		}
		return text.ToString ();
	}

	static string Format (object value)
	{
		if (value == null) {
			return "null";
		}
		if (value is UnityEngine.Object) {
			return ((UnityEngine.Object)value).name;
		}
		// Rounds to three places and drops trailing zeros: 0.016666 prints as 0.017, and 1 prints
		// as 1.
		if (value is float) {
			return ((float)value).ToString ("0.###", CultureInfo.InvariantCulture);
		}
		// Strings are IEnumerable, so this test must come before the list case, or a string would
		// print as its characters; escaping newlines keeps one field on one line.
		if (value is string) {
			return "\"" + ((string)value).Replace ("\n", "\\n") + "\"";
		}
		if (value is IEnumerable) {
			List<string> items = new List<string> ();
			foreach (object item in (IEnumerable)value) {
				items.Add (Format (item));
			}
			return "[" + string.Join (", ", items) + "]";
		}
		return value.ToString ();
	}
}
