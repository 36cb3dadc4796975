/*
 * Scales this object 1.5 in landscape, 1 in portrait, only when orientation flips.
 */
using UnityEngine;

public class BriefingOrientation : MonoBehaviour
{
	
	private GameObject land;
	private GameObject container;
	
	bool port = true;
	void Start ()
	{

        // Starting portrait clears port so the first Update resets scale to 1.
        if (Screen.height > Screen.width)
        {
            port = false;
        }
		
	}
	
	void Update ()
	{
		if (Screen.width > Screen.height && port == true) {
            transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			port = false;
		}else if (Screen.width <= Screen.height && port == false) {
			transform.localScale = new Vector3(1f, 1f, 1f);
			port = true;
		}
	}
}
