/*
 * Eases the horizontal axis into a value in -1..1 each physics step. The value ramps toward full
 * input at sensitivity per second and drifts back to zero at gravity per second when input is
 * released.
 */
using UnityEngine;

public class InputEasing : MonoBehaviour {

	private FirstPersonController fpc;
	private Objectives objectives;
	[HideInInspector] public float horizontal;
	public float sensitivity = 3f;
	public float gravity = 3f;
	public bool snap = true;

	void FixedUpdate () {

		// With snap on, pushing the opposite way first zeroes the value, so the turn starts from
		// centre.
		if(snap && (((Input.GetAxis("Horizontal") > 0.9f) && (horizontal < 0)) || ((Input.GetAxis("Horizontal") < -0.9f) && (horizontal > 0))))
				horizontal = 0;

		if(Input.GetAxis("Horizontal") == 0) {
			if(horizontal > 0) {
				horizontal = horizontal - (gravity * Time.deltaTime);
				if(horizontal < 0)
					horizontal = 0;
			}
			else if(horizontal < 0) {
				horizontal = horizontal + (gravity * Time.deltaTime);
				if(horizontal > 0)
					horizontal = 0;
			}
		}
		else if((Input.GetAxis("Horizontal") > 0.9f) && (horizontal < 1)){
			horizontal += Time.deltaTime * sensitivity;
			if(horizontal > 1)
				horizontal = 1;
		}
		else if((Input.GetAxis("Horizontal") < -0.9f) && (horizontal > -1)) {
			horizontal -= Time.deltaTime * sensitivity;
			if(horizontal < -1)
				horizontal = -1;
		}
	}
}
