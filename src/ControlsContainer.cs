/*
 * Shows either the touch or the keyboard control set, following the device InputProbe reports, and
 * finds the sets again whenever ControlsOrientation swaps the portrait and landscape layouts.
 */
using UnityEngine;

public class ControlsContainer : MonoBehaviour {

	private InputProbe inputProbe;
	private GameObject controlsTouch, controlsKeyboard; 
	private ControlsOrientation orienter;

	void Start () {
		inputProbe = GameObject.FindGameObjectWithTag("GlobalScripts").GetComponent<InputProbe>();
		orienter = GetComponent<ControlsOrientation>();
		controlsTouch = GameObject.Find("Controls_Touch");
		controlsKeyboard = GameObject.Find("Controls_Keyboard");
		
		// The object turns itself off once its references are cached, so Update runs only after
		// something activates it again.
		gameObject.SetActive(false);
	}
	
	void Update () {
		if (orienter.changed) {
			// Both sets are activated before the lookups because GameObject.Find returns only
			// active objects; this picks up the sets in the layout that just became active.
			controlsTouch.SetActive(true);
			controlsKeyboard.SetActive(true);
			controlsTouch = GameObject.Find("Controls_Touch");
			controlsKeyboard = GameObject.Find("Controls_Keyboard");
		}
		
		// Any other device string leaves both sets as they are.
		if (inputProbe.device.Equals("keyboard")) {
			controlsTouch.SetActive(false);
			controlsKeyboard.SetActive(true);
		} else if (inputProbe.device.Equals("touch")) {
			controlsTouch.SetActive(true);
			controlsKeyboard.SetActive(false);
		}
	}
}
