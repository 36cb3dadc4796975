/*
 * Enables this item's UIButton only if isUnlocked, and loads levelName when clicked.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {
	
	[HideInInspector]
	public bool isUnlocked;
	
	[HideInInspector]
	public string levelName = string.Empty;
	
	bool doOnce = true;
	
	void Start () {
	
	}
	
	void Update () {
		// Done on the first Update rather than in Start, so an isUnlocked set before the first
		// frame is used.
		if (doOnce) {
			UIButton com = GetComponent<UIButton>();

			com.enabled = isUnlocked;

			doOnce = false;
		}
	}

	public void LevelItemClicked(){
		Application.LoadLevel(levelName);
	}	
}
