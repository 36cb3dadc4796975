/*
 * xUnit checks that play level scenes frame by frame through the Run base's Load, StartLevel,
 * Click, Hit and Frames, then read the outcome from the game's statics (Player, Objectives,
 * SaveScript), from PlayerPrefs and from found objects. PlayerAt and Camera call Find on each
 * read, so they follow whichever scene is loaded at that moment. HaltTwice and MeetQuotas are
 * multi-frame scenarios shared by several tests. Several tests reload within one method, and each
 * reload is what resets the state of the part before it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A level from its start to its end, and the rules they rest on.
/// </summary>
public class LevelTests : Run
{
	static Transform PlayerAt {
		get { return Find ("Player").transform; }
	}

	static PlayerCamera Camera {
		get { return Get<PlayerCamera> ("Main Camera"); }
	}

	[Fact]
	public void LevelStartsStillFillsItsAnchorsAndRunsTheSlowStart ()
	{
		// Started straight after the load, as a player may: the slowed start ends at the default
		// step.
		Application.LoadLevel ("Act1_1");
		Click ("Start");
		Frames (200);
		Assert.Equal (0.02f, Time.fixedDeltaTime);

		// Each spawned clone must hang under its anchor and sit at the anchor's world position.
		Load ("Act1_1");
		foreach (string[] pair in new[] { new[] { "Person(Clone)", "PersonAnchor" }, new[] { "Booster(Clone)", "BoosterAnchor" },
			new[] { "Lifter(Clone)", "LifterAnchor" }, new[] { "Obstacle(Clone)", "ObstacleAnchor" } }) {
			Assert.Same (Find (pair[1]).transform, Find (pair[0]).transform.parent);
			Assert.Equal (Find (pair[1]).transform.position, Find (pair[0]).transform.position);
		}
		Assert.Equal (2, Objectives.commonCount);
		Assert.Equal (1, Objectives.vipCount);
		Assert.False (AdMobUnityPlugin.shown);
		Frames (30);
		// Before Start the player has to stay at (0, 1, 0) through 30 frames.
		Assert.Equal (new Vector3 (0f, 1f, 0f), PlayerAt.position);

		Click ("Start");
		Assert.Equal (0.1f, Time.timeScale, 3);
		// 100 frames at 0.1 are about 0.17 s of scaled time and 1.67 s of real time; by 200 frames
		// time has to run normally.
		Frames (100);
		Assert.Equal (0.1f, Time.timeScale, 3);
		Frames (100);
		Assert.Equal (1f, Time.timeScale);
		// Comparing the strings rounds each component to two decimals, so small float errors in
		// the follow offset do not fail the check.
		Assert.Equal (new Vector3 (0f, 2f, -6f).ToString (), (Camera.transform.position - PlayerAt.position).ToString ());
	}

	[Fact]
	public void PlayerFliesForwardAndStrafesByAxisOrTouchWithinBounds ()
	{
		StartLevel ();
		float z = PlayerAt.position.z, time = Player.timeRemaining;
		Frames (60);
		// At normal time 60 frames make one second, so the player must cover 31.5 units, and the
		// clock must drop by 1.
		Assert.Equal (31.5f, PlayerAt.position.z - z, 0);
		Assert.InRange (PlayerAt.position.y, 0.8f, 1.2f);
		Assert.Equal (time - 1f, Player.timeRemaining, 2);

		Host.horizontal = 1f;
		Frames (120);
		// Full right axis for two seconds ends at the side bound of 4.6; the test below shows -4.6
		// on the other side.
		Assert.Equal (4.6f, PlayerAt.position.x);
		Host.horizontal = 0f;
		Touch (0, TouchPhase.Began, 100f);
		Frames (60);
		Assert.InRange (PlayerAt.position.x, 1f, 3f);
	}

	[Fact]
	public void SlowMotionNeedsAFullMeterDrainsAndRefills ()
	{
		StartLevel ();
		Host.PressKey (KeyCode.Space);
		// Space in the first frame does nothing, since the meter is not yet full.
		Frames (1);
		Assert.False (Player.IsSlowmo ());
		Frames (150);
		Assert.Equal (3f, Player.GetSlowmoCharge ());

		Click ("Slowmo");
		Assert.True (Player.IsSlowmo ());
		Assert.Equal (1f / 3f, Time.timeScale, 3);
		Assert.Equal (1f / 3f, Get<AudioSource> ("Obstacle(Clone)").pitch, 3);
		// 170 frames are about 2.83 real seconds and 190 about 3.17, so the slowed spell must end
		// between the two.
		Frames (170);
		Assert.True (Player.IsSlowmo ());
		Frames (20);
		Assert.False (Player.IsSlowmo ());
		Frames (70);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1f, Get<AudioSource> ("Obstacle(Clone)").pitch);
		Assert.InRange (Player.GetSlowmoCharge (), 0.5f, 2.9f);
	}

	[Fact]
	public void BoosterPushesForwardAndLifterUpEachWithItsSound ()
	{
		StartLevel ();
		Frames (30);
		// The height after 30 frames with no lifter is kept as the baseline, and the level is
		// reloaded for the lifter run.
		float sinking = PlayerAt.position.y;
		StartLevel ();
		Hit ("Lifter(Clone)");
		Frames (30);
		Assert.True (PlayerAt.position.y > sinking + 0.01f);
		Assert.True (Get<AudioSource> ("Lifter(Clone)").isPlaying);

		Hit ("Booster(Clone)");
		Frames (10);
		Assert.True (Get<Rigidbody> ("Player").velocity.z > 39f);
		Assert.True (Get<AudioSource> ("Booster(Clone)").isPlaying);
	}

	[Fact]
	public void HittingPeopleScoresAndRagdollsThemButNotObstaclesOrWhenDead ()
	{
		StartLevel ();
		Player.timeRemaining = 5f;
		// Body 1 is the VIP's, placed in the scene; bodies 2 and 3 are the spawned people's.
		Hit ("Body", 2);
		Assert.Equal (1, Player.points);
		Assert.Equal (1, Objectives.commonKills);
		// One person adds 2 to the clock: 5 becomes 7.
		Assert.Equal (7f, Player.timeRemaining);
		Rigidbody body = Get<Rigidbody> ("Body", 2);
		Assert.False (body.isKinematic);
		// The hit body leaves kinematic mode and takes the player's velocity, while the other
		// spawned body stays kinematic.
		Assert.Equal (Get<Rigidbody> ("Player").velocity, body.velocity);
		Assert.True (Get<Rigidbody> ("Body", 3).isKinematic);

		Hit ("Body", 1);
		Assert.Equal (1, Objectives.vipKills);
		Hit ("Obstacle(Clone)");
		// The VIP made it 2 points; the obstacle adds none.
		Assert.Equal (2, Player.points);
		Player.SetDead (true, 0);
		Hit ("Body", 3);
		Assert.Equal (2, Player.points);
	}

	[Fact]
	public void SmokeTrailFollowsForwardSpeedEveryFifthFrame ()
	{
		StartLevel ();
		ParticleEmitter trail = Get<ParticleEmitter> ("Smoke Trail");
		Assert.Equal (33f, trail.maxEmission, 3);
		// Both settings move together: -1.65 is 33 times -0.05, and after the speed change -3 is
		// 60 times -0.05.
		Assert.Equal (-1.65f, trail.worldVelocity.z, 3);
		Get<Rigidbody> ("Player").velocity = new Vector3 (0f, 0f, 45f);
		Frames (5);
		Assert.Equal (60f, trail.maxEmission, 3);
		Assert.Equal (-3f, trail.worldVelocity.z, 3);
	}

	[Fact]
	public void RunEndShowsResultsAndTheCameraZoomsOutOrOrbits ()
	{
		StartLevel ();
		Hit ("EndTrigger");
		Frames (1);
		Assert.True (Player.IsDead ());
		Assert.True (Find ("Results").activeSelf);
		Assert.Equal ("Objectives failed\nKills: 0/2\nVIP kills: 0/1", Get<UILabel> ("Results").text);
		Assert.False (Camera.isFollowing);
		float z = Camera.transform.position.z;
		Frames (60);
		// After the run ends, the camera must back off by 3 units in z over 60 frames, checked to
		// one decimal.
		Assert.Equal (z - 3f, Camera.transform.position.z, 1);

		StartLevel ();
		Hit ("Body", 1);
		Hit ("Body", 2);
		Hit ("Body", 3);
		Frames (2);
		Assert.StartsWith ("Objectives met", Get<UILabel> ("Results").text);
		Assert.Equal (1, Camera.mode);
		Frames (120);
		Assert.NotEqual (Quaternion.identity, Find ("CamCenter").transform.rotation);
		// The camera ends up parented to CamCenter, which has turned away from identity by then.
		Assert.Same (Find ("CamCenter").transform, Camera.transform.parent);
	}

	[Fact]
	public void TimeOutFallAndHaltEndTheRun ()
	{
		StartLevel ();
		Player.timeRemaining = 0.01f;
		// One frame at normal time takes about 0.0167 s, more than the 0.01 s left.
		Frames (1);
		Assert.True (Player.IsDead ());

		StartLevel ();
		// A height of 0.2 counts as a fall: the run ends in one frame and the player's sound
		// starts.
		PlayerAt.position = new Vector3 (0f, 0.2f, PlayerAt.position.z);
		Frames (1);
		Assert.True (Player.IsDead ());
		Assert.True (Get<AudioSource> ("Player").isPlaying);

		// A halt ends the run after haltDuration, unless the player speeds up again first.
		StartLevel ();
		HaltTwice (50);
		// The first 50-frame stop does not count, since the two fast frames reset it; the run must
		// then end between 50 and 65 frames after the second stop.
		Frames (50);
		Assert.False (Player.IsDead ());
		Frames (15);
		Assert.True (Player.IsDead ());
	}

	/// <summary>
	/// The player stops for that many frames, speeds up again for two, and stops once more.
	/// </summary>
	static void HaltTwice (int frames)
	{
		Rigidbody body = Get<Rigidbody> ("Player");
		body.velocity = Vector3.zero;
		Frames (frames);
		body.velocity = new Vector3 (0f, 0f, 31.5f);
		Frames (2);
		body.velocity = Vector3.zero;
	}

	[Fact]
	public void PlayerIsKeptWithinBoundsAndItsTimeWithinZeroAndTheMaximum ()
	{
		StartLevel ();
		PlayerAt.position = new Vector3 (-9f, 6f, PlayerAt.position.z);
		Frames (1);
		Assert.Equal (-4.6f, PlayerAt.position.x);
		// The position is pulled back inside the bounds in the next frame: x to -4.6 and y to 4,
		// to one decimal.
		Assert.Equal (4f, PlayerAt.position.y, 1);

		Player.timeRemaining = 9.5f;
		Hit ("Body", 2);
		// 9.5 plus the person's 2 would be 11.5, capped at the maximum of 10.
		Assert.Equal (10f, Player.timeRemaining);
		Player.timeRemaining = 1f;
		Get<Person> ("Person(Clone)", 2).timeBonus = -5f;
		Hit ("Body", 3);
		// 1 plus a bonus of -5 would be -4, held at 0.
		Assert.Equal (0f, Player.timeRemaining);
	}

	[Fact]
	public void MeetingTheQuotasUnlocksAndSavesTheNextLevel ()
	{
		MeetQuotas ("Act1_1");
		Assert.Equal (2, SaveScript.unlockCount[0]);
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockCount0"));
	}

	[Fact]
	public void OnlyTheFrontLevelUnlocksAndTheZonesLastOpensTheNextZone ()
	{
		SaveScript.unlockCount[0] = 3;
		SaveScript.unlockCount[1] = 0;
		MeetQuotas ("Act1_1");
		// Level 1 is behind the front of 3 unlocked, so finishing it unlocks nothing.
		Assert.Equal (3, SaveScript.unlockCount[0]);
		MeetQuotas ("Act1_20");
		Assert.Equal (3, SaveScript.unlockCount[0]);
		Assert.Equal (1, SaveScript.unlockCount[1]);
		MeetQuotas ("Act1_20");
		// Finishing the zone's last level a second time leaves the next zone's count at 1.
		Assert.Equal (1, SaveScript.unlockCount[1]);
		// A new start reads the next zone's count back.
		Host.prefsPath = Host.prefsPath;
		// The in-memory count is zeroed so that only a read back from the saved prefs can bring it
		// back to 1.
		SaveScript.unlockCount[1] = 0;
		Load ("MainMenu");
		Assert.Equal (1, SaveScript.unlockCount[1]);

		// The last zone's last level has no next zone to open, and progress is still saved.
		SaveScript.currentZone = 1;
		MeetQuotas ("Act2_20");
		// The saved current zone stays 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("currentZone"));
	}

	static void MeetQuotas (string level)
	{
		Load (level);
		Hit ("Body", 1);
		Hit ("Body", 2);
		Hit ("Body", 3);
		Frames (1);
		Assert.True (Objectives.met);
	}

	[Fact]
	public void FlappyQuotaIsTheBestBeatingItSavesAndAHaltEndsSooner ()
	{
		SaveScript.flappyBestScore = 1;
		StartLevel ("Flappy");
		Assert.Equal (1, Objectives.commonQuota);
		Hit ("Body", 2);
		Frames (1);
		// One kill only equals the best of 1; the quota is met on the second, which is also saved
		// as the new best.
		Assert.False (Objectives.met);
		Hit ("Body", 3);
		Frames (1);
		Assert.True (Objectives.met);
		Assert.Equal (2, PlayerPrefs.GetInt ("flappyBestScore"));

		// 0.3 s of grace, after a recovery too.
		HaltTwice (5);
		// 25 frames are about 0.42 s of real time, past the grace that the halt is given.
		Frames (25);
		Assert.True (Player.IsDead ());
		Assert.Equal ("Kills: 2\nBest: 2", Get<UILabel> ("Results").text);
	}

	[Fact]
	public void PauseFreezesResumeGoesOnAndRestartReloadsAtNormalTime ()
	{
		StartLevel ();
		Click ("Pause");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (AudioListener.pause);
		float z = PlayerAt.position.z;
		Frames (10);
		// Ten frames at a timeScale of 0 must leave the player where it was.
		Assert.Equal (z, PlayerAt.position.z);
		Click ("Resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);

		foreach (bool byKey in new[] { true, false }) {
			StartLevel ();
			Frames (150);
			// 150 frames fill the meter, as in the slow-motion test, so slow motion is on before
			// the restart.
			Click ("Slowmo");
			Assert.True (Time.timeScale < 1f);
			if (byKey) {
				Host.PressKey (KeyCode.R);
				Frames (1);
			} else {
				Click ("Restart");
			}
			// The new level's first frame.
			Frames (1);
			Assert.Equal (0f, PlayerAt.position.z);
			// The reloaded level must be back at the default fixed step and, once resumed, at a
			// timeScale of 1, with nothing left over from the slow motion.
			Assert.Equal (0.02f, Time.fixedDeltaTime);
			Click ("Resume");
			Assert.Equal (1f, Time.timeScale);
		}
	}
}
