using UnityEngine;

public class MenuClick : MonoBehaviour {

	private AndroidTouch aTouch;
	
	void Start () {
		// A first start saves the initial state, which opens level 1; then the saved progress is
		// read back.
		if(!PlayerPrefs.HasKey("hasSave")) {
			SaveScript.SaveInitialState();
		}
		SaveScript.LoadProgress();
	}

	void Update () {
	}

	private void SelectAtPoint(Vector3 point) {
	}

	/// <summary>
	/// Chooses the action by the collider name NGUI last hit; any other name does nothing.
	/// </summary>
	public void MenuClicked() {

		RaycastHit hit = UICamera.lastHit;
		
		if(hit.collider.name.Equals("Quit")) {
			Application.Quit();
		}
		else if(hit.collider.name.Equals("Leaderboard")) {
			Application.LoadLevel("Leaderboard Level");
		}
	}
}
