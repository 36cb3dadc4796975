/*
 * Tracks level objectives. Start counts the common and VIP people in the scene, and Update checks
 * the public kill counters against the quotas every frame. In normal levels, meeting both quotas
 * marks the level met once and advances the saved unlock progress; killing everyone sets maxed. In
 * flappy mode the quota is the best score saved at start, any higher kill count is saved at once,
 * and the level counts as met only when that starting best is beaten.
 */
using UnityEngine;

public class Objectives : MonoBehaviour {
	public GameObject objectiveGrid, resultGrid, thumbPrefab;
	
	public string type;
	
	public int commonQuota, vipQuota;
	public int commonCount = 0, vipCount = 0;
	public int pedLimit;
	public float timeLimit;
	
	public int commonKills = 0, vipKills = 0;
	public int timeElapsed = 0;
	
	public bool met = false, maxed = false;
	
	private int oldKills = 0;

	public bool isFlappy = true;
	
	public int flappyBest;

	// Use this for initialization
	void Start () {
		CountObjectives();
		
		if (isFlappy) {
			// Read once here; the saved best can rise during play, but the quota stays at the
			// value from level start.
			commonQuota = SaveScript.flappyBestScore;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(oldKills != commonKills){
			oldKills = commonKills;
		}
			
		CheckCompletion();
	}
	
	void CountObjectives(){
		GameObject[] os = GameObject.FindGameObjectsWithTag("PersonContainer");
		
		foreach(GameObject o in os){
			Person p = o.GetComponent<Person>();
			// Roles are compared case-insensitively; people with any other role are not counted.
			if (p.role.ToLower().Equals("common")){
				commonCount++;
			} else if (p.role.ToLower().Equals("vip")){
				vipCount++;
			}
		}
	}
	
	void CheckCompletion(){
		if (isFlappy) {
			if (commonKills > 0 && commonKills > SaveScript.flappyBestScore) {
				SaveScript.flappyBestScore = commonKills;
				SaveScript.SaveFlappy();
			}
		}
		// maxed and met are set only once each, since both checks start with a false guard.
		if (!maxed && commonKills >= commonCount && vipKills >= vipCount && !isFlappy){
			maxed = true;
		}
		if (!met && commonKills >= commonQuota && vipKills >= vipQuota && !isFlappy){
			Debug.Log("MET");
			met = true;
			int lastLevel = 0;
			Debug.Log(Application.loadedLevelName);
			// A name such as "a_3" splits into "a" and "3", giving lastLevel 3; a name without an
			// underscore leaves it 0, and a non-numeric second part makes int.Parse throw.
			string[] levelData = Application.loadedLevelName.Split(new char[] {'_'});
			
			if (levelData.Length > 1) {
				lastLevel = int.Parse(levelData[1]);
			}
			
			int zone = SaveScript.currentZone;
			
			// The next level unlocks only when this level equals the zone's unlock count.
			// Finishing the zone's last level opens the next zone's first level instead, once,
			// and only when there is a next zone.
			if (lastLevel < SaveScript.levelCount[zone] && lastLevel == SaveScript.unlockCount[zone]) {
				SaveScript.unlockCount[zone] += 1;
			} else if (lastLevel >= SaveScript.levelCount[zone] && zone + 1 < SaveScript.unlockCount.Length
				&& SaveScript.unlockCount[zone + 1] == 0) {
				SaveScript.unlockCount[zone + 1] += 1;
			}
			
			// Progress is saved even when neither unlock branch applies.
			SaveScript.SaveProgress();
		}
		// Strictly greater, so only equalling the previous best does not count.
		if (!met && commonKills > commonQuota && isFlappy) {
			met = true;
		}
	}
	
	void AddObjectiveItem(GameObject list, string name, string count){
		GameObject o = (GameObject)Instantiate(thumbPrefab);
		Debug.Log(name);
		if (name.Equals("Standard Kills")){
			o.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "skull_logo";
		} else if (name.Equals("VIP Kills")){
			o.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "skull_crowned_logo";
		}
		o.transform.FindChild("Count").GetComponent<UILabel>().text = count;
		
		o.transform.parent = list.transform;
		// Set after parenting because the parent's scale would otherwise alter the thumbnail's
		// size.
		o.transform.localScale = new Vector3(1,1,1);
		
		// Lays out the new thumbnail together with the items already in the grid.
		list.GetComponent<UIGrid>().Reposition();
	}
}
