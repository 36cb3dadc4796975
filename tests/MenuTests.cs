/*
 * These tests drive the game's menu scenes through the Run base class. Run starts each test as a
 * fresh game start: a new preferences file, a 1280x720 landscape screen, and the main menu run for
 * one frame. Each test loads scenes and clicks objects by name. It then checks which panels are
 * active, the loaded scene name, the saved progress and the state the ad plugin recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, its buttons, saved progress, level select and the briefing.
/// </summary>
public class MenuTests : Run
{
	[Fact]
	public void MainMenuFollowsTheScreenAndShowsTheBanner ()
	{
		// With Run's landscape screen, the landscape panel is shown and the root's manual height
		// equals the 720-pixel screen height.
		Assert.True (Find ("MainMenuPanel_L").activeSelf);
		Assert.False (Find ("MainMenuPanel").activeSelf);
		Assert.Equal (720, Get<UIRoot> ("UI Root").manualHeight);
		// Swapping to a 720x1280 portrait screen and running one frame makes the menu switch
		// panels and take 1280 as its manual height.
		Screen.width = 720;
		Screen.height = 1280;
		Frames (1);
		Assert.True (Find ("MainMenuPanel").activeSelf);
		Assert.False (Find ("MainMenuPanel_L").activeSelf);
		Assert.Equal (1280, Get<UIRoot> ("UI Root").manualHeight);
		Assert.True (AdMobUnityPlugin.started && AdMobUnityPlugin.shown);
		Assert.Equal ("SMART_BANNER middle bottom",
			AdMobUnityPlugin.banner + " " + AdMobUnityPlugin.horizontal + " " + AdMobUnityPlugin.vertical);
	}

	[Fact]
	public void MenuButtonsOpenTheirScenesAndQuit ()
	{
		Click ("Leaderboard");
		Assert.Equal ("Leaderboard Level", Application.loadedLevelName);
		Load ("MainMenu");
		Click ("Play");
		Assert.Equal ("LevelSelect", Application.loadedLevelName);
		Load ("MainMenu");
		Click ("Quit");
		Assert.True (Host.quit);
		// Run's constructor does not reset the static quit flag, so it is cleared here to keep it
		// out of later tests.
		Host.quit = false;
	}

	[Fact]
	public void FirstStartOpensLevelOneAndTheNextStartReadsProgressBack ()
	{
		// A new preferences file opens only level one, and that count is also written to the
		// preferences.
		Assert.Equal (1, SaveScript.unlockCount[0]);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockCount0"));
		// These values are written straight to the preferences, so they show up only after the
		// next start reads the file.
		PlayerPrefs.SetInt ("unlockCount0", 3);
		PlayerPrefs.SetInt ("flappyBestScore", 7);
		// A new start reads the file anew.
		Host.prefsPath = Host.prefsPath;
		Load ("MainMenu");
		Assert.Equal (3, SaveScript.unlockCount[0]);
		Assert.Equal (7, SaveScript.flappyBestScore);
	}

	[Fact]
	public void LevelSelectListsOpenAndLockedLevelsForTheOrientation ()
	{
		// A count of 2 opens the first two levels, so item 2, the third level, stays locked.
		SaveScript.unlockCount[0] = 2;
		Load ("LevelSelect");
		Assert.True (Find ("LevelSelectPanel_Landscape").activeSelf);
		Assert.False (Find ("LevelSelectPanel").activeSelf);
		Assert.True (AdMobUnityPlugin.started);
		Assert.Equal ("SMART_BANNER", AdMobUnityPlugin.banner);

		LevelItem[] items = Find ("Grid_Landscape").GetComponentsInChildren<LevelItem> ();
		Assert.Equal (20, items.Length);
		Assert.Equal (20, Find ("Grid").GetComponentsInChildren<LevelItem> ().Length);
		// Only the first level goes through its briefing scene; the others load the level scene
		// directly.
		Assert.Equal ("Act1_1_briefing Act1_2 Act1_20", items[0].levelName + " " + items[1].levelName + " " + items[19].levelName);
		Assert.Equal (Enumerable.Range (1, 20).Select (i => "" + i), items.Select (i => i.transform.Find ("Label").GetComponent<UILabel> ().text));
		// Landscape items are drawn at 1.5 scale, while the portrait grid keeps scale 1.
		Assert.Equal (1.5f, items[0].transform.localScale.x);
		Assert.Equal (1f, Find ("Grid").GetComponentInChildren<LevelItem> ().transform.localScale.x);
		foreach (int open in new[] { 0, 1 }) {
			Assert.Equal (0f, items[open].transform.Find ("Lock").GetComponent<UISprite> ().alpha);
			Assert.True (items[open].GetComponent<UIButton> ().enabled);
		}
		Assert.Equal (1f, items[2].transform.Find ("Lock").GetComponent<UISprite> ().alpha);
		Assert.False (items[2].GetComponent<UIButton> ().enabled);

		Click ("LevelItem(Clone)");
		// Leaving level select through a level item stops the banner.
		Assert.False (AdMobUnityPlugin.started);
	}

	[Fact]
	public void AnOpenLevelLoadsItsBriefingOrItselfAndALockedOneNothing ()
	{
		SaveScript.unlockCount[0] = 2;
		Load ("LevelSelect");
		// Clicks count from 1, so this is the third level, which is locked, and the scene stays on
		// level select.
		Click ("LevelItem(Clone)", 3);
		Assert.Equal ("LevelSelect", Application.loadedLevelName);
		Click ("LevelItem(Clone)", 2);
		Assert.Equal ("Act1_2", Application.loadedLevelName);
		Load ("LevelSelect");
		Click ("LevelItem(Clone)", 1);
		Assert.Equal ("Act1_1_briefing", Application.loadedLevelName);
	}

	[Fact]
	public void BriefingShowsOnePageAtATimeThenLoadsTheLevel ()
	{
		Load ("Act1_1_briefing");
		// The briefing scene hides the banner that the menus show.
		Assert.False (AdMobUnityPlugin.shown);
		Assert.Equal (1.5f, Find ("Panel").transform.localScale.x);
		GameObject[] pages = { Find ("Page(Clone)", 1), Find ("Page(Clone)", 2), Find ("Page(Clone)", 3) };
		Assert.Equal (new[] { true, false, false }, pages.Select (p => p.activeSelf));
		Click ("Next");
		Assert.Equal (new[] { false, true, false }, pages.Select (p => p.activeSelf));
		Click ("Next");
		// The click after the last of the three pages loads Act1_1, which is the briefing's name
		// without its suffix.
		Click ("Next");
		Assert.Equal ("Act1_1", Application.loadedLevelName);
	}

	[Fact]
	public void BriefingStoryMarksGivePagesNamesAndSprites ()
	{
		Load ("Act1_1_briefing");
		// Page 1 takes the # and @ defaults; the > and plain line before it are dropped, those
		// after it kept; pages 2 and 3 take the last = and %; the comment line is skipped; the
		// plain line after the last page goes on with it.
		Assert.Equal (new[] {
			"Handler|face_handler|The square below is full tonight.\nGlide in low and keep your speed.\n",
			"Scout|face_scout|Two of them stand by the fountain.",
			"Scout|face_scout|The one in the crown is who we want.\nBring him down first."
		}, Enumerable.Range (1, 3).Select (n => Get<UILabel> ("Title", n).text + "|"
			+ Get<UISprite> ("FaceSprite", n).spriteName + "|" + Get<UILabel> ("Text", n).text));
		// The story gives exactly three pages, so there is no fourth page object.
		Assert.Null (Find ("Page(Clone)", 4));
	}
}
