/*
 * xUnit checks for the control help, the prototype, the overview camera and the touch and axis
 * input under them. Each test loads a scene through the Run base, sets touches, keys or the
 * Horizontal axis for the host, and advances whole frames before reading the objects' state. Pinch
 * and Stroke build gestures from single Touch calls with one Frames(1) after each step, so the
 * scene sees every phase in a frame of its own. Fingers must be lifted before a later gesture, or
 * their ids are still held.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The controls help, the prototype and the overview camera, and the input rules
/// that the flying rests on.
/// </summary>
public class InputTests : Run
{
	[Fact]
	public void ControlsHelpShowsTheLastDeviceInTheScreensLayout ()
	{
		Load ("Act1_1");
		Assert.False (Find ("Controls").activeSelf);
		Click ("ControlsButton");
		Frames (2);
		Transform landscape = Find ("Controls_Landscape").transform;
		Assert.True (landscape.gameObject.activeSelf);
		Assert.False (Find ("Controls_Portrait").activeSelf);
		Assert.True (landscape.Find ("Controls_Keyboard").gameObject.activeSelf);
		Assert.False (landscape.Find ("Controls_Touch").gameObject.activeSelf);

		// One touch is enough for the help to swap its keyboard panel for the touch panel within
		// the same landscape layout.
		Touch (0, TouchPhase.Began, 100f);
		Frames (1);
		Assert.True (landscape.Find ("Controls_Touch").gameObject.activeSelf);
		Assert.False (landscape.Find ("Controls_Keyboard").gameObject.activeSelf);
	}

	[Fact]
	public void PrototypePlacesItsSectionsFliesAndRestartsWithSpace ()
	{
		Load ("Prototype");
		Assert.Equal (new Vector3 (0f, 0f, 1000f), Find ("Section(Clone)", 2).transform.position);
		Assert.Equal (new Vector3 (0f, 0f, 1000f), Find ("People(Clone)", 2).transform.position);
		Assert.Equal (0.2f, Time.timeScale);
		// 280 frames at a timeScale of 0.2 are about 0.93 s of scaled time, and 305 about 1.02 s,
		// so the slowed start has to end between the two.
		Frames (280);
		Assert.Equal (0.2f, Time.timeScale);
		Frames (25);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("Speed: 60", Get<GUIText> ("RestartText").text);
		Assert.Equal ("0", Get<GUIText> ("PointsText").text);
		Frames (300);
		Assert.Equal ("Press SPACE to restart.", Get<GUIText> ("RestartText").text);
		// The key counts for one frame only, and the frame after it has to show the player back at
		// z 0.
		Host.PressKey (KeyCode.Space);
		Frames (1);
		Assert.Equal (0f, Find ("Player").transform.position.z);
	}

	[Fact]
	public void OverviewPinchZoomsWithinLimitsAndEasesOffAndADragPans ()
	{
		Load ("Overview");
		Transform container = Find ("CameraContainer").transform;
		// The fingers start at x 500 and 700 and spread to 400 and 800, so their distance doubles
		// from 200 to 400.
		Pinch (200f, 400f);
		Assert.InRange (container.position.y, 8f, 9f);
		Frames (30);
		// Thirty frames after the fingers stop, the height has eased on to 10/3, checked to three
		// decimals.
		Assert.Equal (10f / 3f, container.position.y, 3);
		Pinch (400f, 200f);
		Frames (120);
		float h = container.position.y;
		Frames (10);
		// Ten more still frames leave the height exactly where it was, so the easing has come to
		// rest.
		Assert.Equal (h, container.position.y);
		Assert.InRange (h, 5f, 20f);
		// Both fingers are lifted so that the pan below starts with one finger alone.
		Touch (0, TouchPhase.Ended, 500f);
		Touch (1, TouchPhase.Ended, 700f);
		Frames (1);

		Touch (0, TouchPhase.Began, 500f);
		Frames (1);
		// The finger moves from x 500 to 530, and the container has to pan to the left by more
		// than 0.9.
		Touch (0, TouchPhase.Moved, 530f, 300f, 30f);
		Frames (1);
		Assert.True (container.position.x < -0.9f);
	}

	static void Pinch (float from, float to)
	{
		Touch (0, TouchPhase.Began, 600f - from / 2f);
		Touch (1, TouchPhase.Began, 600f + from / 2f);
		Frames (1);
		Touch (0, TouchPhase.Moved, 600f - to / 2f);
		Touch (1, TouchPhase.Moved, 600f + to / 2f);
		Frames (1);
	}

	[Fact]
	public void FingersGoDownHeldUpThenAreDropped ()
	{
		Load ("Overview");
		AndroidTouch input = Get<AndroidTouch> ("Input");
		Touch (3, TouchPhase.Began, 100f);
		Frames (1);
		// A finger reads "down" in its first frame and "held" in the next, "up" in the frame it
		// ends, and is gone one frame later.
		Assert.Equal ("down", input.fingers[3].state);
		Frames (1);
		Assert.Equal ("held", input.fingers[3].state);
		Touch (3, TouchPhase.Ended, 100f);
		Frames (1);
		Assert.Equal ("up", input.fingers[3].state);
		Frames (1);
		Assert.False (input.HasFinger (3));
	}

	[Fact]
	public void ATapIsCancelledByAMoveOrASecondFingerAndAPinchStopsTapAndDrag ()
	{
		Load ("Overview");
		AndroidTouch input = Get<AndroidTouch> ("Input");
		// A sideways move of 5 still counts as a tap; one of 11 does not.
		Stroke (505f, 380f);
		Assert.True (input.IsTapped ());
		Stroke (511f, 300f);
		Assert.False (input.IsTapped ());

		Touch (0, TouchPhase.Began, 500f);
		Frames (1);
		Touch (0, TouchPhase.Stationary, 500f);
		// A second finger joining cancels the tap, even though the first lifts where it began.
		Touch (1, TouchPhase.Stationary, 700f);
		Frames (1);
		Touch (0, TouchPhase.Ended, 500f);
		Frames (1);
		Assert.False (input.IsTapped ());

		// A pinch of unchanged width, then a one-finger move, yields no drag and no tap for as
		// long as the pinch is held.
		Pinch (200f, 200f);
		Touch (0, TouchPhase.Moved, 400f, 300f, -30f);
		Frames (1);
		Assert.Equal (0f, input.GetDrag ().x);
		Touch (0, TouchPhase.Ended, 400f);
		Frames (1);
		Assert.False (input.IsTapped ());

		// A pinch also ends when a finger is cancelled, or when both lift while a third stays.
		Pinch (200f, 200f);
		Touch (0, TouchPhase.Stationary, 500f);
		Touch (1, TouchPhase.Canceled, 700f);
		Frames (1);
		Touch (0, TouchPhase.Ended, 500f);
		Frames (1);
		Stroke (505f, 380f);
		Assert.True (input.IsTapped ());
		Pinch (200f, 200f);
		Touch (0, TouchPhase.Stationary, 500f);
		Touch (1, TouchPhase.Stationary, 700f);
		Touch (2, TouchPhase.Began, 900f);
		Frames (1);
		Touch (0, TouchPhase.Ended, 500f);
		Touch (1, TouchPhase.Ended, 700f);
		Touch (2, TouchPhase.Stationary, 900f);
		Frames (1);
		Touch (2, TouchPhase.Ended, 900f);
		Frames (1);
		Stroke (505f, 380f);
		Assert.True (input.IsTapped ());
	}

	/// <summary>
	/// One finger down at (500, 300), moved to (x, y), and lifted there.
	/// </summary>
	static void Stroke (float x, float y)
	{
		Touch (0, TouchPhase.Began, 500f);
		Frames (1);
		Touch (0, TouchPhase.Moved, x, y);
		Frames (1);
		Touch (0, TouchPhase.Ended, x, y);
		Frames (1);
	}

	[Fact]
	public void EasedInputSnapsBackOnlyPastNineTenthsAndFallsToZero ()
	{
		Load ("Act1_1");
		Click ("Resume");
		InputEasing easing = Get<InputEasing> ("Player");
		// Half the axis held for ten frames leaves the eased value at exactly zero.
		Host.horizontal = 0.5f;
		Frames (10);
		Assert.Equal (0f, easing.horizontal);
		Host.horizontal = 1f;
		Frames (30);
		Assert.Equal (1f, easing.horizontal);
		Host.horizontal = -1f;
		// Two frames after the axis flips from 1 to -1, the eased value is already slightly
		// negative instead of still easing down from 1.
		Frames (2);
		Assert.InRange (easing.horizontal, -0.13f, -0.05f);
		Host.horizontal = 0f;
		Frames (10);
		Assert.Equal (0f, easing.horizontal);
	}
}
