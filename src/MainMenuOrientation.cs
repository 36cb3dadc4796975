/*
 * Keeps one of the portrait and landscape main-menu panels active, chosen by whether the screen is
 * wider than it is tall. A square screen counts as portrait.
 */
using UnityEngine;

public class MainMenuOrientation : MonoBehaviour {

	private GameObject mmP;
	private GameObject mmL;

	void Awake () {
		this.mmP = GameObject.Find("MainMenuPanel");
		this.mmL = GameObject.Find("MainMenuPanel_L");
	}

	void Update () {

		if(this.mmL.activeSelf && this.mmP.activeSelf) {
			this.mmL.SetActive(false);
			this.mmP.SetActive(false);
		}

		if(Screen.width > Screen.height && !this.mmL.activeSelf) {
			this.mmL.SetActive(true);
			this.mmP.SetActive(false);
		}
		else if(Screen.width <= Screen.height && !this.mmP.activeSelf) {
			this.mmP.SetActive(true);
			this.mmL.SetActive(false);
		}
	}
}
