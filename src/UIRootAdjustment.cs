using UnityEngine;

/// <summary>
/// The portrait branch below scales manualHeight, e.g. 720 * (1920 / 1080) = 1280 on a 1080x1920
/// screen.
/// </summary>
[RequireComponent (typeof(UIRoot))]
public class UIRootAdjustment : MonoBehaviour {
	private UIRoot mRoot;
	public int targetHeight = 720;

	// Use this for initialization
	void Awake () {
		mRoot = GetComponent<UIRoot>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Screen.width > Screen.height) {
			mRoot.manualHeight = targetHeight;
		} else {
			mRoot.manualHeight = Mathf.RoundToInt (targetHeight * ((float)Screen.height/Screen.width));
		}
	}
}
