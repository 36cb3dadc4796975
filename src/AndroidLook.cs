/*
 * Each frame moves the camera container by the zoom and drag that the AndroidTouch component on
 * this object reports, and casts a ray from any tap. Panning is skipped while a pinch is active.
 */
using UnityEngine;

public class AndroidLook : MonoBehaviour 
{
	public float minZoom = 0.5f;
	public float maxZoom = 3.0f;

	public GameObject debris;

	private float startY;

	private GameObject cameraContainer;
	private AndroidTouch androidTouch;

	void Start()
	{
		androidTouch = GetComponent<AndroidTouch>();
		cameraContainer = GameObject.Find("CameraContainer");
		startY = cameraContainer.transform.position.y;
	}
	
	void Update () 
	{
		float zoom = androidTouch.GetZoom();
		// Height stays between startY / maxZoom and startY / minZoom; with startY 10 that is about
		// 3.33 to 20.
		float h = Mathf.Clamp(cameraContainer.transform.position.y + zoom, startY / maxZoom, startY / minZoom);
		Vector3 here = new Vector3(cameraContainer.transform.position.x, h, cameraContainer.transform.position.z);
		cameraContainer.transform.position = here;
		if (!androidTouch.IsZooming())
		{
			Vector2 dragCamera = androidTouch.GetDrag();
			cameraContainer.transform.Translate(dragCamera.x, 0, dragCamera.y);
		}
		
		bool isTapped = androidTouch.IsTapped();
		if (isTapped)
		{
			Ray ray = Camera.main.ScreenPointToRay(androidTouch.GetTapPosition());
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
			}
		}
	}
}
