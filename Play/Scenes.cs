// The host's part that the game's scene files would hold in Unity: each scene's objects, tags and
// prefabs, the values the inspector would set, and what each button's click runs. Built when the
// scene loads; the scripts' Awake follows.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each builder only creates objects and sets their fields. Host.Load runs every Awake after the
/// builder returns, so values set here, such as listItem or the quotas, are in place when the
/// scripts' Awake reads them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// What a click on a button of the loaded scene runs, by the button's name.
	/// </summary>
	public static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action> ();

	/// <summary>
	/// The host numbers scenes in the order they are added, and that number becomes
	/// Application.loadedLevel: MainMenu is 0, LevelSelect 1 and Act1_1_briefing 2, followed by the
	/// Act levels, Flappy, Prototype, Overview and Leaderboard Level. Main calls this before its
	/// first load.
	/// </summary>
	public static void Register ()
	{
		Add ("MainMenu", MainMenuScene);
		Add ("LevelSelect", LevelSelectScene);
		Add ("Act1_1_briefing", BriefingScene);
		for (int zone = 1; zone <= 2; zone++) {
			// Level names come from SaveScript.levelCount, indexed from zone 0; zone 1 with a
			// count of 3 would register Act1_1 to Act1_3.
			for (int level = 1; level <= SaveScript.levelCount[zone - 1]; level++) {
				Add ("Act" + zone + "_" + level, LevelScene);
			}
		}
		// Flappy reuses the level builder. Host.Load sets loadedLevelName before it builds, and
		// LevelScene reads that name to set isFlappy.
		Add ("Flappy", LevelScene);
		Add ("Prototype", PrototypeScene);
		Add ("Overview", OverviewScene);
		// Its scripts are not part of this code.
		Add ("Leaderboard Level", () => { });
	}

	static void Add (string name, Action build)
	{
		Host.AddScene (name, () => {
			// Clicks are found by button name, so clearing first drops the previous scene's
			// wiring; otherwise a name reused by the new scene could run the old scene's action.
			clicks.Clear ();
			build ();
		});
	}

	/// <summary>
	/// The n-th object of that name in the loaded scene, counting from 1, or null.
	/// </summary>
	public static GameObject Find (string name, int n = 1, bool activeOnly = true)
	{
		// Matches are counted in the order of the scene's object list, and with activeOnly false,
		// inactive objects count too. An n below 1 or past the last match gives null.
		List<GameObject> found = Host.Scene ().FindAll (o => o.name == name && (o.activeInHierarchy || !activeOnly));
		return n >= 1 && n <= found.Count ? found[n - 1] : null;
	}

	/// <summary>
	/// As NGUI would: the button becomes UICamera.lastHit and what its scene wires to it runs,
	/// unless its UIButton is disabled. Tells what happened.
	/// </summary>
	public static string Click (GameObject button)
	{
		UIButton ui = button.GetComponent<UIButton> ();
		Action click;
		// A disabled button is reported before its wiring is looked up, so it runs nothing even
		// when it is wired.
		if (ui != null && !ui.enabled) {
			return button.name + " is disabled";
		}
		if (!clicks.TryGetValue (button.name, out click)) {
			return "nothing is wired to " + button.name;
		}
		// lastHit is set before the action runs. An action shared by several buttons, such as
		// MenuClicked for Leaderboard and Quit, or LevelItemClicked for every level item, can read
		// the clicked object through the collider's transform.
		UICamera.lastHit = new RaycastHit { collider = button.GetComponent<Collider> () };
		click ();
		return "clicked " + button.name;
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject (name);
		o.tag = tag;
		// Setting the parent and then zeroing localPosition puts a child exactly on its parent;
		// callers that need an offset set localPosition afterwards, as the anchors do.
		if (parent != null) {
			o.transform.parent = parent.transform;
			o.transform.localPosition = Vector3.zero;
		}
		return o;
	}

	static GameObject Button (string name, GameObject parent, Action click)
	{
		GameObject button = Make (name, parent);
		button.AddComponent<Collider> ();
		button.AddComponent<UIButton> ();
		// Wiring is keyed by name, so MainMenu's two panels, which both register Play, Leaderboard
		// and Quit, overwrite one entry per name with the same action, and both copies of a button
		// run it.
		clicks[name] = click;
		return button;
	}

	static GameObject UIRootObject ()
	{
		GameObject root = Make ("UI Root");
		root.AddComponent<UIRoot> ();
		root.AddComponent<UIRootAdjustment> ();
		return root;
	}

	static void MainMenuScene ()
	{
		GameObject root = UIRootObject ();
		GameObject menu = Make ("MainMenu");
		menu.AddComponent<MainMenuOrientation> ();
		MenuClick menuClick = menu.AddComponent<MenuClick> ();
		menu.AddComponent<MainMenuAd> ();
		foreach (string panelName in new[] { "MainMenuPanel", "MainMenuPanel_L" }) {
			GameObject panel = Make (panelName, root);
			Button ("Play", panel, () => Application.LoadLevel ("LevelSelect"));
			Button ("Leaderboard", panel, menuClick.MenuClicked);
			Button ("Quit", panel, menuClick.MenuClicked);
		}
	}

	static void LevelSelectScene ()
	{
		GameObject root = UIRootObject ();
		root.AddComponent<LevelSelectOrientation> ();
		root.AddComponent<AdScript> ();
		Make ("Grid", Make ("LevelSelectPanel", root), "LevelList").AddComponent<UIGrid> ();
		Make ("Grid_Landscape", Make ("LevelSelectPanel_Landscape", root), "LevelList").AddComponent<UIGrid> ();

		// The item is a prefab kept out of the scene. Its Lock and Label are made as its children,
		// so each copy gets its own pair.
		GameObject item = Host.Prefab ("LevelItem");
		item.tag = "LevelListItem";
		item.AddComponent<LevelItem> ();
		item.AddComponent<UIButton> ();
		item.AddComponent<Collider> ();
		Make ("Lock", item).AddComponent<UISprite> ();
		Make ("Label", item).AddComponent<UILabel> ();

		LevelSelect levelSelect = Make ("LevelSelect").AddComponent<LevelSelect> ();
		levelSelect.listItem = item;
		// The host names copies LevelItem(Clone), so this one key wires every level item.
		clicks["LevelItem(Clone)"] = levelSelect.LevelItemClicked;
		Button ("Back", root, () => Application.LoadLevel ("MainMenu"));
	}

	static void BriefingScene ()
	{
		GameObject root = UIRootObject ();
		GameObject panel = Make ("Panel", root);
		panel.AddComponent<BriefingOrientation> ();

		GameObject page = Host.Prefab ("Page");
		Make ("Title", page).AddComponent<UILabel> ();
		Make ("FaceSprite", page).AddComponent<UISprite> ();
		Make ("Text", page).AddComponent<UILabel> ();

		GameObject briefingObject = Make ("Briefing");
		Briefing briefing = briefingObject.AddComponent<Briefing> ();
		briefing.container = Make ("Container", panel);
		briefing.pagePrefab = page;
		briefingObject.AddComponent<BriefingAd> ();
		Button ("Next", root, briefing.Next);
	}

	/// <summary>
	/// Every level, and Flappy, the same level in flappy mode.
	/// </summary>
	static void LevelScene ()
	{
		GameObject player = Make ("Player", null, "Player");
		player.transform.position = new Vector3 (0f, 1f, 0f);
		player.AddComponent<Rigidbody> ();
		player.AddComponent<Collider> ();
		player.AddComponent<AudioSource> ();
		player.AddComponent<PlayerSpecs> ().lift = 0.5f;
		player.AddComponent<InputEasing> ();
		FirstPersonController fpc = player.AddComponent<FirstPersonController> ();
		player.AddComponent<Bullet> ();
		Make ("Smoke Trail", Make ("Particles", player)).AddComponent<ParticleEmitter> ().maxEmission = 60f;

		// The MainCamera tag, together with an enabled Camera, lets Camera.main find this object;
		// HUDController goes through it to reach PlayerCamera when the results show.
		GameObject cam = Make ("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3 (0f, 3f, -6f);
		cam.AddComponent<Camera> ();
		cam.AddComponent<PlayerCamera> ();

		GameObject global = Make ("GlobalScripts", null, "GlobalScripts");
		global.AddComponent<AndroidTouch> ();
		global.AddComponent<InputProbe> ();

		Objectives objectives = Make ("CrossLevelObjects", null, "CrossLevelObjects").AddComponent<Objectives> ();
		objectives.isFlappy = Application.loadedLevelName == "Flappy";
		// The results text prints the kills against these quotas, for example Kills: 1/2 and VIP
		// kills: 0/1.
		objectives.commonQuota = 2;
		objectives.vipQuota = 1;

		Make ("HeightLabel", null, "HeightLabel").AddComponent<UILabel> ();

		GameObject controls = Make ("Controls");
		controls.AddComponent<ControlsContainer> ();
		controls.AddComponent<ControlsOrientation> ();
		foreach (string layout in new[] { "Controls_Portrait", "Controls_Landscape" }) {
			GameObject layoutObject = Make (layout, controls);
			Make ("Controls_Touch", layoutObject);
			Make ("Controls_Keyboard", layoutObject);
		}

		GameObject hud = Make ("GUIContainer", null, "GUIContainer");
		hud.AddComponent<HUDController> ();
		// Results must stay a direct child named Results, because HUDController's Awake finds it
		// by that path. It starts inactive, and ShowResults activates it.
		GameObject results = Make ("Results", hud);
		results.AddComponent<UILabel> ();
		results.SetActive (false);
		Button ("Start", hud, () => {
			fpc.UnpauseGame ();
			fpc.SlowTimeStarting ();
		});
		Button ("Pause", hud, fpc.PauseGame);
		Button ("Resume", hud, fpc.UnpauseGame);
		Button ("Slowmo", hud, fpc.ActivateSlowmo);
		Button ("Restart", hud, fpc.ResetLevel);
		Button ("ControlsButton", hud, () => controls.SetActive (true));
		Button ("Menu", hud, () => Application.LoadLevel ("LevelSelect"));

		GameObject section = Make ("Section");
		LevelSection levelSection = section.AddComponent<LevelSection> ();
		levelSection.person = PersonObject (Host.Prefab ("Person"), "common");
		levelSection.booster = PadPrefab<Booster> ("Booster");
		levelSection.lifter = PadPrefab<Lifter> ("Lifter");
		levelSection.obstacle = Host.Prefab ("Obstacle");
		levelSection.obstacle.tag = "Obstacle";
		levelSection.obstacle.AddComponent<Collider> ();
		levelSection.obstacle.AddComponent<AudioSource> ();
		levelSection.obstacle.AddComponent<Obstacle> ();
		// The anchors' local positions spread the section along z: the booster at 20, people at 30
		// and 50, the lifter at 40 and the obstacle at 60.
		Make ("PersonAnchor", section, "PersonAnchor").transform.localPosition = new Vector3 (-2f, 0f, 30f);
		Make ("PersonAnchor", section, "PersonAnchor").transform.localPosition = new Vector3 (2f, 0f, 50f);
		Make ("BoosterAnchor", section).transform.localPosition = new Vector3 (0f, 1f, 20f);
		Make ("LifterAnchor", section).transform.localPosition = new Vector3 (0f, 1f, 40f);
		Make ("ObstacleAnchor", section).transform.localPosition = new Vector3 (3f, 0f, 60f);

		// The VIP is a scene object rather than a prefab, so it is awoken with the scene, 80 along
		// z.
		PersonObject (Make ("VIP"), "vip").transform.position = new Vector3 (0f, 0f, 80f);

		GameObject end = Make ("EndTrigger");
		end.transform.position = new Vector3 (0f, 0f, 500f);
		// Because it is a trigger, hit Player EndTrigger sends it OnTriggerEnter instead of the
		// two-way collision messages.
		end.AddComponent<Collider> ().isTrigger = true;
		end.AddComponent<EndTrigger> ();

		Make ("Ads").AddComponent<MainGameAd> ();
		UIRootObject ();
	}

	/// <summary>
	/// A pad: a trigger with its sound and its script.
	/// </summary>
	static GameObject PadPrefab<T> (string name) where T : Component, new ()
	{
		GameObject pad = Host.Prefab (name);
		// A trigger collider makes Host.Hit send OnTriggerEnter to the pad alone, instead of
		// OnCollisionEnter to both objects.
		pad.AddComponent<Collider> ().isTrigger = true;
		pad.AddComponent<AudioSource> ();
		pad.AddComponent<T> ();
		return pad;
	}

	static GameObject PersonObject (GameObject person, string role)
	{
		person.tag = "PersonContainer";
		Person p = person.AddComponent<Person> ();
		p.role = role;
		p.timeBonus = 2f;
		GameObject body = Make ("Body", person);
		body.AddComponent<Collider> ();
		// The body's rigidbody is kinematic, so Simulate leaves it in place until Person.Ragdoll
		// clears isKinematic and gives it the hitting velocity; after that, gravity of 9.81 pulls
		// it down each fixed step.
		body.AddComponent<Rigidbody> ().isKinematic = true;
		return person;
	}

	static void PrototypeScene ()
	{
		GameObject player = Make ("Player", null, "Player");
		player.transform.position = new Vector3 (0f, 1f, 0f);
		TouchController controller = player.AddComponent<TouchController> ();
		controller.sectionPrefab = Host.Prefab ("Section");
		controller.peoplePrefab = Host.Prefab ("People");
		player.AddComponent<Rigidbody> ();
		player.AddComponent<AudioSource> ();
		Make ("RestartText", null, "RestartText").AddComponent<GUIText> ();
		Make ("PointsText", null, "PointsText").AddComponent<GUIText> ();
	}

	static void OverviewScene ()
	{
		GameObject container = Make ("CameraContainer");
		container.transform.position = new Vector3 (0f, 10f, 0f);
		Make ("Main Camera", container, "MainCamera").AddComponent<Camera> ();
		GameObject input = Make ("Input");
		input.AddComponent<AndroidTouch> ();
		input.AddComponent<AndroidLook> ();
	}
}
