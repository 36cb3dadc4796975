/*
 * Each frame, shows the landscape or portrait level-select panel to match the screen shape. It
 * switches only when the wanted panel is inactive and asks that panel's grid to lay out again.
 */
using UnityEngine;

public class LevelSelectOrientation : MonoBehaviour {

	private GameObject lsP;
	private GameObject lsL;
	private UIGrid gridL;
	private UIGrid gridP;

	void Awake () {
		this.lsP = GameObject.Find("LevelSelectPanel");
		this.lsL = GameObject.Find("LevelSelectPanel_Landscape");
		this.gridL = lsL.GetComponentInChildren<UIGrid>();
		this.gridP = lsP.GetComponentInChildren<UIGrid>();
	}

	void Update () {

		// If both panels are active, both are turned off, so the checks below bring back just one.
		if(this.lsL.activeSelf && this.lsP.activeSelf) {
			this.lsL.SetActive(false);
			this.lsP.SetActive(false);
		}

		if(Screen.width > Screen.height && !this.lsL.activeSelf) {
			this.lsL.SetActive(true);
			this.lsP.SetActive(false);
			this.gridL.repositionNow = true;
		}
		else if(Screen.width <= Screen.height && !this.lsP.activeSelf) {
			this.lsP.SetActive(true);
			this.lsL.SetActive(false);
			this.gridP.repositionNow = true;
		}
	}
}
