/*
 * Records the last input device used, switching to "keyboard" on a key press and to "touch"
 * whenever a touch exists.
 */
using UnityEngine;

public class InputProbe : MonoBehaviour {
	
	public string device = "keyboard";
	
	void Update () {
		// Touch wins, because a key press switches back only while no finger is down.
		if (!device.Equals ("keyboard") && Input.touches.Length == 0 && Input.anyKeyDown) {
			Debug.Log ("switch to KEYBOARD");
			device = "keyboard";
		} else if (!device.Equals ("touch") && Input.touches.Length > 0) {
			Debug.Log ("switch to TOUCH");
			device = "touch";
		}
	}
}
