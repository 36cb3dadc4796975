using UnityEngine;

/// <summary>
/// The level's HUD, on the object tagged GUIContainer. It tells the player's controller when one
/// of its buttons is held, and shows the results when the run ends.
/// </summary>
public class HUDController : MonoBehaviour {

	[HideInInspector]
	public bool isPressed = false;

	private GameObject results;
	private bool isShowing = false;

	void Awake () {
		results = transform.Find("Results").gameObject;
	}

	// NGUI sends OnPress while one of the HUD's buttons is held, so a touch on it does not strafe.
	void OnPress (bool isDown) {
		isPressed = isDown;
	}

	/// <summary>
	/// FirstPersonController calls this when the run ends, and may call it again on later frames
	/// (after the end trigger it is called once); the first call shows the results and starts the
	/// camera's move for mode (0 zooms out, 1 orbits). Type 1 is flappy mode.
	/// </summary>
	public void ShowResults (int mode, int type) {
		if (isShowing) {
			return;
		}
		isShowing = true;

		Objectives objectives = GameObject.FindGameObjectWithTag("CrossLevelObjects").GetComponent<Objectives>();
		string text;
		if (type == 1) {
			text = "Kills: " + objectives.commonKills + "\nBest: " + SaveScript.flappyBestScore;
		} else {
			text = (objectives.met ? "Objectives met" : "Objectives failed")
				+ "\nKills: " + objectives.commonKills + "/" + objectives.commonQuota
				+ "\nVIP kills: " + objectives.vipKills + "/" + objectives.vipQuota;
		}
		results.SetActive(true);
		results.GetComponent<UILabel>().text = text;

		PlayerCamera cam = Camera.main.GetComponent<PlayerCamera>();
		cam.mode = mode;
		cam.isFollowing = false;
	}
}
