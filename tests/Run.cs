using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new start of the game would, through Play's scenes: new saved
/// preferences, normal time, a landscape screen, no input held, and the main menu run one frame.
/// </summary>
public abstract class Run
{
	static Run ()
	{
		Scenes.Register ();
	}

	protected Run ()
	{
		Host.prefsPath = Path.GetTempFileName ();
		SaveScript.currentZone = (int) Zones.Act1;
		Application.LoadLevel ("MainMenu");
		Host.horizontal = 0f;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		Screen.width = 1280;
		Screen.height = 720;
		Frames (1);
	}

	protected static void Load (string scene)
	{
		Application.LoadLevel (scene);
		Frames (1);
	}

	/// <summary>
	/// A level after its Start button and its slow-motion start.
	/// </summary>
	protected static void StartLevel (string scene = "Act1_1")
	{
		Load (scene);
		Click ("Start");
		Frames (200);
	}

	protected static void Frames (int count)
	{
		Host.Frames (count);
	}

	protected static GameObject Find (string name, int n = 1)
	{
		return Scenes.Find (name, n, false);
	}

	protected static T Get<T> (string name, int n = 1) where T : Component
	{
		return Find (name, n).GetComponent<T> ();
	}

	protected static void Click (string name, int n = 1)
	{
		Scenes.Click (Scenes.Find (name, n));
	}

	/// <summary>
	/// The player meets the n-th object of that name.
	/// </summary>
	protected static void Hit (string name, int n = 1)
	{
		Host.Hit (Find ("Player"), Find (name, n));
	}

	protected static void Touch (int finger, TouchPhase phase, float x, float y = 300f, float dx = 0f)
	{
		Host.AddTouch (finger, phase, new Vector2 (x, y), new Vector2 (dx, 0f));
	}

	protected static FirstPersonController Player {
		get { return Get<FirstPersonController> ("Player"); }
	}

	protected static Objectives Objectives {
		get { return Get<Objectives> ("CrossLevelObjects"); }
	}
}
