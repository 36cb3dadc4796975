using UnityEngine;

public class ControlsOrientation : MonoBehaviour {

	GameObject lsP, lsL;
	
	[HideInInspector]
	public bool changed;
	
	void Awake () {
		lsP = GameObject.Find("Controls_Portrait");
		lsL = GameObject.Find("Controls_Landscape");
	}
	
	void Update () {
		// changed stays true for one frame only, and ControlsContainer reads it.
		changed = false;
		
		// If both layouts are active, both are cleared so the checks below activate the right one
		// and raise changed.
		if (lsL.activeSelf && lsP.activeSelf) {
			lsL.SetActive(false);
			lsP.SetActive(false);
		}
	
		if ((Screen.width) > (Screen.height)){
			if (!lsL.activeSelf) {
				lsL.SetActive(true);
				lsP.SetActive(false);
				changed = true;
			}
		} else if ((Screen.width) <= (Screen.height)){
			if (!lsP.activeSelf) {
				lsP.SetActive(true);
				lsL.SetActive(false);
				changed = true;
			}
		}
	}
}
