/*
 * Each frame, keeps exactly one of the portrait or landscape control layouts active to match the
 * screen's shape, and raises changed for that single frame when it swaps them.
 */
using UnityEngine;

public class ControlsOrientation : MonoBehaviour {

	GameObject controlsP, controlsL;
	
	[HideInInspector]
	public bool changed;
	
	void Awake () {
		controlsP = GameObject.Find("Controls_Portrait");
		controlsL = GameObject.Find("Controls_Landscape");
	}
	
	void Update () {
		// Reset every frame, so readers see true only on the frame of a swap.
		changed = false;
		
		// If both layouts are active, both are cleared so the checks below activate one and report
		// a change.
		if (controlsL.activeSelf && controlsP.activeSelf) {
			controlsL.SetActive(false);
			controlsP.SetActive(false);
		}
	
		if ((Screen.width) > (Screen.height)){
			if (!controlsL.activeSelf) {
				controlsL.SetActive(true);
				controlsP.SetActive(false);
				changed = true;
			}
		} else if ((Screen.width) <= (Screen.height)){
			if (!controlsP.activeSelf) {
				controlsP.SetActive(true);
				controlsL.SetActive(false);
				changed = true;
			}
		}
	}
}
