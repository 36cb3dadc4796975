/*
 * Moves the camera with the player at the offset captured at Start while isFollowing is true. Once
 * following stops, mode 0 starts a one-time backward zoom, and mode 1 parents the camera to a
 * pivot object kept on the player and orbits that pivot. The isZooming flag ensures each coroutine
 * starts only once, while mode 1 keeps moving the pivot to the player on every later frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerCamera : MonoBehaviour {
	
	[HideInInspector]
	public int mode;
	
	private Vector3 offset;
	private GameObject player;
	private FirstPersonController fpc;
	
	private bool isZooming = false;
	
	private GameObject camCenter;
	
	private float endPosY;
	
	private Vector3 ppos;
	
	private float xpos;
	
	private bool isShifting;
	
	[HideInInspector]
	public bool isFollowing = true;
	
	private float orientationConstant;
	
	// Use this for initialization
	void Start () {
		orientationConstant = 1f;
		
		player = GameObject.FindGameObjectWithTag("Player");
		fpc = player.GetComponent<FirstPersonController>();

		// Captured once, so the camera keeps its initial placement relative to the player.
		offset = this.transform.position - player.transform.position;
		
		camCenter = new GameObject("CamCenter");
	}
	
	bool isRotating = true;
	
	void LateUpdate(){
		if (isFollowing) {
			transform.position = player.transform.position + offset * orientationConstant;
		} else {
			if (mode == 0) {
				if (!isZooming) {
					StartCoroutine(ZoomOutForResults());
					isZooming = true;
				}
			} else if (mode == 1) {
				if (!isZooming) { //first time
					endPosY = player.transform.position.y;
					StartCoroutine(RotateForResults());
					ppos = player.transform.position;
					xpos = ppos.x;
					isZooming = true;
					camCenter.transform.position = new Vector3(xpos, ppos.y, ppos.z);
					transform.parent = camCenter.transform;
				} else if (isZooming) {	//if it's already zooming	
					ppos = player.transform.position;
					camCenter.transform.position = new Vector3(ppos.x, ppos.y, ppos.z);
				}
			}
		}
	}
	
	IEnumerator ZoomOutForResults(){
		float dist = 0;
		// Computed once from the first frame's deltaTime; with 0.02 that gives 0.06 per frame,
		// reaching 15 units after 250 frames.
		float amount = 3f * Time.deltaTime;
			
		while (dist < 15){
			transform.Translate(new Vector3(0, 0, -amount));
			dist += amount;
			yield return new WaitForEndOfFrame();
		}
		
		yield return false;
	}
	
	IEnumerator RotateForResults(){
		
		isShifting = true;
		// Scaling the wait by timeScale keeps it near half a real second at any nonzero time
		// scale, since WaitForSeconds counts scaled time.
		yield return new WaitForSeconds(.5f * Time.timeScale);
		isShifting = false;
		
		GameObject camContainer = new GameObject("camContainer");
		float rotAmt = 0, rotTime = 0, rotVal = 0;
		bool isWarming = true;
		int direction = 1;
		// The player's side of x = 0 chooses the orbit direction.
		if((player.transform.position.x) > 0){
			direction = 1;
		} else if ((player.transform.position.x) <= 0){
			direction = -1;
		}
		
		// Dividing deltaTime by timeScale measures real time, so the orbit stops after 6 real
		// seconds or 180 degrees, whichever comes first.
		while(rotTime < 6 && rotAmt < 180){
			
			// The speed climbs 90 degrees per second each second to a 90 cap, taking about one
			// second and about 45 degrees. After that it falls 35 degrees per second each second,
			// never below 10.
			if (rotVal < 90  && isWarming){
				rotVal += 90 * Time.deltaTime / Time.timeScale;
			} else if (rotVal > 90){
				rotVal = 90;
				isWarming = false;
			} else if (rotVal <= 90){
				rotVal -= 35 * Time.deltaTime / Time.timeScale;
				if (rotVal < 10){
					rotVal = 10;
				}
			}
				
			if (isRotating) {
				camCenter.transform.Rotate(new Vector3(0, direction * rotVal* Time.deltaTime / Time.timeScale, 0));
				rotAmt += rotVal * Time.deltaTime / Time.timeScale;	
			}
			rotTime += Time.deltaTime / Time.timeScale;
			
			yield return new WaitForEndOfFrame();
		}
			
		Debug.Log("finished that shit");
		
		yield return false;
	}
}
