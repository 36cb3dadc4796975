/*
 * Builds the level buttons for the saved current zone, adding one full set under each object
 * tagged LevelList, and then disables its own object. A click loads the scene name stored on the
 * hit item.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	public GameObject listItem;
	public GameObject loadingPrefab;
	private int levelCount;
	private int currentZone;

	void Start () {
		currentZone = SaveScript.currentZone;
		levelCount = SaveScript.levelCount[currentZone];
		createList ();
	}
	void Update () {
	}

	private void createList() {
		GameObject[] levelLists = GameObject.FindGameObjectsWithTag ("LevelList");
		
		foreach (GameObject go in levelLists) {
			for (int i = 0; i < levelCount; i++) {
				GameObject gameObject = (GameObject)Instantiate (listItem);
				LevelItem levelItem = gameObject.GetComponent<LevelItem> ();
				// Zone 0, index 2 gives Act1_3. The name is replaced by Act1_3_briefing when that
				// scene can be loaded.
				levelItem.levelName = "Act" + (currentZone + 1) + "_" + (i + 1);

				string briefing = levelItem.levelName + "_briefing";
				if (Application.CanStreamedLevelBeLoaded (briefing))
					levelItem.levelName = briefing;
				
					// Item i is unlocked when the zone's unlock count is at least i+1, so a count
					// of 1 opens only the first item.
					levelItem.isUnlocked = SaveScript.unlockCount [currentZone] >= (i + 1);

				if (levelItem.isUnlocked) {
					gameObject.transform.FindChild ("Lock").GetComponent<UISprite> ().alpha = 0f;
				}
				
				gameObject.transform.FindChild ("Label").GetComponent<UILabel> ().text = "" + (i + 1);
				
				gameObject.transform.parent = go.transform;

				if (go.name.Equals ("Grid_Landscape"))
					gameObject.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				else
					gameObject.transform.localScale = new Vector3 (1, 1, 1);
			}
		}

		// Outside the loop, gameObject is this component's own object, not the loop's local of the
		// same name.
		gameObject.SetActive (false);
	}

	public void LevelItemClicked() {
		Transform hit = UICamera.lastHit.transform;

		if(hit.tag.Equals("LevelListItem"))
			Application.LoadLevel(UICamera.lastHit.transform.GetComponent<LevelItem>().levelName);
	}
}
